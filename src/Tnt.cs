/*
 * A TNT piece on the grid. When an enemy-tagged collider crosses the segment from its cell to the
 * cell above, it damages each enemy-tagged collider on the Enemy layer within radius 2. If at
 * least one was damaged, the piece removes itself. Its cell comes from the second and third
 * comma-separated fields of the object name. Start sets the damage from the saved play mode and
 * the active continental flag, and FixedUpdate runs the linecast.
 * findCollisionObjectsAndReducePower applies the damage, spawns pooled explosion effects on the
 * existing cells of a plus shape, clears the cell's IsTnt flag and destroys the object.
 */
using UnityEngine;

public class Tnt : MonoBehaviour
{
    private AudioSource audio;
    public GameManager Game;
    public GameObject currentEnemy;
    public float t;

    // Tnt Property
    public int powerRatio = 1;
    public float attackInterval = 0.2f;
    public float hitFactor = 10.0f;
    /// <summary>
    /// Passed unchanged, together with criticalHitDamageRatio, to EnemyAStar.reducePower with every
    /// hit.
    /// </summary>
    public float criticalHitProbability = 10.0f;
    public float criticalHitDamageRatio = 2.0f;
    public float moveSpeed = 1.2f;
    /// <summary>
    /// Start replaces both positions. The end cell is always one row above the start (y + 1), and
    /// the two cells define the trigger segment.
    /// </summary>
    public gridPosition startGridPosition = new gridPosition();
    public gridPosition endGridPosition = new gridPosition();
    private Vector2 OriginPos;
    private Vector2 DirectionPos;

    // boom flag
    private bool isExplosedBomb;


    /// <summary>
    /// Converts grid indices to world coordinates: gridBox position plus gridSize per cell, shifted
    /// left and up by a tenth of a cell. For example, gridSize 1, box at (0,0) and cell (3,2) give
    /// (2.9, 2.1).
    /// </summary>
    public Vector2 getGridPosition(int x, int y) {
		float interval = Game.gridSize * 0.1f;
		float _x = Game.gridBox.transform.position.x + (Game.gridSize * x) - interval;
		float _y = Game.gridBox.transform.position.y + (Game.gridSize * y) + interval;
		return new Vector2(_x,_y);
	}
    

    public class gridPosition {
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
    /// The flags are checked in order and each true flag overwrites hitFactor, so if several are
    /// set the last one wins. Continents 4 and 5 share "_TntHitFactor4". If no flag is set,
    /// hitFactor keeps its inspector value without powerRatio applied. For example, a stored 25
    /// with ratio 4 gives 100.
    /// </summary>
    private void resetAbilityByContinental() {

        if(Game.isContinental1) {
            hitFactor = ES2.Load<float>("_TntHitFactor1") * powerRatio;
        }
        if(Game.isContinental2) {
            hitFactor = ES2.Load<float>("_TntHitFactor2") * powerRatio;
        }
        if(Game.isContinental3) {
            hitFactor = ES2.Load<float>("_TntHitFactor3") * powerRatio;
        }
        if(Game.isContinental4 || Game.isContinental5) {
            hitFactor = ES2.Load<float>("_TntHitFactor4") * powerRatio;
        }
    }

