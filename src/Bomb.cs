/*
 * Runs a placed bomb on the grid. At Start it reads its cell from its object name and sets damage
 * from the saved play mode and continent. It then casts a line from its cell to the cell above
 * every attackInterval seconds. Each enemy on that line takes damage. Once any enemy is hit, the
 * bomb shows an explosion at its cell, clears the cell's bomb flag, and destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public gridPosition startGridPosition = new gridPosition();
    public gridPosition endGridPosition = new gridPosition();
    public GameObject currentEnemy;
    public float t = 0;
    public int powerRatio = 1;
    public float attackInterval = 0.2f;

    Vector2 OriginPos;
    Vector2 DirectionPos;

    public float hitFactor = 10f;
    public float criticalHitProbability = 10f;
    public float criticalHitDamageRatio = 2f;
    public float moveSpeed = 1.2f;
    public GameManager Game;

    AudioSource audio;

    bool isExplosedBomb = false;

    public Vector2 getGridPosition(int x, int y)
    {
        // Example: gridSize 1, grid box at (0,0), and cell (2,3) give a padding of 0.1 and the
        // position (1.9, 3.1).
        float tilePadding = Game.gridSize * 0.1f;

        float xPos = Game.gridBox.transform.position.x + (Game.gridSize * x) - tilePadding;
        float yPos = Game.gridBox.transform.position.y + (Game.gridSize * y) + tilePadding;

        return new Vector2(xPos, yPos);
    }

    void resetAbilityByContinental()
    {
        // These checks are not exclusive, so if several flags are set the last matching one wins.
        // Continents 4 and 5 share a key. With no flag set, the inspector hitFactor is kept.
        if (Game.isContinental1 == true) {
            hitFactor = ES2.Load<float>("_BombHitFactor1") * powerRatio;
        }

        if (Game.isContinental2 == true) {
            hitFactor = ES2.Load<float>("_BombHitFactor2") * powerRatio;
        }

        if (Game.isContinental3 == true) {
            hitFactor = ES2.Load<float>("_BombHitFactor3") * powerRatio;
        }

        if (Game.isContinental4 == true || Game.isContinental5 == true) {
            hitFactor = ES2.Load<float>("_BombHitFactor4") * powerRatio;
        }
    }

    void Start()
    {
        // Play modes 1, 2 and 3 give multipliers of 1, 4 and 8; any other mode keeps the field
        // value. This must run before resetAbilityByContinental, which uses powerRatio.
        if (ES2.Load<int>("_gamePlayMode") == 1)
        {
            powerRatio = 1;
        }
        else if (ES2.Load<int>("_gamePlayMode") == 2)
        {
            powerRatio = 4;
        }
        else if (ES2.Load<int>("_gamePlayMode") == 3)
        {
            powerRatio = 8;
        }

        resetAbilityByContinental();

        audio = Game.GetComponent<AudioSource>();

        string[] points = gameObject.name.Split(','); //버튼이 생성되면서 심어놓은 좌표값
        // The name needs at least three comma-separated parts, with integer cell coordinates at
        // indexes 1 and 2, or Parse throws.
        int x = int.Parse(points[1]);
        int y = int.Parse(points[2]);

        startGridPosition = new gridPosition(x, y);

        // The attack line runs from this cell to the one directly above, e.g. from (3,5) to (3,6).
        int targetX = x;
        int targetY = y + 1;

        endGridPosition = new gridPosition(targetX, targetY);

        OriginPos = getGridPosition(startGridPosition.x, startGridPosition.y);
        DirectionPos = getGridPosition(endGridPosition.x, endGridPosition.y);


        // The first check happens immediately; it then repeats until the bomb is destroyed.
        InvokeRepeating("findCollisionObjectsAndReducePower", 0f, attackInterval);

    }



    void Update()
    {
    }

    private void DisplayExplosionFX(string clickedGridName)
    {
        int rand = Random.Range(1, 4);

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

        ParticleSystem explosionFX = Game.GetPooledObjectExplosion();
        explosionFX.transform.position = GameObject.Find(clickedGridName).transform.position;
        explosionFX.gameObject.SetActive(true);
    }

    private void DisplayExplosionTextFX(string clickedGridName)
    {
        // Show stars & ExplosionSound at the same time ~~
        int rand = Random.Range(1, 4);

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

    void findCollisionObjectsAndReducePower()
    {
        RaycastHit2D[] hit = Physics2D.LinecastAll(OriginPos, DirectionPos);

        for (var i = 0; i < hit.Length; i++)
        {

            // Every enemy on the line is damaged in the same pass, not only the first.
            if (hit[i].collider.tag == "enemy")
            {
                hit[i].collider.GetComponent<EnemyAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
                isExplosedBomb = true;
            }

        }

        if (isExplosedBomb)
        {

            string[] points = gameObject.name.Split(','); //버튼이 생성되면서 심어놓은 좌표값
            int x = int.Parse(points[1]);
            int y = int.Parse(points[2]);

            string gridName = string.Format("{0:G},{1:G}", x, y);

            // Even odds between the plain explosion and the text explosion; each one plays one of
            // three sounds at random.
            if (Random.Range(0, 2) == 0)
            {
                DisplayExplosionFX(gridName);
            }
            else
            {
                DisplayExplosionTextFX(gridName);
            }

            // Clears this cell's bomb flag in the GameManager grid before the bomb is removed.
            Game.grid[x, y].IsBomb = false;
            Destroy(gameObject);
        }

    }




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
}
