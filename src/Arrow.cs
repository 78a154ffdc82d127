/*
 * Drives a pooled projectile fired by the player tagged player2. Each time it is enabled, it reads
 * that player's facing and hit factor, then flies horizontally every physics step. On touching an
 * enemy it deals damage, shows a pooled explosion with sound, and disables itself. Leaving the
 * local x range of -6 to 6 also disables it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    float moveSpeed = 8f;
    private bool isHit;
    public float directionBullet;
    public GameManager Game;
    AudioSource audio;
    public GameObject playerObj;

    public float hitFactor = 5f;

    public float criticalHitProbability = 10f;
    public float criticalHitDamageRatio = 2f;

    void OnEnable()
    {
        Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();

        playerObj = GameObject.FindWithTag("player2");

        // Reset here rather than in Start, because a pooled arrow is re-enabled many times and
        // must fly again after a hit.
        isHit = false;

        detectDirection(playerObj);

        hitFactor = playerObj.GetComponent<PlayerAStar>().hitFactor;

        Vector3 loc = transform.localScale;

        // Mirrors the arrow to the sign of the player's scale; a negative player x scale gives the
        // arrow -1.3.
        if (playerObj.transform.localScale.x < 0)
        {
            loc.x = -1.3f;
            transform.localScale = loc;
        }
        else
        {
            loc.x = 1.3f;
            transform.localScale = loc;
        }

    }

    public void Start()
    {
        // Start runs once, after the first OnEnable, so the audio source is fetched a single time
        // and reused on later flights.
        audio = Game.GetComponent<AudioSource>();
    }

	void FixedUpdate () {
        if (isHit == false)
        {
            if (gameObject.transform.localPosition.x <= -6f || gameObject.transform.localPosition.x >= 6f)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, the
                // arrow moves 8 × 0.02 = 0.16 units per step, in the direction given by
                // directionBullet.
                transform.Translate(Vector2.right * directionBullet * moveSpeed * Time.deltaTime);

                Vector2 shootPoint = transform.position;
                findCollisionObjectsAndReducePower(shootPoint, 0.3f);
            }
        }
	}

    public void detectDirection(GameObject playerObj)
    {

        // A player facing right fires toward negative x, so the direction is the opposite of the
        // facing.
        if (playerObj.GetComponent<PlayerAStar>().faceright == true)
        {
            directionBullet = -1;
        }
        else
        {
            directionBullet = 1;
        }
    }

    void findCollisionObjectsAndReducePower(Vector2 center, float radius)
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius);

        for (var i = 0; i < hitColliders.Length; i++)
        {
            // Only the first enemy found in the 0.3 radius is hit; the break ends the scan, so one
            // arrow damages one enemy.
            if (hitColliders[i].gameObject.tag == "enemy")
            {
                isHit = true;
                hitColliders[i].gameObject.GetComponent<EnemyAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
                int x = hitColliders[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.x;
                int y = hitColliders[i].gameObject.GetComponent<EnemyAStar>().currentGridPosition.y;

                string gridName = string.Format("{0:G},{1:G}", x, y);

                DisplayExplosionFX(gridName);
                gameObject.SetActive(false);
                break;
            }
        }
    }

    private void DisplayExplosionFX(string clickedGridName)
    {
        audio.PlayOneShot(Game._shootHitSnd, 2.5f);

        ParticleSystem explosionFX = Game.GetPooledObjectBulletExplosion();
        explosionFX.transform.position = transform.position;
        explosionFX.gameObject.SetActive(true);
    }

    private void DisplayExplosionTextFX(string clickedGridName)
    {
        // Show stars & ExplosionSound at the same time ~~
        int rand = Random.Range(1, 4);

        // Integer Random.Range excludes its upper bound, so rand is 1 to 3.
        switch (rand)
        {
            case 1:
                audio.PlayOneShot(Game._explosionSnd1, 0.7f);
                break;
            case 2:
                audio.PlayOneShot(Game._explosionSnd2, 0.7f);
                break;
            case 3:
                audio.PlayOneShot(Game._explosionSnd3, 0.7f);
                break;
            default:
                break;
        }

        ParticleSystem explosionTextFX = Game.GetPooledObjectExplosionText();
        explosionTextFX.transform.position = GameObject.Find(clickedGridName).transform.position;
        explosionTextFX.gameObject.SetActive(true);
    }

}
