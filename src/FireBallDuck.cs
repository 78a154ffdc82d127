/*
 * A fireball that, when enabled, copies its damage from the shooter in playerObj and eases along
 * from its start position by dir over about six seconds. The damage comes from PlayerAStar for the
 * three player tags or from EnemyAStar for the enemy tag. Until it hits, Update deactivates it
 * once x reaches ±6 or y reaches ±8. Otherwise Update scans a 0.3-radius circle for player-tagged
 * colliders. The first player found takes the damage, a sound and a particle explosion play at its
 * position, and the ball deactivates. playerObj must be assigned before the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class FireBallDuck : MonoBehaviour 
{
    AudioSource audio;
    bool isHit;
    public float directionBullet;
    public GameManager Game;

    public GameObject playerObj;
    float t;
    public Vector2 dir;
    public float hitFactor = 5.0f;
    public float criticalHitProbability = 10f;
    public float criticalHitDamageRatio = 2f;
    void OnEnable()
    {
        if (playerObj.tag == "player1" || playerObj.tag == "player2" || playerObj.tag == "player3")
        {
            hitFactor = playerObj.GetComponent<PlayerAStar>().hitFactor;
        }
        else if (playerObj.tag == "enemy")
        {
            hitFactor = playerObj.GetComponent<EnemyAStar>().hitFactor;
        }
        
        Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        // Resetting t and isHit lets a reactivated ball fly again; with t left at 1 the movement
        // loop would not run and hits would be ignored.
        t = 0;
        isHit = false;
        detectDirection(playerObj);
        StartCoroutine("moveFireBall");
    }
    public IEnumerator moveFireBall ()
    {

        //왼쪽 오른쪽 다른 방향으로 날라감 
        var startPos = (Vector2)transform.localPosition;
         // The end point is relative, so dir (-2, 0) from local (1, 3) ends at (-1, 3).
         var endPos = new Vector2(startPos.x + dir.x, startPos.y + dir.y);
        while (t < 1)
        {
            // Dividing deltaTime by 6 stretches t from 0 to 1 over about six seconds; SmoothStep
            // eases both ends, so at t = 0.5 the ball is exactly halfway.
            t += Time.deltaTime/6;          
            transform.localPosition = new Vector2(Mathf.SmoothStep(startPos.x, endPos.x,t),Mathf.SmoothStep(startPos.y,endPos.y,t));
            yield return null;
        }
        StopAllCoroutines();
    }

    // Use this for initialization
    void Start () 
    {
        // Start runs after the first OnEnable, so Game is already found here.
        audio = Game.GetComponent<AudioSource>();        
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!isHit)
        {
            if (gameObject.transform.localPosition.x <= -6 ||
        gameObject.transform.localPosition.x >= 6 ||
        gameObject.transform.localPosition.y <= -8 ||
        gameObject.transform.localPosition.y >= 8)
            {
                StopAllCoroutines();
                gameObject.SetActive(false);
            }
            else
            {
                Vector2 center = (Vector2)transform.position;
                findCollisionObjectsAndReducePower(center, 0.3f);
            }
        }

	}
    public void detectDirection(GameObject playerObj)
    {
        if (playerObj.GetComponent<EnemyAStar>().faceright)
        {
            directionBullet = -1;
        }
        else
        {
            directionBullet = 1;
        }
    }
    private void findCollisionObjectsAndReducePower(Vector2 center, float radius)
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius);

        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject.tag =="player1"||hitColliders[i].gameObject.tag =="player2" || hitColliders[i].gameObject.tag =="player3")
            {               
                isHit = true;
                hitColliders[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
                DisplayExplosionFX();
                StopAllCoroutines();
                gameObject.SetActive(false);
                // Stopping at the first player collider means one fireball damages at most one
                // player.
                break;
            }
        }
    }
    private void DisplayExplosionFX()
    {
        audio.PlayOneShot(Game._shootHitSnd, 2.5f);
        ParticleSystem BulletExplosionObject = Game.GetPooledObjectBulletExplosion();
        BulletExplosionObject.transform.position = transform.position;
        BulletExplosionObject.gameObject.SetActive(true);

    }


}