    // Use this for initialization
    void Start() {

        // Play modes 1, 2 and 3 give ratios 1, 4 and 8; any other stored value leaves the
        // inspector value. This must run before resetAbilityByContinental, which multiplies by
        // powerRatio.
        if(ES2.Load<int>("_gamePlayMode") == 1) {
            powerRatio = 1;
        } else if(ES2.Load<int>("_gamePlayMode") == 2) {
            powerRatio = 4;
        } else if(ES2.Load<int>("_gamePlayMode") == 3) {
            powerRatio = 8;
        }

        resetAbilityByContinental();
        // Sounds play through the GameManager's AudioSource, not one on this object.
        audio = Game.GetComponent<AudioSource>();
        // Store Position, Name
        string goName = gameObject.name;
        // The name needs integers in its second and third comma fields: "a,3,5" gives cell (3,5).
        // With fewer fields or non-numeric text, the index or the Parse throws and Start stops
        // there.
        string[] words = goName.Split(',');
        int curX = int.Parse(words[1]);
        int curY = int.Parse(words[2]);

        this.startGridPosition = new gridPosition(curX, curY);
        int NewX = curX;
        // The end cell is directly above the start: (3,5) becomes (3,6).
        int NewY = curY + 1;
        this.endGridPosition = new gridPosition(NewX, NewY);

        OriginPos = getGridPosition(startGridPosition.x, startGridPosition.y);
        DirectionPos = getGridPosition(endGridPosition.x, endGridPosition.y);

    }


    void FixedUpdate() {

        // The linecast runs every physics step until an enemy touches the segment; after that the
        // bomb is destroyed at the end of the frame and explodes no more.
        RaycastHit2D[] hit = Physics2D.LinecastAll(OriginPos, DirectionPos);
        // Only the tag is checked here. The damage pass also requires the Enemy layer, so an
        // enemy-tagged collider on another layer triggers the call but may damage nothing and
        // leave the bomb armed.
        foreach (RaycastHit2D rayhit in hit) {
            if (rayhit.collider.tag == "enemy" && !isExplosedBomb) {
                findCollisionObjectsAndReducePower();
                break;
            }
        }

    

    }

