/*
 * Drives a fist projectile: on each enable it copies the owner's hit strength, faces by the
 * owner's facing flag and slides sideways by coroutine. While it flies, FixedUpdate checks a small
 * circle around it and damages the first player-tagged collider found, then plays a hit sound and
 * a pooled explosion and disables itself. It also disables itself past local x of ±6, and because
 * OnEnable resets all motion state, the same object can be enabled again and reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OrgeFist : MonoBehaviour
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
    /// <summary>
    /// Unity calls OnEnable before Start, so Game is assigned here before Start reads its
    /// AudioSource.
    /// </summary>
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

        t = 0f;
        isHit = false;
        detectDirection(playerObj);
        StartCoroutine("moveFist");
    }
    public IEnumerator moveFist()
    {
        float startX = transform.localPosition.x;
        float endX;
        // A directionBullet of 1 sends the fist to local x 7, and any other value sends it to -7.
        if (!(directionBullet == 1))
        {
            endX = -7f;
        }
        else
        {
            endX = 7f;
        }
        // t grows by frame time, so the slide takes about one second, and SmoothStep eases its
        // start and end.
        while (t < 1f)
        {
            t += Time.deltaTime;
            transform.localPosition = new Vector2(Mathf.SmoothStep(startX, endX, t), transform.localPosition.y);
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
            // These bounds sit inside the ±7 target, so the fist is usually disabled before the
            // slide ends.
            if (gameObject.transform.localPosition.x <= -6f
                || gameObject.transform.localPosition.x >= 6f)
            {
                StopAllCoroutines();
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
        if (playerObj.GetComponent<EnemyAStar>().faceright)
        {
            // A right-facing owner gives direction -1 and a mirrored sprite, so the fist travels
            // toward negative local x.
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
                colliders[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor,gameObject, criticalHitProbability, criticalHitDamageRatio);
                DisplayExplosionFX();

                StopAllCoroutines();
                gameObject.SetActive(false);
                // Leaving the loop here means one check damages at most one target.
                break;
            }
        }
    }
    void DisplayExplosionFX()
    {
        audio.PlayOneShot(Game._shootHitSnd, 2.5f);
        ParticleSystem explosion = Game.GetPooledObjectBulletExplosion();
        explosion.transform.position = transform.position;
        explosion.gameObject.SetActive(true);
    }
}
