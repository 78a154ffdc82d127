/*
 * Drives a gold fist that drops downward: on enable it takes the owner's hit strength, doubled for
 * an enemy owner, records its scale and a target two world units below, then lowers itself by
 * coroutine. Each FixedUpdate either damages the first player-tagged collider within 0.3 units or,
 * once it lands, plays a random explosion sound and a pooled burst. Both paths restore the saved
 * scale and disable the object, so the next enable starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrgeGoldFist : MonoBehaviour
{
    public float hitFactor = 5;
    public float criticalHitProbability = 10f;
    public float criticalHitDamageRatio = 2f;
    AudioSource audio;
    bool isHit;
    public float directionBullet;
    public GameManager Game;
    public GameObject playerObj;
    float t = 0f;
    float startY;
    float endY;
    Vector3 originScale;
    void OnEnable()
    {
        if (playerObj.tag == "player1" || playerObj.tag == "player2" || playerObj.tag == "player3")
        {
            hitFactor = playerObj.GetComponent<PlayerAStar>().hitFactor;
        }
        else if (playerObj.tag == "enemy")
        {
            hitFactor = playerObj.GetComponent<EnemyAStar>().hitFactor*2f;
        }

        Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        // Captured before detectDirection flips the x scale and restored before disabling, so
        // flips never build up across reuses.
        originScale = transform.localScale;

        startY = transform.position.y;
        endY = transform.position.y - 2f;
        t = 0f;
        isHit = false;
        detectDirection(playerObj);
        StartCoroutine("moveFist");
    }
    public IEnumerator moveFist()
    {
        while (t < 1f)
        {
            // Doubling the step makes the drop last about half a second.
            t += Time.deltaTime*2f;
            transform.position = new Vector2(transform.position.x, Mathf.SmoothStep(startY, endY, t));
            yield return null;
        }
        StopAllCoroutines();
    }
    void Start()
    {
        audio = Game.GetComponent<AudioSource>();
    }
    void FixedUpdate()
    {
        if (!isHit)
        {
            // Exact equality holds once t passes 1, because SmoothStep clamps t and then returns
            // endY itself.
            if (gameObject.transform.position.y == endY)
            {
                DisplayExplosionFX();
                StopAllCoroutines();
                transform.localScale = originScale;
                gameObject.SetActive(false);
            }
            else
            {
                Vector2 rayOrigin = transform.position;
                findCollisionObjectsAndReducePower(rayOrigin, 0.3f);
            }
        }
    }

    public void detectDirection(GameObject playerObj)
    {
        // Only the owner's EnemyAStar facing flag is read; a right-facing owner mirrors the sprite
        // and sets direction -1, which the movement here does not read.
        if (playerObj.GetComponent<EnemyAStar>().faceright)
        {
            directionBullet = -1f;
            Vector3 currentScale = transform.localScale;
            currentScale.x = -Mathf.Abs(currentScale.x);
            transform.localScale = currentScale;
        }
        else
        {
            directionBullet = 1f;
            Vector3 currentScale = transform.localScale;
            currentScale.x = Mathf.Abs(currentScale.x);
            transform.localScale = currentScale;
        }
    }
    void findCollisionObjectsAndReducePower(Vector2 center, float radius)
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(center, radius);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.tag == "player1"
                  || colliders[i].gameObject.tag == "player2"
                  || colliders[i].gameObject.tag == "player3"
                )
            {
                isHit = true;
                colliders[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
                DisplayExplosionFX();

                StopAllCoroutines();
                transform.localScale = originScale;
                gameObject.SetActive(false);
                // Leaving the loop here means at most one target is damaged per check.
                break;
            }
        }
    }
    void DisplayExplosionFX()
    {
        // The int overload excludes 4, so each of the three explosion sounds is picked with equal
        // chance.
        switch (Random.Range(1, 4))
        {
            case 1:
                audio.PlayOneShot(Game._explosionSnd1, 0.6f);
                break;
            case 2:
                audio.PlayOneShot(Game._explosionSnd2, 0.6f);
                break;
            case 3:
                audio.PlayOneShot(Game._explosionSnd3, 0.6f);
                break;
        }

        ParticleSystem explosion = Game.GetPooledObjectExplosionBurst();
        explosion.transform.position = transform.position;
        explosion.gameObject.SetActive(true);
    }
}
