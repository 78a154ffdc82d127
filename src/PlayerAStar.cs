/*
 * Drives one knight on the tile grid. It loads stats when enabled, plans with A* one step at a
 * time, walks tile to tile in coroutines, and rides trains, elevators, springs, ropes and portals.
 * It also fights enemies near its target cell and tracks its own power. Control cycles through
 * Update, move and getNextMovement: Update starts move while isMoving is false, move tweens one
 * tile and calls getNextMovement, and getNextMovement replans through findUpdatedPath and starts
 * move again. currentGridPosition, endGridPosition, nextNode and the paired ride flags are shared
 * by all of these, and the flags also gate movement and damage. OnEnable must run before Start,
 * because Start reads Game.
 */
using UnityEngine;
using System;
using System.Collections;
using SettlersEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerAStar : MonoBehaviour
{
    #region Variables
    [Header("Pooling Objects")]
    public GameObject bulletObj;
    public GameObject meteorBulletObj;

    public ParticleSystem getItemFX;
    public ParticleSystem fireFX;
    public ParticleSystem boltRightFX;
    public ParticleSystem boltLeftFX;
    public ParticleSystem ThunderBoltFX;
    public ParticleSystem IceStormFX;
    
    [Header("Settings")]
    private AudioSource audio;
    /// <summary>
    /// These counts and hit factors keep their inspector values only until OnEnable, where
    /// readKnightsMagicSkillStats overwrites them with loaded values.
    /// </summary>
    public int magicFireBallCount = 10;
    public int magicMeteorFireBallCount = 10;
    public int magicThunderBoltCount = 10;
    public int boltEnemyArraySize = 10;
    public int magicIceBallCount = 3;
    public int magicIceStormCount = 3;
    /// <summary>
    /// Set by activateFreezing. While it is true, move does nothing, attack and shotArrow take
    /// their else branch and stop repeating, and the freezing tick keeps clearing the walk, climb
    /// and attack animator flags.
    /// </summary>
    public bool isFreezing = false;
    public ParticleSystem fireFloorBlockFX;
    /// <summary>
    /// Source of the running poison. activatePosion* copies its hitFactorPosionAdditional into the
    /// next field, and each poison tick passes this object to reducePower as the attacker.
    /// </summary>
    public GameObject posionEnemy = null;
    public float hitFactorPosionAdditional;
    /// <summary>
    /// These two flags stop the same kind of poison from starting again while it is still active. A
    /// weak and a strong poison can still overlap.
    /// </summary>
    public bool isPosionWeakDamage = false;
    public bool isPosionStrongDamage = false;
    /// <summary>
    /// While true, reducePower returns at once, so no damage, no heal cancel and no flash happen.
    /// </summary>
    public bool isDefense = false;

    public ParticleSystem poisionFX1;
    public ParticleSystem poisionFX2;
    public ParticleSystem heal1FX;
    public ParticleSystem heal2FX;
    public ParticleSystem powerUpFX;
    public ParticleSystem feverFX;
    public ParticleSystem defenseFX;

    public float thunderBolthitFactor = 57f;
    public float hitFactorIceStormFreezing = 11f;
    public float iceStormRadius = 50f;
    public float freezingTime = 5f;
    public float hitFactorFreezing = 2f;
    public float knight2Magic1HitFactor = 33f;
    /// <summary>
    /// Bolt targets. Each cast rebuilds the array at boltEnemyArraySize slots. Slots may hold the
    /// same enemy more than once, or null when no enemy was found.
    /// </summary>
    public GameObject[] boltEnemys;

    Animator anim;
    /// <summary>
    /// Target of melee or arrow repeats; null means the knight may search again. Any non-null value
    /// also cancels and blocks auto-healing.
    /// </summary>
    public GameObject currentEnemy;

    public GameObject indexMarker;
    public GameManager Game;

    public bool isShooter = false;
    private bool isThereShooterEnemy = false;
    public float rangeOfBoltShooter = 5f;
    public int rangeOfShooter = 10;
    private Vector2 OriginPos;
    private Vector2 DirectionPos;

    public playertype playerType;

    #region Player Stat
    /// <summary>
    /// Maximum power, captured in Start after the loaded stats are applied. Heals clamp to it, and
    /// every power bar is scaled by power / initPower.
    /// </summary>
    private float initPower;
    public float power = 200f;
    public float moveSpeed;
    public float moveSpeedRatio = 5f;
    public int points;
    public float hitFactor;
    public float criticalHitDamageRatio = 2f;
    public float attackInterval = 0.2f;
    /// <summary>
    /// Radius around the current tile's centre used for melee target search and for the per-hit
    /// range check.
    /// </summary>
    public float detectEnemyRange = 1f;

    /// <summary>
    /// Auto-heal timing: the first tick comes healStartTime seconds after the knight is idle and
    /// hurt, then one tick every healInterval seconds, each adding healPower.
    /// </summary>
    public float healStartTime = 1f;
    public float healInterval = 3f;
    public int healPower = 5;

    [Header("Origin Attack Values")]
    private float originMoveSpeed;
    private float originHitFactor;
    private float originCriticalHitDamageRatio;
    private float originCriticalHitProbability;
    private float originAttackInterval;

    public GameObject powerBar;
    public GameObject powerBar_green;
    public GameObject powerBar_black;

    public ParticleSystem healingFX;

    /// <summary>
    /// True while the healingKnight repeat is scheduled. This keeps Update from scheduling it again
    /// every frame.
    /// </summary>
    private bool healState = false;
    #endregion

    private Vector3 velocity = Vector3.one;
    /// <summary>
    /// Each ride uses a pair of flags. The "...State" flag is a request set by isNextGrid when the
    /// next step lands on the ride cell. findUpdatedPath turns it into the "...ingState" flag once
    /// the knight stands in the target column and starts the ride coroutine. While a moving flag is
    /// true, move does nothing.
    /// </summary>
    public bool moveTrainState = false;
    public bool movingTrainState = false;
    public bool moveElevatorState = false;
    public bool movingElevatorState = false;

    public bool verticalJumpState = false;
    public bool verticalJumpingState = false;
    /// <summary>
    /// transportingPortalState is set when a portal ride starts and is cleared by findUpdatedPath
    /// once the knight reaches the exit target column. transportPortalState blocks move only during
    /// the hidden wait.
    /// </summary>
    public bool transportPortalState = false;
    public bool transportingPortalState = false;
    /// <summary>
    /// Seconds the knight stays invisible at the exit portal before it walks on.
    /// </summary>
    public float portalTransportInterval = 2f;

    public float tempMoveSpeed;
    #endregion

    #region movement variables
    /// <summary>
    /// Second node of the latest A* path. getNextMovement compares it with currentGridPosition to
    /// choose the next step, and it keeps its old value when a search returns fewer than two nodes.
    /// </summary>
    public MyPathNode nextNode;
    private bool gray = false;
    /// <summary>
    /// True while a move tween runs. Update starts a new move only when it is false.
    /// </summary>
    public bool isMoving = true;

    public MyPathNode[,] grid;
    /// <summary>
    /// Cell the knight logically occupies. move advances it at the start of a step, before the
    /// tween, so during a step it already names the destination cell.
    /// </summary>
    public gridPosition currentGridPosition = new gridPosition();
    public gridPosition startGridPosition = new gridPosition();
    /// <summary>
    /// Current path target; arrival means currentGridPosition equals it. Stone checks, rides and
    /// portals rewrite it. Code sometimes edits its fields in place and sometimes replaces the
    /// whole instance.
    /// </summary>
    public gridPosition endGridPosition = new gridPosition();
    private gridPosition targetGridPosition = new gridPosition();

    public float criticalHitProbability = 50f;

    /// <summary>
    /// Subtracted in reducePower from the attacking enemy's critical-hit probability, with the
    /// result clamped at zero.
    /// </summary>
    public float decreaseCriticalHitDamageRatio;

    /// <summary>
    /// With Vertical orientation, move steps on both axes at once. allowDiagonals is private and
    /// never set to true here, so factor stays 1.
    /// </summary>
    private Orientation gridOrientation = Orientation.Vertical;
    private bool allowDiagonals = false;
    private bool correctDiagonalSpeed = true;
    /// <summary>
    /// Sign of the next step on each axis, set by getNextMovement and by the train ride. move reads
    /// only the signs.
    /// </summary>
    private Vector2 input;
    /// <summary>
    /// Tween endpoints. move and every ride coroutine overwrite these, along with t.
    /// </summary>
    private Vector3 startPosition;
    private Vector3 endPosition;

    /// <summary>
    /// True while the knight is away from its target. Auto-heal starts only when this is false.
    /// </summary>
    public bool isGoingToEndPostion = false;

    /// <summary>
    /// Tween progress from 0 to 1, reset by move and by each ride coroutine before its loop.
    /// </summary>
    public float t;
    private float factor;

    /// <summary>
    /// getNextMovement leaves this false after a step toward larger x and true after one toward
    /// smaller x. The arrow search box reaches toward negative x when it is true.
    /// </summary>
    public bool faceright = true;

    public GameObject uiPlayer1;
    public GameObject uiPlayer2;
    public GameObject uiPlayer3;
    /// <summary>
    /// Source of the current freezing. Each freezing tick uses its hit factor and critical stats,
    /// and the freeze ends early if it is gone.
    /// </summary>
    public GameObject madKingObj;

    /// <summary>
    /// Mutable cell pair. Because fields are sometimes edited in place and sometimes replaced, a
    /// reference held elsewhere would see the in-place edits but not the replacements.
    /// </summary>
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

    /// <summary>
    /// A* solver over a 2D node array. Its heuristic and its step cost both come from the global
    /// GameManager.distance, which is read on every call, so changing it affects the next search.
    /// </summary>
    public class MySolver<TPathNode, TUserContext> : SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext>
    {
        public MySolver(TPathNode[,] inGrid) : base(inGrid)
        {
        }

        /// <summary>
        /// Worked example for dx = 3, dy = 4: mode 0 gives 5 (Euclidean), mode 1 gives 25, mode 2
        /// gives 3, mode 3 gives 3*4 + 7 = 19, and any other value gives 7 (Manhattan).
        /// </summary>
        protected override Double Heuristic(PathNode inStart, PathNode inEnd)
        {
            int currentDistance = GameManager.distance;

            int xDiff = System.Math.Abs(inStart.X - inEnd.X);
            int yDiff = System.Math.Abs(inStart.Y - inEnd.Y);

            if (currentDistance == 0)
            {
                return System.Math.Sqrt(xDiff * xDiff + yDiff * yDiff);
            }
            else if (currentDistance == 1)
            {
                return xDiff * xDiff + yDiff * yDiff;
            }
            else if (currentDistance == 2)
            {
                return System.Math.Min(xDiff, yDiff);
            }
            else if (currentDistance == 3)
            {
                return (xDiff * yDiff) + (xDiff + yDiff);
            }
            else
            {
                return System.Math.Abs(inStart.X - inEnd.X) +
                       System.Math.Abs(inStart.Y - inEnd.Y);
            }
        }

        /// <summary>
        /// The step cost uses the same formula. Two orthogonal neighbours (dx 1, dy 0) cost 1 in
        /// every mode except mode 2, where min(1, 0) makes each step free.
        /// </summary>
        protected override Double NeighborDistance(PathNode inStart, PathNode inEnd)
        {
            return Heuristic(inStart, inEnd);
        }
    }
    #endregion

    /// <summary>
    /// Start uses this only to pick which Player subclass to construct.
    /// </summary>
    public enum playertype
    {
        KNIGHT1, KNIGHT2, KNIGHT3
    }

    #region unity function
    /// <summary>
    /// Loads six combat stats under keys prefixed by this object's tag. Any other tag keeps the
    /// inspector values and only logs. OnEnable calls this before Start, so the initPower and
    /// base-value snapshots in Start see the loaded numbers.
    /// </summary>
    private void readKnightsStats() 
    {
        switch (this.tag) 
        {
            case "player1":
                attackInterval = ES2.Load<float>("_player1AttackInterval");
                criticalHitProbability = ES2.Load<float>("_player1CriticalHitProbability");
                decreaseCriticalHitDamageRatio = ES2.Load<float>("_player1DecreaseCriticalHitDamageRatio");
                hitFactor = ES2.Load<float>("_player1HitFactor");
                moveSpeed = ES2.Load<float>("_player1MoveSpeed");
                power = ES2.Load<float>("_player1Power");
                break;
            case "player2":
                attackInterval = ES2.Load<float>("_player2AttackInterval");
                criticalHitProbability = ES2.Load<float>("_player2CriticalHitProbability");
                decreaseCriticalHitDamageRatio = ES2.Load<float>("_player2DecreaseCriticalHitDamageRatio");
                hitFactor = ES2.Load<float>("_player2HitFactor");
                moveSpeed = ES2.Load<float>("_player2MoveSpeed");
                power = ES2.Load<float>("_player2Power");
                break;
            case "player3":
                attackInterval = ES2.Load<float>("_player3AttackInterval");
                criticalHitProbability = ES2.Load<float>("_player3CriticalHitProbability");
                decreaseCriticalHitDamageRatio = ES2.Load<float>("_player3DecreaseCriticalHitDamageRatio");
                hitFactor = ES2.Load<float>("_player3HitFactor");
                moveSpeed = ES2.Load<float>("_player3MoveSpeed");
                power = ES2.Load<float>("_player3Power");
                break;
            default:
                Debug.Log("readStats() 할 기사가 없음.");
                break;
        }
    }

    /**
     * Knights Magic Skill Stats
    */ 

    void readKnightsMagicSkillStats() 
    {
        // These keys have no tag prefix, so every knight loads the same magic values.
        // boltEnemyArraySize, loaded here, sizes the bolt array in Start and in each bolt cast.
        this.magicFireBallCount = ES2.Load<int>("_mMagicFireBallCount");
        this.magicMeteorFireBallCount = ES2.Load<int>("_mMagicMeteorFireBallCount");
        this.boltEnemyArraySize = ES2.Load<int>("_mBoltEnemyArraySize");
        this.magicThunderBoltCount = ES2.Load<int>("_mMagicThunderBoltCount");
        this.magicIceBallCount = ES2.Load<int>("_mMagicIceBallCount");
        this.magicIceStormCount = ES2.Load<int>("_mMagicIceStormCount");
        this.knight2Magic1HitFactor = ES2.Load<float>("_mKnight2Magic1HitFactor");
        this.thunderBolthitFactor = ES2.Load<float>("_mThunderBolthitFactor");
        this.hitFactorFreezing = ES2.Load<float>("_mHitFactorFreezing");
    }

    /// <summary>
    /// Runs before Start. It marks player2 as the shooter, finds GameManager by object name, loads
    /// stats, and picks the auto-heal amount from the first continental flag that is true. The
    /// float is truncated, so 7.9 becomes 7. With no flag set, healPower keeps its inspector value.
    /// </summary>
    public void OnEnable()
    {
        if (this.tag == "player2")
        {
            this.isShooter = true;
        }
        this.Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();

        this.readKnightsStats();
        this.readKnightsMagicSkillStats();

        //[ 초기 체력 보너스 설정 ]
        if (this.Game.isContinental1)
            this.healPower = (int)ES2.Load<float>("_AutoHealValue1");
        else if (this.Game.isContinental2)
            this.healPower = (int)ES2.Load<float>("_AutoHealValue2");
        else if (this.Game.isContinental3)
            this.healPower = (int)ES2.Load<float>("_AutoHealValue3");
        else if (this.Game.isContinental4 || this.Game.isContinental5)
            this.healPower = (int)ES2.Load<float>("_AutoHealValue4");
    }

    /// <summary>
    /// One-time setup. It finds the UI objects that Flip mirrors, allocates the bolt array, takes
    /// the shared AudioSource from GameManager, snapshots stats, places the knight on its start
    /// cell and computes the first nextNode.
    /// </summary>
    public void Start()
    {
        uiPlayer1 = GameObject.Find("uiKnight1");
        uiPlayer2 = GameObject.Find("uiKnight2");
        uiPlayer3 = GameObject.Find("uiKnight3");

        boltEnemys = new GameObject[boltEnemyArraySize];
        
        // All knight sounds go through GameManager's AudioSource rather than one on this object.
        audio = this.Game.GetComponent<AudioSource>();
        anim = this.gameObject.GetComponent<Animator>();
        anim.SetBool("walk", false);
        anim.SetBool("jump", false);
        anim.SetBool("climb", false);

        // Taken after OnEnable loaded power, so the maximum matches the saved stat.
        initPower = power;

        // In GAME mode, start and end cells come from GameManager by tag. Any tag other than
        // player1 or player2 uses the player3 positions. Coordinates are truncated to int.
        if (Game.gameMode == GameManager.mode.GAME)
        {
            if (this.tag == "player1")
            {
                startGridPosition = new gridPosition((int)this.Game.player1StartPosition.x, (int)this.Game.player1StartPosition.y);
                endGridPosition = new gridPosition((int)this.Game.player1EndPosition.x, (int)this.Game.player1EndPosition.y);
            }
            else if (this.tag == "player2")
            {
                startGridPosition = new gridPosition((int)this.Game.player2StartPosition.x, (int)this.Game.player2StartPosition.y);
                endGridPosition = new gridPosition((int)this.Game.player2EndPosition.x, (int)this.Game.player2EndPosition.y);
            }
            else
            {
                startGridPosition = new gridPosition((int)this.Game.player3StartPosition.x, (int)this.Game.player3StartPosition.y);
                endGridPosition = new gridPosition((int)this.Game.player3EndPosition.x, (int)this.Game.player3EndPosition.y);
            }
            this.initializePosition();

            Player player = null;
            if (this.playerType == playertype.KNIGHT1)
            {
                player = new Knight1();
            }
            else if (this.playerType == playertype.KNIGHT2)
            {
                player = new Knight2();
            }
            else if (this.playerType == playertype.KNIGHT3)
            {
                player = new Knight3();
            }
        }
        else
        {
            // In other modes the knight crosses from column 0 to the last column. Random.Range
            // with int arguments excludes the maximum, so with gridHeight 10 the rows are drawn
            // from 0 to 8.
            startGridPosition = new gridPosition(0, UnityEngine.Random.Range(0, Game.gridHeight - 1));
            endGridPosition = new gridPosition(Game.gridWidth - 1, UnityEngine.Random.Range(0, Game.gridHeight - 1));
            this.initializePosition();
        }
        // Base values for the buff timers. They are recorded after loading and before any buff can
        // change them.
        originMoveSpeed = moveSpeed;
        originHitFactor = hitFactor;
        originCriticalHitDamageRatio = criticalHitDamageRatio;
        originCriticalHitProbability = criticalHitProbability;
        originAttackInterval = attackInterval;

        MySolver<MyPathNode, System.Object> aStar = new MySolver<MyPathNode, System.Object>(this.Game.grid);
        var path = aStar.Search(new Vector2(startGridPosition.x, startGridPosition.y), new Vector2(endGridPosition.x, endGridPosition.y), null);

        // input is still zero here. The first move from Update therefore tweens in place for one
        // tile's duration, then calls getNextMovement, which uses the real path direction.
        this.updatePath();
    }

    /// <summary>
    /// Points the target back at the configured end cell for this tag and drops the current enemy.
    /// The new route is planned on the next getNextMovement.
    /// </summary>
    public void researchPath()
    {
        if (this.tag == "player1")
        {
            this.endGridPosition.x = (int)Game.player1EndPosition.x;
            this.endGridPosition.y = (int)Game.player1EndPosition.y;
        }
        else if (this.tag == "player2")
        {
            this.endGridPosition.x = (int)Game.player2EndPosition.x;
            this.endGridPosition.y = (int)Game.player2EndPosition.y;
        }
        else
        {
            this.endGridPosition.x = (int)Game.player3EndPosition.x;
            this.endGridPosition.y = (int)Game.player3EndPosition.y;
        }

        this.currentEnemy = null;
    }

    /// <summary>
    /// Starts any pending ride once the knight stands in the target column, then runs a fresh A*
    /// search from the given cell to endGridPosition and stores the second node as nextNode. A null
    /// or one-node path leaves nextNode unchanged.
    /// </summary>
    public void findUpdatedPath(int currentX, int currentY)
    {
        //점프대 탔을 경우
        if (this.verticalJumpState && this.currentGridPosition.x == this.endGridPosition.x)
        {
            // The request flag is swapped for the running flag so that later calls do not start
            // the ride again.
            this.verticalJumpState = false;
            this.verticalJumpingState = true;
            // Tile objects are named "x,y". The sprite on this tile chooses between a spring
            // bounce and a rope climb.
            if (GameObject.Find(currentX + "," + currentY).GetComponent<SpriteRenderer>().sprite.name == "spring_up1" ||
                GameObject.Find(currentX + "," + currentY).GetComponent<SpriteRenderer>().sprite.name == "spring_up2" ||
                GameObject.Find(currentX + "," + currentY).GetComponent<SpriteRenderer>().sprite.name == "spring_up3")
            {
                StartCoroutine(animateSpring(GameObject.Find(currentX + "," + currentY)));
                this.anim.SetBool("jump", true);
                // The spring rises at speed factor 1.2 and the rope at 0.2, so at the same
                // moveSpeed the rope climb takes six times as long.
                StartCoroutine(jumpUpFloor(this.currentGridPosition.x, this.currentGridPosition.y, 1.2f));
            }
            else if(GameObject.Find(currentX + "," + currentY).GetComponent<SpriteRenderer>().sprite.name == "rope1")
            {
                this.anim.SetBool("climb", true);
                StartCoroutine(jumpUpFloor(this.currentGridPosition.x, this.currentGridPosition.y, 0.2f));
            }
        }

        //기차 타고 있는 경우
        if (moveTrainState && this.currentGridPosition.x == this.endGridPosition.x)
        {
            this.moveTrainState = false;
            this.movingTrainState = true;
            StartCoroutine(moveTrain(this.currentGridPosition.x, this.currentGridPosition.y, 0.7f));
        }

        //엘리베이터 타고 있는 경우
        if (moveElevatorState && this.currentGridPosition.x == this.endGridPosition.x)
        {
            this.moveElevatorState = false;
            this.movingElevatorState = true;
            StartCoroutine(moveElevator(this.currentGridPosition.x, this.currentGridPosition.y, 0.4f));
        }

        //포탈 타고 있는 경우
        if (transportingPortalState && this.currentGridPosition.x == this.endGridPosition.x)
        {
            this.transportingPortalState = false;
        }

        // A new solver is built on every call over the shared Game.grid, so stones, moved trains
        // and elevator changes made elsewhere affect the next plan.
        MySolver<MyPathNode, System.Object> aStar = new MySolver<MyPathNode, System.Object>(this.Game.grid);
        var path = aStar.Search(new Vector2(currentX, currentY), new Vector2(endGridPosition.x, endGridPosition.y), null);

        int nodeIndex = 0;
        if (path != null)
        {
            // The loop skips the first node and keeps the second one as the next step.
            foreach (MyPathNode node in path)
            {
                if (nodeIndex == 1)
                {
                    this.nextNode = node;
                    break;
                }
                    
                nodeIndex++;
            }
        }
    }

    /// <summary>
    /// Speeds the animator up while in an attack state so one swing fits one attackInterval. With
    /// an interval of 0.2 the speed is 5; in any other state it is reset to 1.
    /// </summary>
    private void setAnimSpeed()
    {
        AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(0);
        if (currentState.fullPathHash == Animator.StringToHash("Base Layer.Attack") ||
                currentState.fullPathHash == Animator.StringToHash("Base Layer.Attacking") ||
                currentState.fullPathHash == Animator.StringToHash("Base Layer.attack") ||
                currentState.fullPathHash == Animator.StringToHash("Base Layer.attacking"))
        {
            this.anim.speed = (1f / this.attackInterval);
        }
        else
        {
            this.anim.speed = 1f;
        }
    }

    /// <summary>
    /// Searches a thin box in front of the knight on the Enemy layer and locks onto the first
    /// collider tagged enemy. It then faces that enemy and starts shotArrow. With attackInterval
    /// 0.2, the first arrow comes after about 0.067 s and then one every 0.2 s.
    /// </summary>
    private void findEnemyInRanageAndArrowShoot()
    {
        // The box is built from the same sign and size in findArrowCollisionWithCurrentEnemy, so
        // the search and the per-shot check cover the same area.
        float conefaceRight;
        if (faceright)
            conefaceRight = -1;
        else
            conefaceRight = 1;

        Vector2 originPos = new Vector2(this.transform.position.x, this.transform.position.y + 0.1f);
        // The far corner lies rangeOfShooter from x on the side the sign gives, and the box spans
        // 0.2 units of height.
        Vector2 directionPos = new Vector2(this.transform.position.x + rangeOfShooter * conefaceRight, this.transform.position.y - 0.1f);
        Collider2D[] collider = Physics2D.OverlapAreaAll(originPos, directionPos, 1 << LayerMask.NameToLayer("Enemy"));

        for (int i = 0; i < collider.Length; i++)
        {
            if (collider[i].gameObject.tag == "enemy")
            {
                currentEnemy = collider[i].gameObject;
                FaceDirection();
                InvokeRepeating("shotArrow", this.attackInterval / 3f, this.attackInterval);
                anim.SetBool("attack", true);
                break;
            }
        }
    }

    /// <summary>
    /// Each tick checks again that the target is still inside the box. If it is, a pooled arrow
    /// fires from the parent position 0.16 units lower. If not, the target is cleared and the
    /// repeat stops, and Update's arrival branch searches again on the next frame.
    /// </summary>
    private void shotArrow()
    {
        // A null target also falls through to the check below, which cannot match null and so
        // reaches the else branch.
        if (currentEnemy == null)
        {
            CancelInvoke("shotArrow");
        }
        if (!isFreezing && findArrowCollisionWithCurrentEnemy())
        {
            GameObject newBulletObj = this.Game.GetPooledObjectArrowGameObject();
            Vector3 newBulletObjPosition = this.transform.parent.position;
            newBulletObjPosition.y = newBulletObjPosition.y - 0.16f;
            newBulletObj.transform.position = newBulletObjPosition;
            newBulletObj.gameObject.SetActive(true);

            audio.PlayOneShot(this.Game._shootSnd, 0.5f);
        }
        else
        {
            currentEnemy = null;
            anim.SetBool("attack", false);
            CancelInvoke("shotArrow");
        }
    }

    /// <summary>
    /// Returns true when currentEnemy is among the Enemy-layer colliders in the shooting box. When
    /// it returns false after a mismatch, the attack flag, the target and the shotArrow repeat have
    /// already been cleared.
    /// </summary>
    private bool findArrowCollisionWithCurrentEnemy()
    {
        bool returnValue = false;

        float conefaceRight;
        if (faceright)
            conefaceRight = -1;
        else
            conefaceRight = 1;

        Vector2 originPos = new Vector2(this.transform.position.x, this.transform.position.y + 0.1f);
        Vector2 directionPos = new Vector2(this.transform.position.x + rangeOfShooter * conefaceRight, this.transform.position.y - 0.1f);
        Collider2D[] collider = Physics2D.OverlapAreaAll(originPos, directionPos, 1 << LayerMask.NameToLayer("Enemy"));

        for (int i = 0; i < collider.Length; i++)
        {
            if (collider[i].gameObject == currentEnemy)
            {
                returnValue = true;
                break;
            }
            else
            {
                anim.SetBool("attack", false);
                returnValue = false;
                currentEnemy = null;
                CancelInvoke("shotArrow");
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Fills the bolt slots with enemies within radius 5 of the current tile's centre, shuffles
    /// them, and starts the bolt coroutine. With fewer enemies than slots, the leftover slots stay
    /// null only when no enemy was found at all.
    /// </summary>
    public void findEnemyInRanageAndShoot()
    {
        boltEnemys = new GameObject[boltEnemyArraySize]; // 초기화, 배열의 사이즈 만큼 할당

        Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
        float radius = 5f;
        Collider2D[] collider = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Enemy"));

        int j = 0;
        int i = 0;
        // When there are fewer enemies than slots, j wraps back to 0, so enemies repeat to fill
        // the array. Three enemies in ten slots gives each one three or four strikes. A pass that
        // found no enemy does not wrap, so the loop ends.
        while (j < collider.Length)
        {
            if (collider[j].gameObject.tag == "enemy")
            {
                boltEnemys[i] = collider[j].gameObject;
                i += 1;

                if (i >= boltEnemyArraySize)
                {
                    break;
                }
            }

            j += 1;
            if (collider.Length == 0)
            {
                continue;
            }
            else if (collider.Length < boltEnemys.Length)
            {
                if (j >= collider.Length && i > 0)
                {
                    j = 0;
                }
            }
        }

        // Fisher–Yates shuffle. Random.Range with ints excludes the maximum, so r runs from t to
        // Length - 1 and every order is equally likely. Null slots are shuffled along with the
        // rest.
        for (int t = 0; t < boltEnemys.Length; t++)
        {
            GameObject temp = boltEnemys[t];
            int r = UnityEngine.Random.Range(t, boltEnemys.Length);
            boltEnemys[t] = boltEnemys[r];
            boltEnemys[r] = temp;
        }

        // The coroutine is started by name, which means StopCoroutine("magicBoltCoroutine") could
        // stop it.
        StartCoroutine("magicBoltCoroutine");
    }

    /// <summary>
    /// Works through every slot in turn: draw a bolt, wait 0.1 s, apply damage, wait 0.1 s. Ten
    /// slots take about 2 s. Empty slots, or enemies destroyed in the meantime, draw nothing and
    /// deal no damage but still take their 0.2 s.
    /// </summary>
    IEnumerator magicBoltCoroutine()
    {
        audio.PlayOneShot(this.Game._thuderSnd, 5.5f);
        int bulletCount =  this.boltEnemys.Length;
        int i = 0;
        while ( i < bulletCount)
        {
            GameObject boltEnemy = this.boltEnemys[i];
            createMagicBolt(boltEnemy);
            yield return new WaitForSeconds(0.1f);
 
            if (boltEnemy != null)
            {
                // Damage uses knight2Magic1HitFactor together with this knight's own critical
                // probability and critical damage ratio.
                boltEnemy.gameObject.GetComponent<EnemyAStar>().reducePower(this.knight2Magic1HitFactor, this.gameObject, this.criticalHitProbability, this.criticalHitDamageRatio);
            }
            yield return new WaitForSeconds(0.1f);
            i += 1;
        }
    }

    /// <summary>
    /// Configures and fires the shared CallBolt component on GameManager, from the object tagged
    /// player2 to the enemy. It then plays one of two explosion effects at the enemy's tile, chosen
    /// by a coin flip.
    /// </summary>
    public void createMagicBolt(GameObject objEnemy)
    {
        if (objEnemy != null)
        {
            anim.SetBool("attack", true);
            GameObject knight = GameObject.FindWithTag("player2");

            Vector3 start = knight.transform.position;
            Vector3 end = objEnemy.transform.position;
            this.Game.GetComponent<CallBolt>().start = start;
            this.Game.GetComponent<CallBolt>().end = end;

            this.Game.GetComponent<CallBolt>().myLightningTintColor = Color.white;
            this.Game.GetComponent<CallBolt>().myGlowTintColor = new Color(0.1f, 0.2f, 1.0f, 1.0f);

            this.Game.GetComponent<CallBolt>().trunkWidth = 0.40861f;
            this.Game.GetComponent<CallBolt>().chaosFactor = 0.1682541f;
            this.Game.GetComponent<CallBolt>().glowIntensity = 0.123651f;

            this.Game.GetComponent<CallBolt>().CallLightning();

            int tempGridX = objEnemy.GetComponent<EnemyAStar>().currentGridPosition.x;
            int tempGridY = objEnemy.GetComponent<EnemyAStar>().currentGridPosition.y;
            // Builds the "x,y" name of the enemy's tile, which the explosion helpers use to find
            // where to place the effect.
            string clickedGridName = String.Format("{0:G},{1:G}", tempGridX, tempGridY);

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                DisplayExplosionFX(clickedGridName);
            }
            else
            {
                DisplayExplosionTextFX(clickedGridName);
            }
        }
    }

    /// <summary>
    /// The coroutine runs on this knight, so it stops if this knight's object is destroyed.
    /// </summary>
    private void fadeInBackground()
    {
        StartCoroutine(this.Game.fadeInBackgroundCoroutine());
    }

    /// <summary>
    /// Runs every frame. It syncs the animation speed, retries a blocked move, fights or heals at
    /// the target cell, and cancels fighting and healing while the knight travels.
    /// </summary>
    private void Update()
    {
        setAnimSpeed();
         
        // move leaves isMoving false when a ride or freeze blocks it, so this retries on every
        // frame until the block clears.
        if (!this.isMoving)
        {
            StartCoroutine(move());
        }

        //도착
        if (currentGridPosition.x == endGridPosition.x && 
            currentGridPosition.y == endGridPosition.y)
        {
            // The knight is at its target. Walk and climb stop, and the knight counts as arrived
            // for healing.
            anim.SetBool("walk", false);
            anim.SetBool("climb", false);
            isGoingToEndPostion = false;

            //주변 공격
            if (currentEnemy == null && this.tag != "player2")
            {
                // Melee knights search a circle of detectEnemyRange around the tile centre on
                // every frame until they find a target.
                Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
                float radius = this.detectEnemyRange;
                findCollisionObjectsAndSetCurrentEnemy(center, radius);
            }

            //활쏘기
            else if (currentEnemy == null && this.tag == "player2")
            {
                // player2 searches the box in front of it instead of a circle and starts the arrow
                // repeat.
                anim.SetBool("attack", false);
                findEnemyInRanageAndArrowShoot();
            }
        }
        else
        {
            // While travelling, this branch cancels melee, healing and the target on every frame,
            // so combat happens only at the destination.
            anim.SetBool("attack", false);
            isGoingToEndPostion = true;
            CancelInvoke("attack");
            healingFX.Stop();
            CancelInvoke("healingKnight");
            this.healState = false; 
            this.currentEnemy = null;
        }

        //체력 회복
        if (power < initPower && !isGoingToEndPostion && !this.healState && currentEnemy == null)
        {
            // Example: with power 190 of 200 and healPower 5, the first tick after healStartTime
            // brings power to 195 and the next one to 200, which ends the repeat.
            this.healState = true;
            InvokeRepeating("healingKnight", healStartTime, healInterval);
        }

        if (currentEnemy != null)
        {
            // An enemy appearing cancels any scheduled heal, and healState is cleared so healing
            // can be scheduled again once the enemy is gone.
            this.healState = false;
            healingFX.Stop();
            CancelInvoke("healingKnight");
        }
    }

    /// <summary>
    /// One auto-heal tick. It adds healPower, clamps at initPower, and stops itself on reaching
    /// full power or when an enemy appears. Both the bar over the knight and the HUD bar are
    /// resized at once.
    /// </summary>
    private void healingKnight()
    {
        if (currentEnemy != null)
        {
            this.healState = false;
            healingFX.Stop();
            CancelInvoke("healingKnight");
        }
        else
        {
            if (power < initPower && currentEnemy == null)
            {
                healingFX.Play();
                this.DisplayHeal(healPower);

                power += healPower;
                if (power >= initPower)
                {
                    power = initPower;
                    this.healState = false;
                    healingFX.Stop();
                    CancelInvoke("healingKnight");
                }

                // Bar scale is power / initPower. For 150 of 200 the bar over the knight gets x =
                // 0.75 and the HUD bar gets 0.75 * 120 = 90, with its height fixed at 130.
                powerBar.transform.localScale = new Vector3(power / initPower, 1f, 1f);
                powerBar_green.transform.localScale = powerBar.transform.localScale;

                if (this.tag == "player1")
                {
                    this.Game.powerBar1.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    this.Game.powerBar_green1.transform.localScale = this.Game.powerBar1.transform.localScale;
                }
                else if (this.tag == "player2")
                {
                    this.Game.powerBar2.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    this.Game.powerBar_green2.transform.localScale = this.Game.powerBar2.transform.localScale;
                }
                else
                {
                    this.Game.powerBar3.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    this.Game.powerBar_green3.transform.localScale = this.Game.powerBar3.transform.localScale;
                }
            }
        }
    }

    /// <summary>
    /// Locks onto the first collider tagged enemy inside the circle and starts the melee repeat.
    /// The first hit comes after one third of attackInterval, and then one hit every
    /// attackInterval.
    /// </summary>
    private void findCollisionObjectsAndSetCurrentEnemy(Vector2 center, float radius)
    {
        Collider2D[] collider = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Enemy"));

        for (int i = 0; i < collider.Length; i++)
        {
            if (collider[i].gameObject.tag == "enemy")
            {
                currentEnemy = collider[i].gameObject;
                InvokeRepeating("attack", this.attackInterval / 3f, this.attackInterval);
                anim.SetBool("attack", true);
                break;
            }
        }
    }

    /**
     * PLAYER 가 이동하는 코드.
     */ 
    public IEnumerator move()
    {
        // A step runs only when no freeze, jump, train, elevator or portal wait is active.
        // Otherwise the coroutine ends at once and isMoving stays false.
        if (!this.isFreezing && !this.verticalJumpingState && 
            !this.movingTrainState && !this.movingElevatorState &&
            !this.transportPortalState)
        {
            // StartCoroutine runs this body up to its first yield before returning, so the caller
            // sees isMoving true at once and Update does not start a second step.
            this.isMoving = true;
            startPosition = this.transform.parent.position;
            t = 0;

            if (gridOrientation == Orientation.Horizontal)
            {
                endPosition = new Vector2(startPosition.x + System.Math.Sign(input.x) * this.Game.gridSize, startPosition.y);
                // The logical cell advances before the tween, so arrival checks in Update already
                // use the destination cell.
                currentGridPosition.x += System.Math.Sign(input.x);
            }
            else
            {
                // In Vertical mode both axes may change in one step.
                endPosition = new Vector2(startPosition.x + System.Math.Sign(input.x) * this.Game.gridSize, startPosition.y + System.Math.Sign(input.y) * this.Game.gridSize);
                currentGridPosition.x += System.Math.Sign(input.x);
                currentGridPosition.y += System.Math.Sign(input.y);
            }

            if (allowDiagonals && correctDiagonalSpeed && input.x != 0 && input.y != 0)
            {
                factor = 0.9071f;
            }
            else
            {
                factor = 1f;
            }
            while (t < 1f)
            {
                // A step lasts gridSize / (moveSpeed * factor) seconds. With gridSize 1 and
                // moveSpeed 2, that is 0.5 s. Vector2.Lerp clamps t, so the last frame's overshoot
                // lands exactly on the end.
                t += Time.deltaTime * (this.moveSpeed / this.Game.gridSize) * factor;
                this.transform.parent.position = Vector2.Lerp(startPosition, endPosition, t);
                yield return null;
            }

            // isMoving is cleared before getNextMovement starts the next step. That step sets it
            // back to true before any yield.
            this.isMoving = false;
            getNextMovement();

            yield return 0;
        }
    }

    private void updatePath()
    {
        findUpdatedPath(currentGridPosition.x, currentGridPosition.y);
    }

    /// <summary>
    /// Replans from the current cell, turns nextNode into an input sign per axis, flips and
    /// animates to match, checks the next cell for rides, portals and stones, and then starts the
    /// next move.
    /// </summary>
    public void getNextMovement()
    {
        this.updatePath();
        this.input.x = 0;
        this.input.y = 0;

        // A step toward larger x flips the knight when faceright is true. A step toward smaller x
        // flips it when faceright is false.
        if (nextNode.X > currentGridPosition.x)
        {
            anim.SetBool("walk", true);
            anim.SetBool("climb", false);
            this.input.x = 1;
            if (faceright)
                this.Flip();
        }

        // Vertical steps switch the animator to climb and turn walk off.
        if (nextNode.Y > currentGridPosition.y)
        {
            anim.SetBool("climb", true);
            anim.SetBool("walk", false);
            this.input.y = 1;
        }

        if (nextNode.Y < currentGridPosition.y)
        {
            anim.SetBool("climb", true);
            anim.SetBool("walk", false);
            this.input.y = -1;
        }

        if (nextNode.X < currentGridPosition.x)
        {
            anim.SetBool("walk", true);
            anim.SetBool("climb", false);
            this.input.x = -1;
            if (!faceright)
                this.Flip();
        }

        int currentX = currentGridPosition.x;
        int currentY = currentGridPosition.y;

        // Ride and portal cells are checked only when the next node is the target itself and no
        // ride is already running.
        if (!this.verticalJumpingState && !this.movingTrainState && !this.movingElevatorState && !this.transportingPortalState 
            && nextNode.X == endGridPosition.x && nextNode.Y == endGridPosition.y)
        {
            isNextGrid(nextNode.X, nextNode.Y, currentX, currentY);
        }

        // A stone in the next cell only retargets the knight to its current cell. The step started
        // below still follows the input chosen above.
        if (!this.verticalJumpingState && !this.movingTrainState && !this.movingElevatorState && !this.transportingPortalState)
        {
            isNextGridStone(nextNode.X, nextNode.Y, currentX, currentY);
        }

        StartCoroutine(move());
    }

    /// <summary>
    /// Turns toward the current enemy by comparing grid columns. When both share a column, the
    /// facing is kept. Traps are skipped, and any other target must carry EnemyAStar.
    /// </summary>
    private void FaceDirection()
    {
        if (currentEnemy.tag != "trap")
        {
            if (currentGridPosition.x < currentEnemy.GetComponent<EnemyAStar>().currentGridPosition.x)
            {
                if (faceright)
                    this.Flip();
            }
            else if (currentGridPosition.x > currentEnemy.GetComponent<EnemyAStar>().currentGridPosition.x)
            {
                if (!faceright)
                    this.Flip();
            }
        }
    }

    /// <summary>
    /// Mirrors the knight by negating localScale.x, and mirrors its UI object in the same way so
    /// the two stay in step.
    /// </summary>
    public void Flip()
    {
        faceright = !faceright;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1f;
        transform.localScale = theScale;

        switch (this.tag)
        {
            case "player1":
                Vector3 theScale1 = uiPlayer1.transform.localScale;
                theScale1.x *= -1f;
                uiPlayer1.transform.localScale = theScale1;
                break;
            case "player2":
                Vector3 theScale2 = uiPlayer2.transform.localScale;
                theScale2.x *= -1f;
                uiPlayer2.transform.localScale = theScale2;
                break;
            case "player3":
                Vector3 theScale3 = uiPlayer3.transform.localScale;
                theScale3.x *= -1f;
                uiPlayer3.transform.localScale = theScale3;
                break;
            default:
                Debug.Log("반전시킬 기사 UI가 없음.");
                break;
        }
    }

    /// <summary>
    /// Converts a cell to world space: the grid origin plus gridSize per cell, shifted left and up
    /// by 10% of gridSize. With gridSize 1 and the origin at (0,0), cell (3,2) maps to (2.9, 2.1).
    /// </summary>
    public Vector2 getGridPosition(int x, int y)
    {
        float positionOffset = this.Game.gridSize * 0.1f;
        float positionOffestX = this.Game.gridBox.transform.position.x + (this.Game.gridSize * x) - positionOffset;
        float positionOffestY = this.Game.gridBox.transform.position.y + (this.Game.gridSize * y) + positionOffset;

        return new Vector2(positionOffestX, positionOffestY);
    }

    /// <summary>
    /// Moves the parent to the start cell and resets the logical cell. Setting isMoving to false
    /// lets Update start the first step.
    /// </summary>
    public void  initializePosition()
    {
        this.gameObject.transform.parent.position = this.getGridPosition(startGridPosition.x, startGridPosition.y);
        currentGridPosition.x = startGridPosition.x;
        currentGridPosition.y = startGridPosition.y;
        isMoving = false;
    }

    /// <summary>
    /// A stone in the next cell pulls the target back to the previous cell.
    /// </summary>
    private void isNextGridStone(int x, int y, int prevX, int prevY)
    {
        if (this.Game.grid[x, y].IsStone)
        {
            this.endGridPosition.x = prevX;
            this.endGridPosition.y = prevY;
        }
    }

    /// <summary>
    /// The first matching tile kind wins, in the order train, elevator, spring, then portals 1 to
    /// 10. Stones block the three rides but not portals. Rides only set a request flag and the
    /// target; portals start at once.
    /// </summary>
    private void isNextGrid(int x, int y, int prevX, int prevY)
    {
        //기차
        if (this.Game.grid[x, y].IsTrain && !this.Game.grid[x, y].IsStone)
        {
            this.moveTrainState = true;
            this.endGridPosition.x = x;
            this.endGridPosition.y = y;
        }

        //엘리베이터
        else if (this.Game.grid[x, y].IsElevator && !this.Game.grid[x,y].IsStone)
        {
            this.moveElevatorState = true;
            // The boarding mark is removed from this cell here. moveElevator later sets IsElevator
            // on the cell where the elevator stops.
            this.Game.grid[x, y].IsElevator = false;
            this.endGridPosition.x = x;
            this.endGridPosition.y = y;
        }

        //점프대2
        else if (this.Game.grid[x, y].IsSpringUp && !this.Game.grid[x, y].IsStone)
        {
            this.verticalJumpState = true;
            this.endGridPosition.x = x;
            this.endGridPosition.y = y;
        }

        //포탈1
        else if (this.Game.grid[x, y].IsPortal1)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 1));
        }

        //포탈2
        else if (this.Game.grid[x, y].IsPortal2)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 2));
        }

        //포탈3
        else if (this.Game.grid[x, y].IsPortal3)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 3));
        }

        //포탈4
        else if (this.Game.grid[x, y].IsPortal4)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 4));
        }

        //포탈5
        else if (this.Game.grid[x, y].IsPortal5)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 5));
        }

        //포탈6
        else if (this.Game.grid[x, y].IsPortal6)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 6));
        }

        //포탈7
        else if (this.Game.grid[x, y].IsPortal7)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 7));
        }

        //포탈8
        else if (this.Game.grid[x, y].IsPortal8)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 8));
        }

        //포탈9
        else if (this.Game.grid[x, y].IsPortal9)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 9));
        }

        //포탈10
        else if (this.Game.grid[x, y].IsPortal10)
        {
            //포탈 타고있는 경우
            StartCoroutine(transportPortal(x, y, 10));
        }
    }

    /// <summary>
    /// Teleports the knight to the paired portal, hides it for portalTransportInterval, and then
    /// sets a target two cells away on the side with the longer run of non-wall cells.
    /// </summary>
    public IEnumerator transportPortal(int x, int y, int portalNumber)
    {
        this.audio.PlayOneShot(this.Game._portalSnd, 1.0f);

        // This flag keeps isNextGrid from running again until findUpdatedPath clears it at the
        // exit target.
        this.transportingPortalState = true;
        string portal1Name = string.Format("{0:G},{1:G}", x, y);
        string portal2Name = null;
        int nextGridX=0, nextGridY=0;

        // Portals pair up as 1↔2, 3↔4, 5↔6, 7↔8 and 9↔10. Entering one moves the knight to the
        // coordinates GameManager stores for its partner.
        if (portalNumber == 1)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal2X, this.Game.portal2Y);
            nextGridX = this.Game.portal2X;
            nextGridY = this.Game.portal2Y;
        }

        else if (portalNumber == 2)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal1X, this.Game.portal1Y);
            nextGridX = this.Game.portal1X;
            nextGridY = this.Game.portal1Y;
        }

        else if (portalNumber == 3)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal4X, this.Game.portal4Y);
            nextGridX = this.Game.portal4X;
            nextGridY = this.Game.portal4Y;
        }

        else if (portalNumber == 4)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal3X, this.Game.portal3Y);
            nextGridX = this.Game.portal3X;
            nextGridY = this.Game.portal3Y;
        }
        else if (portalNumber == 5)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal6X, this.Game.portal6Y);
            nextGridX = this.Game.portal6X;
            nextGridY = this.Game.portal6Y;
        }

        else if (portalNumber == 6)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal5X, this.Game.portal5Y);
            nextGridX = this.Game.portal5X;
            nextGridY = this.Game.portal5Y;
        }

        else if (portalNumber == 7)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal8X, this.Game.portal8Y);
            nextGridX = this.Game.portal8X;
            nextGridY = this.Game.portal8Y;
        }

        else if (portalNumber == 8)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal7X, this.Game.portal7Y);
            nextGridX = this.Game.portal7X;
            nextGridY = this.Game.portal7Y;
        }

        else if (portalNumber == 9)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal10X, this.Game.portal10Y);
            nextGridX = this.Game.portal10X;
            nextGridY = this.Game.portal10Y;
        }

        else if (portalNumber == 10)
        {
            portal2Name = string.Format("{0:G},{1:G}", this.Game.portal9X, this.Game.portal9Y);
            nextGridX = this.Game.portal9X;
            nextGridY = this.Game.portal9Y;
        }

        // Both portals are found by their "x,y" names. Their glow child is switched on and their
        // portalFX plays.
        GameObject.Find(portal1Name).transform.FindChild("CFXM3_LightGlow_C_Air").gameObject.SetActive(true);
        GameObject.Find(portal1Name).GetComponent<TurnToWall>().portalFX.Play();
        GameObject.Find(portal2Name).transform.FindChild("CFXM3_LightGlow_C_Air").gameObject.SetActive(true);
        GameObject.Find(portal2Name).GetComponent<TurnToWall>().portalFX.Play();
        // The knight moves to the exit at once. transportPortalState keeps move from starting
        // during the wait.
        this.gameObject.transform.parent.position = this.getGridPosition(nextGridX, nextGridY);
        this.transportPortalState = true;

        // Alpha 0 hides the knight and its power bar until the wait ends.
        this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        this.powerBar.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

        float portalTimer = 0f;
        while (portalTimer < portalTransportInterval)
        {
            portalTimer += Time.deltaTime;
            yield return null;
        }

        this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        this.powerBar.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

        this.transportPortalState = false;

        // The logical cell is updated only after the wait.
        currentGridPosition.x = nextGridX;
        currentGridPosition.y = nextGridY;
        int nextPortalXPos = nextGridX;

        int leftSteps = 0;
        // Like leftSteps, rightSteps stays 0 when the cell to the right is a wall.
        int rightSteps = 0;
        int currentXpos = nextPortalXPos;
        int rightGridSetps = 0;
        int leftGridSetps = 0;

        // Counts consecutive cells to the right whose IsWall is false, stopping at the grid edge.
        // If the first cell is already a wall, the count stays 0.
        nextPortalXPos = currentXpos + 1;
        while (!this.Game.grid[nextPortalXPos, nextGridY].IsWall)
        {
            rightGridSetps += 1;
            if (nextPortalXPos >= this.Game.gridWidth - 1)
            {
                rightSteps = rightGridSetps;
                break;
            }
            else
            {
                rightSteps = rightGridSetps;
            }

            nextPortalXPos += 1;
        }

        nextPortalXPos = currentXpos - 1;
        while (!this.Game.grid[nextPortalXPos, nextGridY].IsWall)
        {
            leftGridSetps -= 1;
            if (nextPortalXPos <= 0)
            {
                leftSteps = leftGridSetps;
                break;
            }
            else
            {
                leftSteps = leftGridSetps;
            }

            nextPortalXPos -= 1;
        }

        // The longer run wins, and a tie goes right. Example: 3 free cells on the left and 2 on
        // the right give |-3| > 2, so the target is nextGridX - 2.
        if (System.Math.Abs(leftSteps) > System.Math.Abs(rightSteps))
        {
            //왼쪽으로 나감
            this.endGridPosition.x = nextGridX - 2;
            this.endGridPosition.y = nextGridY;
        }
        else
        {
            //오른쪽으로 나감
            this.endGridPosition.x = nextGridX + 2;
            this.endGridPosition.y = nextGridY;
        }
        
        yield return 0;
    }

    /// <summary>
    /// Rides a train along the row to the end of its free run. It moves the train object with the
    /// knight, marks the new train cell, renames the object to match, picks a cell beside the train
    /// as the new target, and resumes walking.
    /// </summary>
    public IEnumerator moveTrain(int x, int y, float jumpSpeed)
    {
        this.audio.PlayOneShot(this.Game._trainSnd, 1.0f);

        // Trains are found by the name "train,x,y". The rename at the end keeps this lookup
        // working for the next ride.
        GameObject currentTrain = GameObject.Find("train," + x + "," + y);

        int originGridX = x;
        int originGridY = y;

        this.Game.grid[originGridX, originGridY].IsTrain = false;


        int originX = x;
        int gridSteps = 0; //얼마나 갔는지용

        //기차가 이동할 블럭수 계산하기
        if (x == 0 || this.Game.grid[x - 1, y].IsWall)
        {
            // At the left edge, or with a wall on the left, the train runs right. Example: from x
            // = 2 with cells 3 and 4 free and cell 5 a wall, gridSteps becomes 2.
            x += 1;
            while (!this.Game.grid[x, y].IsWall)
            {
                gridSteps += 1;
                if (x >= this.Game.gridWidth - 1)
                    break;
                x += 1;
            }

            input.x = 1;
            if (faceright)
                this.Flip();
            currentGridPosition.x += System.Math.Sign(input.x) * gridSteps;
        }
        else if (x == this.Game.gridWidth - 1 || this.Game.grid[x + 1, y].IsWall)
        {
            // This mirrors the case above. gridSteps counts down, so a run of 3 cells gives -3,
            // and currentGridPosition.x drops by 3.
            x -= 1;
            while (!this.Game.grid[x, y].IsWall)
            {
                gridSteps -= 1;
                if (x <= 0)
                    break;
                x -= 1;
            }

            input.x = -1;
            if (!faceright)
                this.Flip();
            currentGridPosition.x -= System.Math.Sign(input.x) * gridSteps;
        }

        //양쪽 거리 측정하기
        else
        {
            // When both sides are open, each run is measured and the train takes the longer one,
            // with ties going right. gridSteps takes the sign of the chosen direction.
            int leftSteps = 0;
            int rightSteps = this.Game.gridWidth;
            int currentXpos = x;
            int rightGridSetps = 0;
            int leftGridSetps = 0;

            x = currentXpos + 1;
            while (!this.Game.grid[x, y].IsWall)
            {
                rightGridSetps += 1;
                if (x >= this.Game.gridWidth - 1)
                {
                    rightSteps = rightGridSetps;
                    break;
                }
                else
                {
                    rightSteps = rightGridSetps;
                }

                x += 1;
            }

            x = currentXpos - 1;
            while (!this.Game.grid[x, y].IsWall)
            {
                leftGridSetps -= 1;
                if (x <= 0)
                {
                    leftSteps = leftGridSetps;
                    break;
                }
                else
                {
                    leftSteps = leftGridSetps;
                }

                x -= 1;
            }

            if (System.Math.Abs(leftSteps) > System.Math.Abs(rightSteps))
            {
                //왼쪽으로 나감
                input.x = -1;
                if (!faceright)
                    this.Flip();
                currentGridPosition.x -= System.Math.Sign(input.x) * leftGridSetps;

                gridSteps = leftGridSetps;
            }
            else
            {
                //오른쪽으로 나감
                input.x = 1;
                if (faceright)
                    this.Flip();
                currentGridPosition.x += System.Math.Sign(input.x) * rightGridSetps;

                gridSteps = rightGridSetps;
            }
        }

        // The end cell is the origin column plus the signed run length.
        endGridPosition = new gridPosition(originX + gridSteps, y);
        startPosition = this.transform.parent.position;
        t = 0;

        endPosition = new Vector2(startPosition.x + (this.Game.gridSize * gridSteps), startPosition.y);
        while (t < 1f)
        {
            // A jumpSpeed of 0.7 makes the ride take gridSize * |steps|... no, one full ride takes
            // gridSize / (moveSpeed * 0.7) seconds whatever its length. SmoothStep clamps t, so
            // knight and train end exactly on the end cell.
            t += Time.deltaTime * (this.moveSpeed / this.Game.gridSize) * jumpSpeed;
            this.transform.parent.position = new Vector2(Mathf.SmoothStep(startPosition.x, endPosition.x, t), startPosition.y);

            currentTrain.transform.position = new Vector2(Mathf.SmoothStep(startPosition.x, endPosition.x, t), startPosition.y);
            yield return null;
        }

        // The train mark is placed on the arrival cell of the original row.
        this.Game.grid[endGridPosition.x, originGridY].IsTrain = true;
        currentTrain.gameObject.name = "train," + endGridPosition.x + "," + originGridY;

        //이동후 & SearchUpdatePath전에
        int leftIsWallPos = currentGridPosition.x - 1;
        // The new target is a neighbouring cell: away from a grid edge or a wall if there is one,
        // otherwise left or right at random. This keeps the knight off the train cell.
        int rightIsWallPos = currentGridPosition.x + 1;

        //왼쪽이 맵 추가경계선을 넘어가면 오른쪽으로 가서 패스 계산
        if ((leftIsWallPos) < 0)
        {
            leftIsWallPos = 0;
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        //오른쪽이 맵 추가경계선을 넘어가면 왼쪽으로 가서 패스 계산
        else if ((rightIsWallPos) > this.Game.gridWidth - 1)
        {
            rightIsWallPos = this.Game.gridWidth - 1;
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else if (this.Game.grid[leftIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        else if (this.Game.grid[rightIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else
        {
            int avoidPos;
            if (UnityEngine.Random.Range(0, 2) == 0)
                avoidPos = -1;
            else
                avoidPos = 1;
            endGridPosition = new gridPosition(currentGridPosition.x + avoidPos, currentGridPosition.y);
        }

        // The ride flag must be cleared before getNextMovement, or the move it starts would return
        // at once.
        movingTrainState = false;
        getNextMovement();

        yield return 0;
    }


    /// <summary>
    /// Moves the knight and the elevator up or down to the next cell marked IsElevatorEnd. It then
    /// swaps the boarding and end marks, reverses the elevator's direction and steps the knight off
    /// to one side.
    /// </summary>
    public IEnumerator moveElevator(int x, int y, float jumpSpeed)
    {
        this.audio.PlayOneShot(this.Game._trainSnd, 1.0f);

        GameObject currentElevator = GameObject.Find("elevator," + x + "," + y);

        int originGridX = x;
        int originGridY = y;

        int originY = y;
        int gridSteps = 0;
        //엘리베이터가 이동할(상하 움직임) 블럭수 계산하기
        if (currentElevator.GetComponent<Elevator>().direction == 1)
        {
            // With direction 1 the elevator goes up. The count starts at 1 for the first cell and
            // grows until a cell marked IsElevatorEnd is reached. Example: from y = 2, with y = 3
            // unmarked and y = 4 marked, gridSteps is 2 and the ride ends at y = 4.
            gridSteps = 1;
            y += 1;
            while (!this.Game.grid[x, y].IsElevatorEnd)
            {
                gridSteps += 1;
                y += 1;
            }
        }

        else
        {
            gridSteps = -1;
            y -= 1;
            while (!this.Game.grid[x, y].IsElevatorEnd)
            {
                gridSteps -= 1;
                y -= 1;
            }
        }

        endGridPosition = new gridPosition(x, originY + gridSteps);
        startPosition = this.transform.parent.position;
        t = 0;

        endPosition = new Vector2(startPosition.x, startPosition.y + (this.Game.gridSize * gridSteps));
        while (t < 1f)
        {
            // The ride takes gridSize / (moveSpeed * jumpSpeed) seconds, which is 0.4 as called
            // from findUpdatedPath, whatever the distance.
            t += Time.deltaTime * (this.moveSpeed / this.Game.gridSize) * jumpSpeed;
            this.transform.parent.position = new Vector2(startPosition.x, Mathf.SmoothStep(startPosition.y, endPosition.y, t));

            currentElevator.transform.position = new Vector2(startPosition.x, Mathf.SmoothStep(startPosition.y, endPosition.y, t));
            yield return null;
        }

        // The direction is reversed so the next ride goes back the other way.
        currentElevator.GetComponent<Elevator>().direction *= -1;

        // The ends swap: the departure cell becomes the end mark and the arrival cell becomes the
        // boarding cell.
        this.Game.grid[originGridX, originGridY].IsElevatorEnd = true;
        this.Game.grid[originGridX, endGridPosition.y].IsElevator = true;
        // Sign(1) is 1, so this adds the signed step count to y.
        this.currentGridPosition.y += System.Math.Sign(1) * gridSteps;
        this.movingElevatorState = false;

        // Renamed to its new cell so the "elevator,x,y" lookup finds it next time.
        currentElevator.gameObject.name = "elevator," + originGridX + "," + endGridPosition.y;


        //이동후 & SearchUpdatePath전에
        int leftIsWallPos = currentGridPosition.x - 1;
        int rightIsWallPos = currentGridPosition.x + 1;

        //왼쪽이 맵 추가경계선을 넘어가면 오른쪽으로 가서 패스 계산
        if ((leftIsWallPos) < 0)
        {
            leftIsWallPos = 0;
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        //오른쪽이 맵 추가경계선을 넘어가면 왼쪽으로 가서 패스 계산
        else if ((rightIsWallPos) > this.Game.gridWidth - 1)
        {
            rightIsWallPos = this.Game.gridWidth - 1;
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else if (this.Game.grid[leftIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        else if (this.Game.grid[rightIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else
        {
            int avoidPos;
            if (UnityEngine.Random.Range(0, 2) == 0)
                avoidPos = -1;
            else
                avoidPos = 1;
            endGridPosition = new gridPosition(currentGridPosition.x + avoidPos, currentGridPosition.y);
        }

        getNextMovement();
        yield return 0;
    }




    /// <summary>
    /// Plays the spring sprite frames 1, 2, 3, 2, 1 with 0.04 s between changes, about 0.16 s in
    /// all, together with the spring's springFX.
    /// </summary>
    public IEnumerator animateSpring(GameObject springObj)
    {
        springObj.GetComponent<TurnToWall>().springFX.gameObject.SetActive(true);
        springObj.GetComponent<TurnToWall>().springFX.Play();

        float animInterval = 0.04f;

        springObj.GetComponent<SpriteRenderer>().sprite = this.Game.spring_up1;
        yield return new WaitForSeconds(animInterval);

        springObj.GetComponent<SpriteRenderer>().sprite = this.Game.spring_up2;
        yield return new WaitForSeconds(animInterval);

        springObj.GetComponent<SpriteRenderer>().sprite = this.Game.spring_up3;
        yield return new WaitForSeconds(animInterval);

        springObj.GetComponent<SpriteRenderer>().sprite = this.Game.spring_up2;
        yield return new WaitForSeconds(animInterval);

        springObj.GetComponent<SpriteRenderer>().sprite = this.Game.spring_up1;

        yield return 0;
    }

    //점프대 타고 올라가기
    public IEnumerator jumpUpFloor(int x, int y, float jumpSpeed)
    {
        // Launches the knight up past a stack of cells marked IsWall, overshoots by one cell,
        // settles down one cell, and then steps off to one side.
        this.audio.PlayOneShot(this.Game._springSnd, 0.7f);
        // Counting starts at 1 for the cell just above. Example: from y = 2, with y = 3 marked
        // IsWall and y = 4 not, gridSteps is 2. The knight rises 3 cells, drops 1 and ends at y =
        // 4.
        int gridSteps = 1;
        y += 1;
        while (this.Game.grid[x, y].IsWall)
        {
            gridSteps += 1;
            y += 1;
        }


        // This target is provisional. It is replaced after landing by the side-step target below.
        endGridPosition = new gridPosition(x, 1 + gridSteps);
        startPosition = this.transform.parent.position;
        t = 0;

        endPosition = new Vector2(startPosition.x, startPosition.y + (this.Game.gridSize * (gridSteps + 1)));
        while (t < 1f)
        {
            t += Time.deltaTime * (this.moveSpeed / this.Game.gridSize) * jumpSpeed;
            this.transform.parent.position = new Vector2(startPosition.x, Mathf.SmoothStep(startPosition.y, endPosition.y, t));
            yield return null;
        }

        startPosition = this.transform.parent.position;
        t = 0;

        endPosition = new Vector2(startPosition.x, startPosition.y - this.Game.gridSize);
        while (t < 1f)
        {
            // The settle uses a fixed factor of 3.2, so it is quicker than either launch speed.
            t += Time.deltaTime * (this.moveSpeed / this.Game.gridSize) * 3.2f;
            this.transform.parent.position = new Vector2(startPosition.x, Mathf.SmoothStep(startPosition.y, endPosition.y, t));
            yield return null;
        }

        this.currentGridPosition.y += System.Math.Sign(1) * gridSteps;

        //이동후 & SearchUpdatePath전에
        int leftIsWallPos = currentGridPosition.x - 1;
        int rightIsWallPos = currentGridPosition.x + 1;

        //왼쪽이 맵 추가경계선을 넘어가면 오른쪽으로 가서 패스 계산
        if ((leftIsWallPos) < 0)
        {
            leftIsWallPos = 0;
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        //오른쪽이 맵 추가경계선을 넘어가면 왼쪽으로 가서 패스 계산
        else if ((rightIsWallPos) > this.Game.gridWidth - 1)
        {
            rightIsWallPos = this.Game.gridWidth - 1;
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else if (this.Game.grid[leftIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x + 1, currentGridPosition.y);
        }
        else if (this.Game.grid[rightIsWallPos, currentGridPosition.y].IsWall)
        {
            endGridPosition = new gridPosition(currentGridPosition.x - 1, currentGridPosition.y);
        }
        else
        {
            int avoidPos;
            if (UnityEngine.Random.Range(0, 2) == 0)
                avoidPos = -1;
            else
                avoidPos = 1;
            endGridPosition = new gridPosition(currentGridPosition.x + avoidPos, currentGridPosition.y);
        }

        // Flags are cleared before getNextMovement so the next move is not blocked.
        this.verticalJumpingState = false;
        this.anim.SetBool("jump", false);
        this.anim.SetBool("climb", false);
        // Landing effects play on the arrival tile, which is found by its "x,y" name.
        GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.FindChild("CFXM_SmokePuffs").gameObject.SetActive(true);
        GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).GetComponent<TurnToWall>().springEndFX.Play();
        getNextMovement();
        yield return 0;
    }

    /// <summary>
    /// Flashes the sprite red twice over about 0.2 s. reducePower starts it on each hit that is not
    /// blocked.
    /// </summary>
    public IEnumerator ChangeColor()
    {
        this.GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 1);
        yield return new WaitForSeconds(0.06f);

        this.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.04f);

        this.GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 1);
        yield return new WaitForSeconds(0.06f);

        this.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.04f);
    }

    #region Player Reduce Power Revised
    /*****
     * 파라메타 am = 에너미가 기사에게 가하는 데미지
     * **************/
    public void reducePower(float am, GameObject attackingEnemy, float enemysCriticalHitRatio, float enemysCriticalHitDamageRatio)
    {
        // Elevator riders and shielded knights take no damage at all and do not flash.
        if (!this.isDefense && !this.moveElevatorState && !this.movingElevatorState)
        {
            float prevPower = this.power;
            // Any hit that gets through cancels auto-heal. Update can schedule it again later.
            this.healState = false;
            healingFX.Stop();
            CancelInvoke("healingKnight");

            // Traps and attackers already destroyed deal flat damage, with no critical roll and no
            // poison.
            if (attackingEnemy == null || attackingEnemy.tag == "trap")
            {
                power -= am;
                this.DisplayDamage((int)am, false);
                this.DisplayNormalFXKnight();
                powerBar.transform.localScale = new Vector3(power / initPower, 1f, 1f);

                if (this.tag == "player1")
                {
                    this.Game.powerBar1.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                }
                else if (this.tag == "player2")
                {
                    this.Game.powerBar2.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                }
                else
                {
                    this.Game.powerBar3.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                }

                this.StartCoroutine(reducePowerbarGreen(prevPower));
                
                if (power <= 0)
                {
                    dieFunc();
                }
            }
            else
            {
                // When the attacker's criticalHitState is true, power is left unchanged. The hit
                // still flashes and still cancels healing.
                if (!attackingEnemy.GetComponent<EnemyAStar>().criticalHitState)
                {
                    // 기사에서 Critical 데미지를 낮추는 계산이 되어있다.
                    float evaluatedEnemyCriticalRatio = enemysCriticalHitRatio - this.decreaseCriticalHitDamageRatio;

                    // The knight's reduction is subtracted from the enemy's critical probability
                    // and clamped at zero. A reduction larger than the probability therefore rules
                    // out critical hits entirely.
                    if (evaluatedEnemyCriticalRatio < 0f)
                    {
                        evaluatedEnemyCriticalRatio = 0f;
                    }

                    
                    // The roll is a float from 1 to 100. With a probability of 30 and a reduction
                    // of 10, the test is roll < 20, a chance of about 19 in 99.
                    if (UnityEngine.Random.RandomRange(1f, 100f) < evaluatedEnemyCriticalRatio)
                    {
                        // An int range with the maximum excluded, so r is 1, 2 or 3 and always
                        // matches a case.
                        int r = UnityEngine.Random.Range(1, 4);
                        switch (r)
                        {
                            case 1:
                                if (this.gameObject.tag == "player2")
                                {
                                    audio.PlayOneShot(this.Game._femaleVoiceSndHit1, 1.3f);
                                }
                                else
                                {
                                    audio.PlayOneShot(this.Game._criticalHumanSnd1, 1.5f);
                                }
                                break;
                            case 2:
                                if (this.gameObject.tag == "player2")
                                {
                                    audio.PlayOneShot(this.Game._femaleVoiceSndHit2, 1.3f);
                                }
                                else
                                {
                                    audio.PlayOneShot(this.Game._criticalHumanSnd2, 1.5f);
                                }
                                break;
                            case 3:
                                if (this.gameObject.tag == "player2")
                                {
                                    audio.PlayOneShot(this.Game._femaleVoiceSndHit3, 1.3f);
                                }
                                else
                                {
                                    audio.PlayOneShot(this.Game._criticalHumanSnd3, 1.5f);
                                }
                                break;
                            default:
                                break;
                        }

                        // Example: a base hit of 10 with a critical ratio of 2 removes 20. The
                        // shown number is truncated to an int.
                        power -= am * enemysCriticalHitDamageRatio;
                        this.DisplayDamage((int)(am * enemysCriticalHitDamageRatio), true);
                        this.DisplayCriticalFXKnight();

                        //독 데미지 발동
                        if (attackingEnemy.GetComponent<EnemyAStar>().isPosionWeak && !this.isPosionWeakDamage)
                        {
                            // Poison starts only on a critical hit. A weak poison is checked
                            // before a strong one, so an enemy with both applies only the weak one
                            // while it is not already active.
                            this.activatePosionWeak(attackingEnemy);
                        }

                        else if (attackingEnemy.GetComponent<EnemyAStar>().isPosionStrong && !this.isPosionStrongDamage)
                        {
                            this.activatePosionStrong(attackingEnemy);
                        }
                    }
                    else
                    {
                        power -= am;
                        this.DisplayDamage((int)am, false);
                        this.DisplayNormalFXKnight();
                    }

                    powerBar.transform.localScale = new Vector3(power / initPower, 1f, 1f);

                    if (this.tag == "player1")
                    {
                        this.Game.powerBar1.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    }
                    else if (this.tag == "player2")
                    {
                        this.Game.powerBar2.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    }
                    else
                    {
                        this.Game.powerBar3.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
                    }

                    // The green bar shrinks from the old value over time, while the main bar has
                    // already jumped to the new value.
                    this.StartCoroutine(reducePowerbarGreen(prevPower));

                    if (power <= 0)
                    {
                        dieFunc();
                    }
                }
               
            }

            //파워를 줄일 때마다 깜빡거림효과
            StartCoroutine("ChangeColor");
        }
    }
    #endregion

    /// <summary>
    /// Poison ticks start after 1 s and repeat every second. Each tick deals the copied amount
    /// through reducePower. The poison ends after the enemy's posionTime.
    /// </summary>
    private void activatePosionWeak(GameObject enemy)
    {
        isPosionWeakDamage = true;
        posionEnemy = enemy;
        hitFactorPosionAdditional = posionEnemy.GetComponent<EnemyAStar>().hitFactorPosionAdditional;
        poisionFX1.gameObject.SetActive(true);
        poisionFX1.Play();

        InvokeRepeating("reducePowerByPosion", 1f, 1f);
        Invoke("deactivatePosionWeak", posionEnemy.GetComponent<EnemyAStar>().posionTime);
    }

    /// <summary>
    /// The zero critical probability clamps to 0, so a tick can never be critical. If the source
    /// enemy is gone, reducePower takes its flat-damage branch.
    /// </summary>
    private void reducePowerByPosion()
    {
        reducePower(hitFactorPosionAdditional, posionEnemy, 0f, 0f);
    }

    /// <summary>
    /// Weak and strong poison share this tick. Ending either one cancels all poison ticks.
    /// </summary>
    private void deactivatePosionWeak()
    {
        isPosionWeakDamage = false;
        poisionFX1.Stop();
        poisionFX1.gameObject.SetActive(false);
        CancelInvoke("reducePowerByPosion");
    }

    /// <summary>
    /// Slows the knight by dividing moveSpeed. For example, 2 with a ratio of 2 becomes 1. The end
    /// timer restores the base speed, not the speed before poisoning.
    /// </summary>
    private void activatePosionStrong(GameObject enemy)
    {
        isPosionStrongDamage = true;
        posionEnemy = enemy;
        hitFactorPosionAdditional = posionEnemy.GetComponent<EnemyAStar>().hitFactorPosionAdditional;
        poisionFX2.gameObject.SetActive(true);
        poisionFX2.Play();

        InvokeRepeating("reducePowerByPosion", 1f, 1f);
        moveSpeed = moveSpeed / posionEnemy.GetComponent<EnemyAStar>().posionDecreaseMoveSpeedRatio;
        Invoke("deactivatePosionStrong", posionEnemy.GetComponent<EnemyAStar>().posionTime);
    }

    private void deactivatePosionStrong()
    {
        isPosionStrongDamage = false;
        moveSpeed = originMoveSpeed;
        poisionFX2.Stop();
        poisionFX2.gameObject.SetActive(false);

        CancelInvoke("reducePowerByPosion");
    }

    /// <summary>
    /// Adds a fixed amount, clamps at initPower, and snaps the green bars to match at once instead
    /// of animating them.
    /// </summary>
    public void activateHeal1(float heal1Power)
    {
        this.DisplayHeal((int)heal1Power);
        heal1FX.Play();

        power = power + heal1Power;
        if (power >= initPower)
        {
            power = initPower;
        }
        powerBar.transform.localScale = new Vector3(power / initPower, 1f, 1f);
        powerBar_green.transform.localScale = powerBar.transform.localScale;

        if (this.tag == "player1")
        {
            this.Game.powerBar1.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green1.transform.localScale = this.Game.powerBar1.transform.localScale;
        }
        else if (this.tag == "player2")
        {
            this.Game.powerBar2.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green2.transform.localScale = this.Game.powerBar2.transform.localScale;
        }
        else if (this.tag == "player3")
        {
            this.Game.powerBar3.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green3.transform.localScale = this.Game.powerBar3.transform.localScale;
        }
    }

    /// <summary>
    /// Restores full power. The amount shown is the whole maximum, not the amount gained.
    /// </summary>
    public void activateHeal2()
    {
        heal1FX.Play();
        heal2FX.Play();
        power = initPower;
        this.DisplayHeal((int)initPower);
        powerBar.transform.localScale = new Vector3(power / initPower, 1f, 1f);
        powerBar_green.transform.localScale = powerBar.transform.localScale;

        if (this.tag == "player1")
        {
            this.Game.powerBar1.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green1.transform.localScale = this.Game.powerBar1.transform.localScale;
        }
        else if (this.tag == "player2")
        {
            this.Game.powerBar2.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green2.transform.localScale = this.Game.powerBar2.transform.localScale;
        }
        else
        {
            this.Game.powerBar3.transform.localScale = new Vector3((power / initPower) * 120f, 130f, 1f);
            this.Game.powerBar_green3.transform.localScale = this.Game.powerBar3.transform.localScale;
        }
    }

    /// <summary>
    /// Multiplies the base hit factor, critical damage ratio and critical probability by the ratio.
    /// With a base hit of 10 and a ratio of 2, the hit becomes 20. Cancelling the pending end first
    /// means a second activation restarts the timer.
    /// </summary>
    public void activatePowerUp(float powerUpRatio, float durationTime)
    {
        CancelInvoke("deactivatePowerUp");

        powerUpFX.Play();
        hitFactor = originHitFactor * powerUpRatio;
        criticalHitDamageRatio = originCriticalHitDamageRatio * powerUpRatio;
        criticalHitProbability = originCriticalHitProbability * powerUpRatio;

        this.DisplayPowerUp(powerUpRatio);
        Invoke("deactivatePowerUp", durationTime);
    }

    private void deactivatePowerUp()
    {
        powerUpFX.Stop();
        hitFactor = originHitFactor;
        criticalHitDamageRatio = originCriticalHitDamageRatio;
        criticalHitProbability = originCriticalHitProbability;
    }

    /// <summary>
    /// Sets moveSpeed 5 and attackInterval 0.1 for the duration. powerUpRatio is used only for the
    /// shown text. A second activation restarts the timer.
    /// </summary>
    public void activateFever(float powerUpRatio, float durationTime)
    {
        CancelInvoke("deactivateFever");

        feverFX.Play();
        moveSpeed = 5f;
        attackInterval = 0.1f;

        // InvokeRepeating keeps the interval it was given, so the attack repeat is cancelled and
        // started again here to pick up the 0.1 s interval.
        if (this.tag == "player2")
        {
            CancelInvoke("shotArrow");
            findEnemyInRanageAndArrowShoot();
        }

        else
        {
            CancelInvoke("attack");
            Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
            findCollisionObjectsAndSetCurrentEnemy(center, detectEnemyRange);
        }
        this.DisplayFever(powerUpRatio);
        Invoke("deactivateFever", durationTime);
    }

    /// <summary>
    /// Restores base speed and interval, then restarts the attack on the base interval: arrows
    /// for player2, melee for the others, as activateFever does.
    /// </summary>
    private void deactivateFever()
    {
        feverFX.Stop();
        moveSpeed = originMoveSpeed;
        attackInterval = originAttackInterval;

        if (this.tag == "player2")
        {
            CancelInvoke("shotArrow");
            findEnemyInRanageAndArrowShoot();
        }
        else
        {
            CancelInvoke("attack");
            Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
            findCollisionObjectsAndSetCurrentEnemy(center, detectEnemyRange);
        }
    }

    /// <summary>
    /// Blocks all damage in reducePower until the timer ends. Activating again restarts the timer.
    /// </summary>
    public void activateDefense(float durationTime)
    {
        CancelInvoke("deactivateDefense");

        defenseFX.Play();
        isDefense = true;
        DisplayDefense();
        Invoke("deactivateDefense", durationTime);
    }

    private void deactivateDefense()
    {
        defenseFX.Stop();
        isDefense = false;
    }

    /// <summary>
    /// Creates a new Text each time rather than using the pool. The ratio is truncated, so 1.5
    /// shows as "X1".
    /// </summary>
    private void DisplayPowerUp(float powerUpRatio)
    {
        string strPowerUpRatio = ((int)powerUpRatio).ToString();

        Text gt = UnityEngine.Object.Instantiate(this.Game.damageGUIText) as Text;
        gt.transform.parent = GameObject.Find("Canvas").transform;
        gt.text = "X" + strPowerUpRatio;
        gt.color = Color.yellow;

        Vector3 position = this.transform.position;
        position.x += UnityEngine.Random.Range(-0.3f, 0.3f);
        position.y += 1;
        gt.transform.position = position;

        gt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses a pooled Text, resets its material colour to white, and shows the ratio truncated to an
    /// int.
    /// </summary>
    private void DisplayFever(float powerUpRatio)
    {
        string strPowerUpRatio = ((int)powerUpRatio).ToString();

        Text gt = this.Game.GetPooledObjectDamageGUIText();
        gt.transform.parent = GameObject.Find("Canvas").transform;
        gt.transform.GetComponent<UnityEngine.UI.Text>().material.color = new Vector4(1, 1, 1, 1);
        gt.transform.GetComponent<UnityEngine.UI.Text>().color = Color.white;
        gt.text = "FEVER X" + strPowerUpRatio;
        gt.color = Color.red;

        Vector3 position = this.transform.position;
        position.x += UnityEngine.Random.Range(-0.3f, 0.3f);
        position.y += 1;
        gt.transform.position = position;

        gt.gameObject.SetActive(true);
    }

    private void DisplayDefense()
    {
        Text gt = this.Game.GetPooledObjectDamageGUIText();
        gt.transform.parent = GameObject.Find("Canvas").transform;
        gt.transform.GetComponent<UnityEngine.UI.Text>().material.color = new Vector4(1, 1, 1, 1);
        gt.transform.GetComponent<UnityEngine.UI.Text>().color = Color.white;
        gt.text = "SHIELD";
        gt.color = Color.blue;

        Vector3 position = this.transform.position;
        position.x += UnityEngine.Random.Range(-0.3f, 0.3f);
        position.y += 1;
        gt.transform.position = position;

        gt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pooled green "+ value" label placed above the knight with a small random horizontal offset.
    /// </summary>
    private void DisplayHeal(int healValue)
    {
        string strHealValue = healValue.ToString();

        Text gt = this.Game.GetPooledObjectDamageGUIText();
        gt.transform.parent = GameObject.Find("Canvas").transform;
        gt.transform.GetComponent<UnityEngine.UI.Text>().material.color = new Vector4(1, 1, 1, 1);
        gt.transform.GetComponent<UnityEngine.UI.Text>().color = Color.white;
        gt.text = "+ " + strHealValue;
        gt.color = Color.green;

        Vector3 position = this.transform.position;
        position.x += UnityEngine.Random.Range(-0.3f, 0.3f);
        position.y += 1;
        gt.transform.position = position;

        gt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Damage labels go on the Canvas_damageGUI canvas, cyan for normal hits and red for critical
    /// ones.
    /// </summary>
    private void DisplayDamage(int dmgValue, bool isCritical)
    {
        string strDmgValue = dmgValue.ToString();

        Text gt = this.Game.GetPooledObjectDamageGUIText();
        gt.transform.parent = GameObject.Find("Canvas_damageGUI").transform;
        gt.transform.GetComponent<UnityEngine.UI.Text>().material.color = new Vector4(1, 1, 1, 1);
        gt.transform.GetComponent<UnityEngine.UI.Text>().color = Color.cyan;
        gt.text = "- " + strDmgValue;

        if (isCritical)
        {
            gt.gameObject.GetComponent<UnityEngine.UI.Text>().color = Color.red;
        }

        Vector3 position = this.transform.position;
        position.x += UnityEngine.Random.Range(-0.3f, 0.3f);
        position.y += 1;
        gt.transform.position = position;

        gt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pooled hit effects are placed at the parent's position and simply activated.
    /// </summary>
    private void DisplayNormalFXKnight()
    {
        ParticleSystem normalFX = this.Game.GetPooledObjectNormalFXKnight();
        normalFX.transform.position = this.transform.parent.position;
        normalFX.gameObject.SetActive(true);
    }

    private void DisplayCriticalFXKnight()
    {
        ParticleSystem criticalFX = this.Game.GetPooledObjectCriticalFXKnight();
        criticalFX.transform.position = this.transform.parent.position;
        criticalFX.gameObject.SetActive(true);
    }

    private void DisplayDieFX()
    {
        ParticleSystem dieFX = this.Game.GetPooledObjectDie();
        dieFX.transform.position = this.transform.parent.position;
        dieFX.gameObject.SetActive(true);
    }

    /// <summary>
    /// The explosion and explosion-text variants differ only in pooled effect and volume, 1.0
    /// against 0.7. r is always 1 to 3.
    /// </summary>
    private void DisplayExplosionFX(string clickedGridName)
    {
        int r = UnityEngine.Random.Range(1, 4);
        switch (r)
        {
            case 1:
                this.audio.PlayOneShot(this.Game._explosionSnd1, 1.0f);
                break;
            case 2:
                this.audio.PlayOneShot(this.Game._explosionSnd2, 1.0f);
                break;
            case 3:
                this.audio.PlayOneShot(this.Game._explosionSnd3, 1.0f);
                break;
            default:
                break;
        }
        ParticleSystem explosionFX = this.Game.GetPooledObjectExplosion();
        explosionFX.transform.position = GameObject.Find(clickedGridName).transform.position;
        explosionFX.gameObject.SetActive(true);
    }

    private void DisplayExplosionTextFX(string clickedGridName)
    {
        int r = UnityEngine.Random.Range(1, 4);
        switch (r)
        {
            case 1:
                this.audio.PlayOneShot(this.Game._explosionSnd1, 0.7f);
                break;
            case 2:
                this.audio.PlayOneShot(this.Game._explosionSnd2, 0.7f);
                break;
            case 3:
                this.audio.PlayOneShot(this.Game._explosionSnd3, 0.7f);
                break;
            default:
                break;
        }
        ParticleSystem explosionTextFX = this.Game.GetPooledObjectExplosionText();
        explosionTextFX.transform.position = GameObject.Find(clickedGridName).transform.position;
        explosionTextFX.gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays a death sound by tag, hides this knight's HUD pieces and shows its skull, and resets
    /// the skill buttons if this knight was selected. It then notifies GameManager and destroys the
    /// parent object.
    /// </summary>
    public void dieFunc()
    {
        if (this.gameObject.tag == "player2")
        {
            audio.PlayOneShot(this.Game._femaleVoiceSndDie, 2.5f);
        }
        else
        {
            audio.PlayOneShot(this.Game._humanDieSnd, 1.5f);
        }

        DisplayDieFX();
 
        if (this.tag == "player1")
        {
            this.Game.blackBox1_knight1.SetActive(false);
            this.Game.blackBox2_knight1.SetActive(false);
            this.Game.small_skill1_1.SetActive(false);
            this.Game.small_skill1_2.SetActive(false);
            this.Game.powerBar1.SetActive(false);
            this.Game.powerBar_green1.SetActive(false);
            this.Game.uiKnight1.SetActive(false);
            this.Game.skull1.SetActive(true);
            if (this.Game.selectedKnight == this.gameObject)
            {
                this.Game.BtnKnight1.image.sprite = this.Game.buttonbg_character;
                this.Game.magic1.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.magic2.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.BtnMagic1.image.sprite = this.Game.buttonbg_skill;
                this.Game.BtnMagic2.image.sprite = this.Game.buttonbg_skill;
                this.Game.selectedKnight = null;
            }
        }
        else if (this.tag == "player2")
        {
            this.Game.blackBox1_knight2.SetActive(false);
            this.Game.blackBox2_knight2.SetActive(false);
            this.Game.small_skill2_1.SetActive(false);
            this.Game.small_skill2_2.SetActive(false);
            this.Game.powerBar2.SetActive(false);
            this.Game.powerBar_green2.SetActive(false);
            this.Game.uiKnight2.SetActive(false);
            this.Game.skull2.SetActive(true);

            if (this.Game.selectedKnight == this.gameObject)
            {
                this.Game.BtnKnight2.image.sprite = this.Game.buttonbg_character;
                this.Game.magic1.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.magic2.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.BtnMagic1.image.sprite = this.Game.buttonbg_skill;
                this.Game.BtnMagic2.image.sprite = this.Game.buttonbg_skill;
                this.Game.selectedKnight = null;
            }
        }
        else
        {
            this.Game.blackBox1_knight3.SetActive(false);
            this.Game.blackBox2_knight3.SetActive(false);
            this.Game.small_skill3_1.SetActive(false);
            this.Game.small_skill3_2.SetActive(false);
            this.Game.powerBar3.SetActive(false);
            this.Game.powerBar_green3.SetActive(false);
            this.Game.uiKnight3.SetActive(false);
            this.Game.skull3.SetActive(true);
            if (this.Game.selectedKnight == this.gameObject)
            {
                this.Game.BtnKnight3.image.sprite = this.Game.buttonbg_character;
                this.Game.magic1.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.magic2.GetComponent<SpriteRenderer>().sprite = this.Game.sprInitMagic;
                this.Game.BtnMagic1.image.sprite = this.Game.buttonbg_skill;
                this.Game.BtnMagic2.image.sprite = this.Game.buttonbg_skill;
                this.Game.selectedKnight = null;
            }
        }

        // GameManager is notified before the destroy, while this object is still valid.
        this.Game.knightDestroyed(this.gameObject);
        Destroy(this.transform.parent.gameObject);
    }

    /// <summary>
    /// Animates the green bars from the old power to the current one over about 0.83 s (1 / 1.2).
    /// From 200 to 150 of 200, the bar goes from 1 to 0.75 and the HUD bar from 120 to 90.
    /// </summary>
    public IEnumerator reducePowerbarGreen(float prevPower)
    {
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime * 1.2f;
            powerBar_green.transform.localScale = new Vector3(Mathf.SmoothStep(prevPower / initPower, power / initPower, t), 1, 1);

            if (this.tag == "player1")
            {
                this.Game.powerBar_green1.transform.localScale = new Vector3(Mathf.SmoothStep(prevPower / initPower * 120f, power / initPower * 120f, t), 130f, 1f);
            }
            else if (this.tag == "player2")
            {
                this.Game.powerBar_green2.transform.localScale = new Vector3(Mathf.SmoothStep(prevPower / initPower * 120f, power / initPower * 120f, t), 130f, 1f);
            }
            else
            {
                this.Game.powerBar_green3.transform.localScale = new Vector3(Mathf.SmoothStep(prevPower / initPower * 120f, power / initPower * 120f, t), 130f, 1f);
            }

            yield return null;
        }
        yield return 0;
    }

    /// <summary>
    /// One melee tick. If the target is still inside detectEnemyRange and the knight is not frozen,
    /// the target takes this knight's damage and a sword sound plays. Otherwise the target is
    /// dropped and the repeat stops.
    /// </summary>
    private void attack()
    {
        if (currentEnemy == null)
        {
            CancelInvoke("attack");
        }
        Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
        float radius = this.detectEnemyRange;

        if (!this.isFreezing && findCollisionWithCurrentEnemy(center, radius))
        {
            currentEnemy.GetComponent<EnemyAStar>().reducePower(hitFactor, this.gameObject, this.criticalHitProbability, this.criticalHitDamageRatio);

            // An int range with the maximum excluded, so r is 1 to 5, one value per sword sound.
            int r = UnityEngine.Random.Range(1, 6);
            switch (r)
            {
                case 1:
                    this.audio.PlayOneShot(this.Game._swordSnd1, 1.0f);
                    break;
                case 2:
                    this.audio.PlayOneShot(this.Game._swordSnd2, 1.0f);
                    break;
                case 3:
                    this.audio.PlayOneShot(this.Game._swordSnd3, 1.0f);
                    break;
                case 4:
                    this.audio.PlayOneShot(this.Game._swordSnd4, 1.0f);
                    break;
                case 5:
                    this.audio.PlayOneShot(this.Game._swordSnd5, 1.0f);
                    break;
                default:
                    break;
            }
        }
        else
        {
            currentEnemy = null;
            anim.SetBool("attack", false);
            CancelInvoke("attack");
        }
    }

    /// <summary>
    /// Returns true, and turns toward the target, when currentEnemy is among the Enemy-layer
    /// colliders in the circle. When it returns false after a mismatch, the attack flag, the target
    /// and the melee repeat have already been cleared.
    /// </summary>
    private bool findCollisionWithCurrentEnemy(Vector2 center, float radius)
    {
        bool returnValue = false;

        Collider2D[] collider = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Enemy"));

        for (int i = 0; i < collider.Length; i++)
        {
            if (collider[i].gameObject == currentEnemy)
            {
                returnValue = true;
                this.FaceDirection();
                break;
            }
            else
            {
                anim.SetBool("attack", false);
                returnValue = false;
                currentEnemy = null;
                CancelInvoke("attack");
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Freezes the knight for freezingTime seconds. Each second it takes the source's full hit
    /// through reducePower, critical rolls included, until deactivateFreezing cancels the tick.
    /// </summary>
    public void activateFreezing(GameObject enemyObj, float freezingTime)
    {
        madKingObj = enemyObj;
        isFreezing = true;
        DisplayIceHitFX(freezingTime);

        Invoke("deactivateFreezing", freezingTime);
        InvokeRepeating("reducePowerByFreezing", 1f, 1f);
    }

    /// <summary>
    /// Shows the ice effects on the knight's tile and passes the grid cell and duration to the
    /// stone effect's FxPooling.
    /// </summary>
    private void DisplayIceHitFX(float freezingTime)
    {
        int gridX = this.currentGridPosition.x;
        int gridY = this.currentGridPosition.y;

        string clickedGridName = String.Format("{0:G},{1:G}", gridX, gridY);

        ParticleSystem fxIceHit = this.Game.GetPooledObjectIceHit();
        fxIceHit.GetComponent<FxPooling>().destroyTime = freezingTime;
        fxIceHit.transform.position = GameObject.Find(clickedGridName).transform.position;
        fxIceHit.gameObject.SetActive(true);

        GameObject fxIceStone = this.Game.GetPooledObjectIceStone();
        fxIceStone.GetComponent<SpriteRenderer>().color = Color.red;
        fxIceStone.GetComponent<FxPooling>().gridX = gridX;
        fxIceStone.GetComponent<FxPooling>().gridY = gridY;
        fxIceStone.GetComponent<FxPooling>().destroyTime = freezingTime;
        fxIceStone.transform.position = GameObject.Find(clickedGridName).transform.position;
        fxIceStone.gameObject.SetActive(true);

        int x = gridX;
        int y = gridY;

        // The cell is marked stone unless it already holds a trap, bomb, TNT or stone. This makes
        // stone checks in isNextGrid and isNextGridStone treat the cell as blocked.
        if (!this.Game.grid[x, y].IsTrap &&
            !this.Game.grid[x, y].IsBomb &&
            !this.Game.grid[x, y].IsTnt &&
            !this.Game.grid[x, y].IsStone)
        {
            this.Game.grid[x, y].IsStone = true;
        }
    }

    /// <summary>
    /// Keeps the animator idle on each tick. If the freezing source is gone, the freeze ends at
    /// once.
    /// </summary>
    private void reducePowerByFreezing()
    {
        anim.SetBool("walk", false);
        anim.SetBool("climb", false);
        anim.SetBool("attack", false);
        if (madKingObj != null)
        {
            reducePower(madKingObj.GetComponent<EnemyAStar>().hitFactor, madKingObj, madKingObj.GetComponent<EnemyAStar>().criticalHitProbability, madKingObj.GetComponent<EnemyAStar>().criticalHitDamageRatio);
        }
        else
        {
            this.deactivateFreezing();
        }
    }

    /// <summary>
    /// This only cancels the damage tick and allows movement again. The stone mark set on the grid
    /// is left in place here.
    /// </summary>
    private void deactivateFreezing()
    {
        isFreezing = false;
        CancelInvoke("reducePowerByFreezing");
    }
    #endregion

    /// <summary>
    /// Chooses whether move steps on x only (Horizontal) or on both axes (Vertical).
    /// </summary>
    enum Orientation
    {
        Horizontal,
        Vertical
    };
}
