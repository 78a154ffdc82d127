/*
 * Drives a spike trap on a grid cell: it drops when an enemy or player crosses its path, damages
 * whatever is near the landing point, then rises back. Start works out the damage from the saved
 * play mode and continent flags, reads its cell from the object name and searches down for the
 * landing cell. FixedUpdate casts a line between the two points each physics step and starts the
 * drop coroutine, which chains into the rise coroutine; isActivatedSpike and the shared t field
 * link these steps.
 */
using UnityEngine;
using System.Collections;

public class SpikeUp : MonoBehaviour
{
    private AudioSource audio;
	public GameManager Game;
    public GameObject currentEnemy;
    public float t;
    private Vector2 OriginPos;
    private Vector2 DirectionPos;
	/// <summary>
	/// Set when a drop starts and cleared only at the end of moveUpSpike, so FixedUpdate cannot
	/// start a second cycle while one is running.
	/// </summary>
	private bool isActivatedSpike;
  
	public int powerRatio=1; //난이도에 따른 배율

	public float attackInterval = 0.2f;
    public float hitFactor = 5f;
    public float criticalHitProbability = 10f;
    public float criticalHitDamageRatio = 2f;

	
	private float moveSpeed=2.5f;
    public gridPosition startGridPosition = new gridPosition();
    public gridPosition endGridPosition = new gridPosition();
    public class gridPosition
    {
        public int x;
        public int y;
        public gridPosition()
        {
        }
        public gridPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

	// Grid position로 변환
	public Vector2 getGridPosition(int x, int y)
	{
		// Converts cell indices to world space from the grid box origin, shifted left and up by a
		// tenth of a cell; e.g. gridSize 1, box at (0,0), cell (2,3) gives (1.9, 3.1).
		float offset = Game.gridSize * 0.1f; 
		float setX = Game.gridBox.transform.position.x + Game.gridSize * x - offset;
		float setY = Game.gridBox.transform.position.y + Game.gridSize * y + offset;

		return new Vector2(setX, setY);
	}
	
	/// <summary>
	/// The checks run in order, so if several continent flags are set the last matching one wins;
	/// with none set hitFactor keeps its inspector value. powerRatio must already be set.
	/// </summary>
	private void resetAbilityByContinental()
	{
		//각 대륙별 난이도 적용
		if(Game.isContinental1)
			hitFactor  = ES2.Load <float>("_SpikeHitFactor1")*powerRatio; 
		
		if(Game.isContinental2)
			hitFactor = ES2.Load <float>("_SpikeHitFactor2")*powerRatio;
		
		if(Game.isContinental3)
			hitFactor = ES2.Load <float>("_SpikeHitFactor3")*powerRatio;
		
		if(Game.isContinental4 || Game.isContinental5 )
			hitFactor = ES2.Load <float>("_SpikeHitFactor4")*powerRatio;
	}
	
    /// <summary>
    /// Play mode 1, 2 or 3 gives a multiplier of 1, 4 or 8, and any other value leaves powerRatio
    /// as it was; this has to happen before resetAbilityByContinental multiplies by it.
    /// </summary>
    void Start()
    {
        //난이도 적용
        if ((ES2.Load <int>("_gamePlayMode")) == 1)
            powerRatio = 1;
        else if ((ES2.Load <int>("_gamePlayMode")) == 2)
            powerRatio = 4;
        else if ((ES2.Load <int>("_gamePlayMode")) == 3)
            powerRatio = 8;
        
        resetAbilityByContinental();
        
	  	audio = Game.GetComponent<AudioSource>();

        // The name is split on commas with x and y at positions 1 and 2, e.g. "Spike,4,7" gives
        // cell (4,7).
        string[] name = this.gameObject.name.Split(',');
        int x = int.Parse(name[1]);
        int y = int.Parse(name[2]);

        startGridPosition = new gridPosition(x, y);
		
		int nextGridx = x;
		int nextGridy = y;
		
		nextGridy = y;
		// Walks down the column starting with the start cell itself and stops at the first cell
		// flagged IsSpikeDown, which becomes the landing point.
		while(Game.grid[nextGridx, nextGridy].IsSpikeDown == false)
		{
			nextGridy--;
		}
		
        endGridPosition = new gridPosition(nextGridx, nextGridy);

		OriginPos = getGridPosition(startGridPosition.x, startGridPosition.y);
		DirectionPos = getGridPosition(endGridPosition.x, endGridPosition.y);
    }

    void FixedUpdate()
    {
        RaycastHit2D[] hits = Physics2D.LinecastAll(OriginPos, DirectionPos);
        for (int i = 0; i < hits.Length && !isActivatedSpike; i++)
        {
            if (hits[i].collider.tag == "enemy" || hits[i].collider.tag == "player1" || hits[i].collider.tag == "player2" || hits[i].collider.tag == "player3")
            {
                isActivatedSpike = true;
                StartCoroutine(moveDownSpike());
				break;
            }
        }
    }

    private void findCollisionObjectsAndReducePower(Vector2 center, float radius)
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject.tag == "enemy")
            {
                hitColliders[i].gameObject.GetComponent<EnemyAStar>().reducePower(hitFactor, this.gameObject, criticalHitProbability, criticalHitDamageRatio);
                audio.PlayOneShot(Game._trapSnd, 1);
            }
            else if (hitColliders[i].gameObject.tag == "player1"
                                || hitColliders[i].gameObject.tag == "player2"
                                    || hitColliders[i].gameObject.tag == "player3")
            {
                hitColliders[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor, this.gameObject, criticalHitProbability, criticalHitDamageRatio);
                audio.PlayOneShot(Game._trapSnd, 1);
            }
        }
    }

    public IEnumerator moveDownSpike()
    {
		t = 0;
        while (t < 1.0f)
        {
            // t always runs from 0 to 1, so each move lasts gridSize / moveSpeed seconds whatever
            // the distance (0.4 s when gridSize is 1). SmoothStep clamps t, so the last frame
            // lands exactly on the target height, and x stays at the origin column.
            t += Time.deltaTime * (moveSpeed / Game.gridSize);
            transform.position = new Vector2(OriginPos.x, Mathf.SmoothStep(OriginPos.y, DirectionPos.y, t));
            yield return null;
        }
        Vector2 center = transform.position;
        // Damage is applied once per drop, at the landing point, to every tagged collider within
        // radius 1, with one sound per hit.
        findCollisionObjectsAndReducePower(center, 1);
        yield return 0;
        StartCoroutine(moveUpSpike());
    }

    public IEnumerator moveUpSpike()
    {
        t = 0;
        while (t < 1.0f)
        {
            t += Time.deltaTime * (moveSpeed / Game.gridSize);
            transform.position = new Vector2(OriginPos.x, Mathf.SmoothStep(DirectionPos.y, OriginPos.y, t));
            yield return null;
        }

        yield return 0;
        isActivatedSpike = false;
    }
}
