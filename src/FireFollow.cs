/*
 * Once startFollow is true, moves this object toward enemy at speed units per second, turns it to
 * face the enemy, and destroys it within 0.4 units or when enemy is gone.
 */
using UnityEngine;

public class FireFollow : MonoBehaviour {

    public GameObject enemy;
    public float speed;
    public bool startFollow;
    public GameObject fireHitParticle;
    public int hitPoint;
	// Use this for initialization
	void Start () {
	
	}

    float GetAngle()
    {
        Vector3 dir = enemy.transform.position - transform.position;
        // Atan2 measures from the +x axis, so a target straight above gives 90 degrees.
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }

    // Update is called once per frame
    void Update() {

        if (startFollow==true)
        {
            if (enemy != null)
            {


                transform.position = Vector3.MoveTowards(transform.position, enemy.transform.position, Time.deltaTime * speed);

                if (Vector3.Distance(transform.position, enemy.transform.position) < 0.4f)
                {
                    Destroy(gameObject);
                }
                // This still runs after Destroy, because Unity removes the object only at the end
                // of the frame.
                transform.rotation = Quaternion.AngleAxis(GetAngle(), Vector3.forward);

            }
            else
            {
                Destroy(gameObject);
            }

        }
        
    }
}
