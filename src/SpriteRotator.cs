/*
 * Turns a sprite toward an enemy inside its trigger and spawns objects that follow that enemy. The
 * trigger callbacks choose the target and, through switchSprite, the sprite index whose angle is
 * closest. Update then steps the shown sprite one index every 0.1 s toward that index and spawns a
 * fire object every 0.9 s while there is a target.
 */
using UnityEngine;

public class SpriteRotator : MonoBehaviour
{
    private SpriteRenderer mySpriteRenderer;
    public Sprite[] sprites;                            //Sprites that will be rotated through.
    /// <summary>
    /// Angles in degrees, one per entry of sprites at the same index, compared with GetAngle's
    /// result.
    /// </summary>
    public float[] angleOfSprites;
    public float speed;                                    //The speed in which the sprites change.

    private int currentSprite;                            //The current sprite that is being displayed in  the renderer.
    private int newSprite;

    public GameObject fireObject;
    public GameObject currentEnemy;

    private string iangle = string.Empty;
    private float lastTimeFrame;
    private float lastTimeFrameFire;

    void Start()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (Time.time - lastTimeFrame > 0.1f)
        {
            // Moving one index per tick animates the turn through the sprites in between rather
            // than jumping to the target.
            if (newSprite > currentSprite)      //방향 전환이 필요할 경우, (새로운 방향 > 현재 방향)
            {
                currentSprite = currentSprite + 1;
                mySpriteRenderer.sprite = sprites[currentSprite];
            }
            else if (newSprite < currentSprite)      //방향 전환이 필요할 경우, (새로운 방향 < 현재 방향)
            {
                currentSprite = currentSprite - 1;
                mySpriteRenderer.sprite = sprites[currentSprite];
            }
            lastTimeFrame = Time.time;
        }
        if (Time.time - lastTimeFrameFire > 0.9f)
        {
            if (currentEnemy != null)
            {
                // The timer resets even with no target, so a newly entered enemy can wait up to
                // 0.9 s for the first spawn.
                GameObject fire = Instantiate(fireObject, transform.position, Quaternion.identity);
                fire.SetActive(true);
                fire.GetComponent<FireFollow>().enemy = currentEnemy;
                fire.GetComponent<FireFollow>().startFollow = true;
            }
            lastTimeFrameFire = Time.time;
        }
    }
    private float GetAngle(Vector3 end, Vector3 start)
    {
        Vector3 v = end - start;
        float aTan = Mathf.Atan2(v.y, v.x);
        // Atan2 returns radians from -π to π, so the result is degrees from -180 to 180 measured
        // from the +x axis.
        return aTan * 180 / Mathf.PI;
    }

    void OnTriggerEnter2D(Collider2D col)  
    {
        if (col.tag == "enemy")
        {
            currentEnemy = col.gameObject;
            float currentAngle = GetAngle(col.transform.position, this.transform.position);
          
            switchSprite(currentAngle);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            if(currentEnemy == null)
            {                
                currentEnemy = col.gameObject;
            }
          

            float currentAngle = GetAngle(col.transform.position, this.transform.position);
            switchSprite(currentAngle);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            // Clears the target when any enemy leaves; OnTriggerStay2D then takes another enemy
            // still inside.
            currentEnemy = null;
        }
    }

    public void switchSprite(float currentAngle)
    {
        float diffMin;
        int indexMin = 0;

        // Picks the nearest angle by absolute difference, and strict < keeps the lower index on
        // ties; e.g. angles {0, 45, 90} and 50° give differences 50, 5 and 40, so index 1.
        // angleOfSprites must not be empty.
        diffMin = Mathf.Abs(angleOfSprites[0] - currentAngle);
        for (int i = 1; i < angleOfSprites.Length; i++)
        {
            if (Mathf.Abs(angleOfSprites[i] - currentAngle) < diffMin)
            {
                diffMin = Mathf.Abs(angleOfSprites[i] - currentAngle);
                indexMin = i;       //angle 최솟값의 인덱스             
            }
        }
        newSprite = indexMin;
    }
}