    void DisplayExplosionFX(string clickedGridName) {
        // With int arguments Random.Range excludes the upper bound, so rdn is 1, 2 or 3 and one of
        // the three clips always plays.
        int rdn = Random.Range(1, 4);
        switch(rdn)
        {
        case 1:
            audio.PlayOneShot (Game._explosionSnd1, 0.7f);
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
        // The pooled particle is moved to the named grid object and activated. The name must
        // resolve, or Find returns null and the position access throws; the callers check for null
        // first.
        ParticleSystem current = Game.GetPooledObjectExplosion();

        current.transform.position = GameObject.Find (clickedGridName).transform.position;
        current.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same as DisplayExplosionFX, but the particle is taken from the text-explosion pool.
    /// </summary>
    void DisplayExplosionTextFX(string clickedGridName) {

        int rdn = Random.Range(1, 4);
        switch(rdn)
        {
        case 1:
            audio.PlayOneShot (Game._explosionSnd1, 0.7f);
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
        ParticleSystem current = Game.GetPooledObjectExplosionText();
        current.transform.position = GameObject.Find (clickedGridName).transform.position;
        current.gameObject.SetActive(true);

    }

    void findCollisionObjectsAndReducePower() {
        Vector2 currentPosition = transform.position;
        float radius = 2.0f;
        // The circle is centred on this object's position with radius 2 world units and masked to
        // the Enemy layer; the loop then also requires the enemy tag.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(currentPosition, radius, 1 << LayerMask.NameToLayer("Enemy"));
        
        foreach(Collider2D c in colliders) { 
            if(c.gameObject.tag == "enemy") {
                // Each enemy in range gets the full hitFactor, with no falloff by distance. The
                // flag is set only if at least one enemy was hit. An empty result leaves the bomb
                // armed, and FixedUpdate tries again on the next step.
                c.gameObject.GetComponent<EnemyAStar>().reducePower(hitFactor, this.gameObject, criticalHitProbability, criticalHitDamageRatio);
                isExplosedBomb = true;
            }
        }

        if(isExplosedBomb) {


            // Get Tnt XY on map

            string goName = gameObject.name;
            string[] words = goName.Split(',');
            int curX = int.Parse(words[1]);
            int curY = int.Parse(words[2]);


            // The horizontal cells are x-2, x-1, x+1 and x+2, and the vertical ones y-2, y-1, y+1
            // and y+2, so effects fill a plus shape two cells deep.
            int prev_prevX = curX - 2;
            int prevX = curX - 1;
            int nextX = curX + 1;
            int next_nextX = curX + 2;

            int prev_prevY = curY - 2;
            int prevY = curY - 1;
            int nextY = curY + 1;
            int next_nextY = curY + 2;

            // Cell names are "x,y" with plain integers. Neighbours off the map give names such as
            // "-2,5" that Find cannot resolve, so those cells are simply skipped.
            string prev_prev = string.Format("{0:G},{1:G}", prev_prevX, curY);
            string prev = string.Format("{0:G},{1:G}", prevX, curY);
            string current = string.Format("{0:G},{1:G}", curX, curY);
            string next = string.Format("{0:G},{1:G}", nextX, curY);
            string next_next = string.Format("{0:G},{1:G}", next_nextX, curY);



            string top_top = string.Format("{0:G},{1:G}", curX, prev_prevY);
            string top = string.Format("{0:G},{1:G}", curX, prevY);
            string bottom = string.Format("{0:G},{1:G}", curX, nextY);
            string bottom_bottom = string.Format("{0:G},{1:G}", curX, next_nextY);
            


            // GameObject.Find returns null for absent or inactive objects, and the null checks
            // below skip those cells.
            GameObject obj_prev_prev = GameObject.Find(prev_prev);
            GameObject obj_prev = GameObject.Find(prev);
            GameObject obj_current = GameObject.Find(current);
            GameObject obj_next = GameObject.Find(next);
            GameObject obj_next_next = GameObject.Find(next_next);

            GameObject obj_top_top = GameObject.Find(top_top);
            GameObject obj_top = GameObject.Find(top);
            GameObject obj_bottom = GameObject.Find(bottom);
            GameObject obj_bottom_bottom = GameObject.Find(bottom_bottom);


            // For each of the nine cells, a coin flip picks the plain or the text effect. Each
            // effect also plays an explosion clip, so up to nine clips start together.
            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_prev_prev != null) {
                    DisplayExplosionFX(prev_prev);
                }
            } else {
                if(obj_prev_prev != null) {
                    DisplayExplosionTextFX(prev_prev);
                }
            }


            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_prev != null) {
                    DisplayExplosionFX(prev);
                }
            } else {
                if(obj_prev != null) {
                    DisplayExplosionTextFX(prev);
                }
            }


            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_current != null) {
                    DisplayExplosionFX(current);
                }
            } else {
                if(obj_current != null) {
                    DisplayExplosionTextFX(current);
                }
            }

            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_next != null) {
                    DisplayExplosionFX(next);
                }
            } else {
                if(obj_next != null) {
                    DisplayExplosionTextFX(next);
                }
            }

            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_next_next != null) {
                    DisplayExplosionFX(next_next);
                }
            } else {
                if(obj_next_next != null) {
                    DisplayExplosionTextFX(next_next);
                }
            }
            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_top_top != null) {
                    DisplayExplosionFX(top_top);
                }
            } else {
                if(obj_top_top != null) {
                    DisplayExplosionTextFX(top_top);
                }
            }
            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_top != null) {
                    DisplayExplosionFX(top);
                }
            } else {
                if(obj_top != null) {
                    DisplayExplosionTextFX(top);
                }
            }
            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_bottom != null) {
                    DisplayExplosionFX(bottom);
                }
            } else {
                if(obj_bottom != null) {
                    DisplayExplosionTextFX(bottom);
                }
            }
            if (UnityEngine.Random.Range(0,2) == 0) {
                if(obj_bottom_bottom != null) {
                    DisplayExplosionFX(bottom_bottom);
                }
            } else {
                if(obj_bottom_bottom != null) {
                    DisplayExplosionTextFX(bottom_bottom);
                }
            }
            // Clears the cell's TNT marker in the GameManager grid before removal. The parsed name
            // values index the array directly, so they must lie within its bounds.
            Game.grid[curX, curY].IsTnt = false;


            Destroy(this.gameObject);
        }
    }


}
