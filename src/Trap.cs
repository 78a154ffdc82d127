/*
 * A grid trap that damages each enemy crossing the segment from its cell to the cell above. From
 * Start it checks every attackInterval seconds until lifeTime seconds have passed. Its cell comes
 * from the second and third comma fields of the object name. Start derives hitFactor from the
 * saved play mode and continental flags the same way Tnt does, but with Trap keys. Each check also
 * flips the sprite between two frames. When t reaches lifeTime, FixedUpdate clears the cell's
 * IsTrap flag, plays one of two effects on the cell object and destroys the trap.
 */
using System.Collections;
using UnityEngine;

public class Trap : MonoBehaviour {

    private AudioSource audio;
    public GameManager Game;
    /// <summary>
    /// Seconds alive, advanced in FixedUpdate and compared with lifeTime.
    /// </summary>
    public float t;
    public Sprite spriteTrap1;
    public Sprite spriteTrap2;
    public GameObject currentEnemy;
    public int powerRatio = 1;
    public float lifeTime = 10.0f;
    /// <summary>
    /// Fixed as the repeat rate when Start calls InvokeRepeating. animateTrap also divides it into
    /// thirds.
    /// </summary>
    public float attackInterval = 0.2f;
    public float hitFactor = 5.0f;
    public float criticalHitProbability = 10.0f;
    public float criticalHitDamageRatio = 2.0f;
    public float moveSpeed = 1.2f;
    public gridPosition startGridPosition = new gridPosition();
    public gridPosition endGridPosition = new gridPosition();
    private Vector2 OriginPos;
    private Vector2 DirectionPos;
    // Trap  Flag On
    private bool isActivatedTrap;

    [System.Serializable]
    public class gridPosition
    {
        public int x;
        public int y;

        public gridPosition() { }

        public gridPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

	/// <summary>
	/// Same conversion as in Tnt: gridBox position plus gridSize per cell, shifted left and up by a
	/// tenth of a cell.
	/// </summary>
	public Vector2 getGridPosition(int x, int y) {
		float interval = Game.gridSize * 0.1f;
		float _x = Game.gridBox.transform.position.x + (Game.gridSize * x) - interval;
		float _y = Game.gridBox.transform.position.y + (Game.gridSize * y) + interval;
		return new Vector2(_x,_y);
	}

	/// <summary>
	/// The last true flag wins, continents 4 and 5 share "_TrapHitFactor4", and powerRatio must
	/// already be set.
	/// </summary>
	private void resetAbilityByContinental() {

        if(Game.isContinental1) {
            hitFactor = ES2.Load<float>("_TrapHitFactor1") * powerRatio;
        }
        if(Game.isContinental2) {
            hitFactor = ES2.Load<float>("_TrapHitFactor2") * powerRatio;
        }
        if(Game.isContinental3) {
            hitFactor = ES2.Load<float>("_TrapHitFactor3") * powerRatio;
        }
        if(Game.isContinental4 || Game.isContinental5) {
            hitFactor = ES2.Load<float>("_TrapHitFactor4") * powerRatio;
        }
    }

    // Use this for initialization
    void Start () {
        // Play modes 1, 2 and 3 give ratios 1, 4 and 8; any other value keeps the inspector value.
        if(ES2.Load<int>("_gamePlayMode") == 1) {
            powerRatio = 1;
        } else if(ES2.Load<int>("_gamePlayMode") == 2) {
            powerRatio = 4;
        } else if(ES2.Load<int>("_gamePlayMode") == 3) {
            powerRatio = 8;
        }

        resetAbilityByContinental();

        audio = Game.GetComponent<AudioSource>();
        // Store Position, Name
        string goName = gameObject.name;
        string[] words = goName.Split(',');
        int curX = int.Parse(words[1]);
        int curY = int.Parse(words[2]);

        this.startGridPosition = new gridPosition(curX, curY);
        int NewX = curX;
        int NewY = curY + 1;
        this.endGridPosition = new gridPosition(NewX, NewY);


        OriginPos = getGridPosition(startGridPosition.x, startGridPosition.y);
        DirectionPos = getGridPosition(endGridPosition.x, endGridPosition.y);

        // The first check runs at once and then every attackInterval seconds. Changing
        // attackInterval afterwards does not change this rate.
        InvokeRepeating("findCollisionObjectsAndReducePower", 0.0f, attackInterval);
        
    }

    void FixedUpdate()
    {
        
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 step, the default
        // 10-second life takes about 500 steps.
        t += Time.deltaTime;
        if (t >= lifeTime)
        {
            string goName = gameObject.name;
            string[] words = goName.Split(',');
            int curX = int.Parse(words[1]);
            int curY = int.Parse(words[2]);

            Game.grid[curX, curY].IsTrap = false;

            string current = string.Format("{0:G},{1:G}", curX, curY);
            
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                // The cell object must have the named child and a TurnToWall component. Otherwise
                // Find or FindChild returns null and this line throws before Destroy is reached.
                GameObject.Find(current).transform.FindChild("CFXM_SmokePuffsAlt").gameObject.SetActive(true);
                GameObject.Find(current).GetComponent<TurnToWall>().stoneFX.Play();
            }
            else {
                GameObject.Find(current).transform.FindChild("CFXM_SmokePuffsAlt+Text").gameObject.SetActive(true);
                GameObject.Find(current).GetComponent<TurnToWall>().stoneTextFX.Play();
            }

            Destroy(this.gameObject);
        }

        
    }
    


    /// <summary>
    /// Unlike Tnt, the loop does not stop at the first hit: every enemy-tagged collider on the
    /// segment takes damage each tick, and the trap sound plays once per hit.
    /// </summary>
    void findCollisionObjectsAndReducePower() {
        // The sprite animation starts on every tick, even when no enemy is present.
        StartCoroutine("animateTrap");
        RaycastHit2D[] hit = Physics2D.LinecastAll(OriginPos, DirectionPos);
        foreach (RaycastHit2D rayhit in hit)
        {
            if(rayhit.collider.tag == "enemy")
            {
                rayhit.collider.GetComponent<EnemyAStar>().reducePower(hitFactor, this.gameObject, criticalHitProbability, criticalHitDamageRatio);
                audio.PlayOneShot(Game._trapSnd, 1f);
                
                
                
            }
            
        }

        
    }

    public IEnumerator animateTrap()
    {
        // Three equal slots: frame 1, then frame 2 after one third, then frame 1 again after two
        // thirds, so it finishes before the next tick. An interval of 0.2 gives about 0.067 s per
        // slot.
        float animInterval = attackInterval / 3;

        GetComponent<SpriteRenderer>().sprite = spriteTrap1;
        yield return new WaitForSeconds(animInterval);
        GetComponent<SpriteRenderer>().sprite = spriteTrap2;
        yield return new WaitForSeconds(animInterval);
        GetComponent<SpriteRenderer>().sprite = spriteTrap1;

        yield return 0;
    }

}
