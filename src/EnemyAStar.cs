/*
 * Controls one enemy monster on the level grid. It loads and scales its stats, chases the nearest
 * knight with an A* search, attacks it, and takes damage with knockback, stun, freeze and frost
 * effects. It drops loot when it dies, and a boss also runs timed skill cycles. Start loads and
 * snapshots the stats, places the monster and starts the repeating researchPath, attack and
 * shooting loops; researchPath then picks endGridPosition every 0.2 s. Each finished step of move
 * calls getNextMovement, which searches a fresh path, takes its next cell and starts the following
 * step, and FixedUpdate restarts the chain whenever it stops. The flags isFreezing,
 * criticalHitState, overlappedState and stoneItemActive are shared by all of these paths and
 * decide whether the monster moves, attacks, retargets or accepts damage, while each boss skill
 * schedules its own end and each end schedules the next skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using SettlersEngine;


/// <summary>
/// The component sits on a child object. Steps, projectiles, loot and destruction all use the
/// parent transform, while Flip mirrors only this object's own scale and the power bars.
/// </summary>
public class EnemyAStar : MonoBehaviour {

    //Sound Components
    private AudioSource audio;

    //Enemy Types
    public bool isNoKnockBack;
    /// <summary>
    /// A boss drops coinGemsCount items over time instead of a single one and gets a fixed-length
    /// death knockback. A boss that is also a shooter does not get the plain shooting loop from
    /// Start.
    /// </summary>
    public bool isBoss;
    /// <summary>
    /// This array is rebuilt with boltEnemyArraySize slots on every bolt volley. Slots that no
    /// knight fills stay null, and the bolt coroutines skip them when they fire.
    /// </summary>
    public GameObject[] boltEnemys;
    public int boltEnemyArraySize = 10;
    /// <summary>
    /// Only createOrgeGoldFist writes this field, once for every gold fist. createOrgeFist declares
    /// a local of the same name, so the normal fists never change it.
    /// </summary>
    public int fistType;
    public bool isBossOgre;
    public bool isBossDuck;
    public bool isBossOrc;
    public bool isBossMadKing;

    public float OrcSkill1HitFactor = 50;
    //Boss Mad King Bolt
    public float MadKingBoltHitFactor = 50;
    //Boss Orc
    public float OrcSkillFeverRatio = 2;
    /// <summary>
    /// Counts the gold fists that have been spawned. Its parity picks the fist type, so the start
    /// value of 1 makes the first gold fist type 1 and the next one type 2.
    /// </summary>
    public int goldFistLeftRightSteps = 1;
    //Boss Duck
    public ParticleSystem duckBreathFX;
    public GameObject breathSndObj;
    /// <summary>
    /// Each of these intervals serves both as the length of a skill phase and as the pause before
    /// the next phase. Example: with 10, the first ogre skill starts 10 s after Start, lasts 10 s,
    /// and the gold fists begin 10 s after that.
    /// </summary>
    public float bossOgreSkillInterval = 10;
    public float bossDuckSkillInterval = 10;
    public float bossOrcSkillInterval = 10;
    public float bossMadKingSkillInterval = 10;
    //Duck BOSS
    public float rangeOfDuckBreathFire = 6f; //Range of the duck breath
    public float duckBreathHitFactor = 10;
    /// <summary>
    /// Index 1 to 16 of the next duck fireball direction. It wraps to 1 after 16 and keeps its
    /// value between fireball phases, so a new phase goes on from where the last one stopped.
    /// </summary>
    private int duckFireBallDirCounter = 1;
    public GameObject smallFires;
    /// <summary>
    /// Number of drops a dying boss makes. initStats loads it from the monster's stat row, and at
    /// zero or less the boss drops nothing.
    /// </summary>
    public int coinGemsCount;
    public ParticleSystem dieExplosions;
    public int startGateNumber;
    public ParticleSystem bossFeverFx;
    public ParticleSystem frostTimeFx;

    //GOLD
    public int gold = 10;

    //Freezing State
    public float originMoveSpeed;
    public float originHitFactor;
    public float originAttackInterval;
    public float freezingTime = 5f;
    /// <summary>
    /// Damage taken on each one-second tick while frozen. This class only reads the value; it never
    /// sets it.
    /// </summary>
    public float frozenHitFactor;
    /// <summary>
    /// Set both by real freezes and by stuns. While it is true the monster does not step, attack,
    /// shoot or get knocked back, and all of those checks read this single flag.
    /// </summary>
    public bool isFreezing;

    //Stun State
    public bool isStun;
    /// <summary>
    /// Length of the stun that researchPath starts once the monster reaches the cell that a
    /// critical knockback sent it to.
    /// </summary>
    private float stunDurationTime = 2.0f;
    public bool isInfighter;

    //Infighter Left Right
    public int LEOR;
    public int REOR;

    /// <summary>
    /// When set, initStats replaces gold, power and hitFactor with a stat row chosen by the active
    /// continental, and sets the extra poison damage from the result.
    /// </summary>
    public bool isPosionWeak;
    public bool isPosionStrong;

    //Shooter Monster
    public bool isShooter;
    /// <summary>
    /// Number of cells ahead, along the current horizontal direction, that the shooting line
    /// reaches. FixedUpdate turns it into the far end of the linecast.
    /// </summary>
    public int rangeOfShooter = 10;
    /// <summary>
    /// Makes the shooting loop fire a pooled monster fireball with its own sound instead of a
    /// pooled bullet.
    /// </summary>
    public bool isFireBallMagician;
    public GameObject bulletObj;
    /// <summary>
    /// Recomputed on every FixedUpdate for shooters. It is not clamped to the grid, because
    /// getGridPosition only needs a point in world space.
    /// </summary>
    private gridPosition targetGridPosition = new gridPosition();
    /// <summary>
    /// Written by the shooting loop and read by move. While it is true, a shooter stands still
    /// unless it is knocked back or side-stepping.
    /// </summary>
    private bool isThereShooterEnemy;
    /// <summary>
    /// World ends of the shooting line, taken from getGridPosition on every FixedUpdate, so the
    /// line follows the monster cell by cell.
    /// </summary>
    private Vector2 OriginPos;
    private Vector2 DirectionPos;

    public ParticleSystem fireFX;

    public ParticleSystem normalElectricFx;
    public ParticleSystem criticalElectricFx;
    /// <summary>
    /// Holds the pooled stun effect only while a stun lasts. deactivateStun hides the effect and
    /// clears this reference, so a later check for null shows that no stun is shown.
    /// </summary>
    private ParticleSystem stunFX;

    /// <summary>
    /// Current hit points. initStats loads them, reducePower lowers them and clamps them at zero,
    /// and both power bars show them as a share of initPower.
    /// </summary>
    public float power = 10f;
    /// <summary>
    /// Multiplies originMoveSpeed during a knockback and during a boss's death knockback, so the
    /// monster flies back faster than it walks.
    /// </summary>
    public float moveSpeedRatio = 5;
    public float hitFactor = 100;
    /// <summary>
    /// Extra poison damage, set to half of the final hitFactor by the two poison resets. This class
    /// only writes it.
    /// </summary>
    public float hitFactorPosionAdditional = 10;
    public float posionTime = 5f;
    public float posionDecreaseMoveSpeedRatio = 2;

    public float criticalHitDamageRatio = 2; //ratio of attack power
    /// <summary>
    /// Upward force of the small hop a hit gives. It is added only when the body is nearly at rest.
    /// </summary>
    private float criticalHitAddForce = 80;
    /// <summary>
    /// Speed below which the hop force is added. A monster that is still moving from an earlier hop
    /// gets no further force, so hits in quick succession do not stack.
    /// </summary>
    private float velocityMagVal = 0.01f;

    /// <summary>
    /// Period of the attack loop and of the shooting loop. The attack animation is also scaled to
    /// it, and a blow lands a third of it after the attack starts.
    /// </summary>
    public float attackInterval = 0.2f;

    /// <summary>
    /// Bounds of the float Range that picks a push distance, truncated to whole cells. A boss's
    /// death sets both to twice the maximum, which fixes the distance.
    /// </summary>
    private float minKnockBackRange = 1;
    private float maxKnockBackRange = 5;

    /// <summary>
    /// Chance in percent that is handed to a knight with every hit this monster deals, together
    /// with criticalHitDamageRatio.
    /// </summary>
    public float criticalHitProbability = 10f;

    /// <summary>
    /// Targets for knockback and side-step moves. When one is chosen, endGridPosition is set to
    /// that same object, so later writes through endGridPosition also change it until
    /// endGridPosition is replaced.
    /// </summary>
    public gridPosition knockBackGridPosition = new gridPosition();
    public gridPosition overlappedGridPosition = new gridPosition();
    /// <summary>
    /// The cell the monster is moving into. move updates it at the start of each step, before the
    /// sprite arrives, so every grid lookup during a step uses the destination cell.
    /// </summary>
    public gridPosition currentGridPosition = new gridPosition();
    /// <summary>
    /// Used to place the monster at spawn, and written by findShortestKnight. Later path searches
    /// start from currentGridPosition instead.
    /// </summary>
    public gridPosition startGridPosition = new gridPosition();
    /// <summary>
    /// Goal of every A* search. researchPath, findShortestKnight, the knockback and side-step
    /// helpers and the stone check all rewrite it, and some of them make it point at another
    /// gridPosition object.
    /// </summary>
    public gridPosition endGridPosition = new gridPosition();

    private Animator anim;

    /// <summary>
    /// Moving right leaves this false, and moving left leaves it true. The gold fists, duck breath,
    /// fireballs and bolts read it that way and aim to the left when it is true.
    /// </summary>
    public bool faceright;

    /// <summary>
    /// The knight being chased. It is null when no knight is set or after a stone is met, and
    /// FixedUpdate then runs findShortestKnight again once no stone holds the monster.
    /// </summary>
    public GameObject currentEnemy;

    /// <summary>
    /// Found by name in Start. It supplies the grid, grid size, gate cells, object pools, sounds
    /// and mode flags that almost every method here uses.
    /// </summary>
    public GameManager Game;
    public enemytype enemyType;
    /// <summary>
    /// Parsed from the parent name in Start. It chooses which gate cell the first nearest-knight
    /// search starts from, and with it the spawn cell.
    /// </summary>
    public int intStartGateNumber;
    /// <summary>
    /// Full power after initStats, used as the denominator of both power bars. Example: with
    /// initPower 120 and power 30 left, a bar has 0.25 of its width.
    /// </summary>
    private float initPower;
    /// <summary>
    /// World units per second. A step of one gridSize therefore takes gridSize divided by moveSpeed
    /// seconds, and frost, knockback and the orc fever each change this value.
    /// </summary>
    public float moveSpeed;
    public int points;

    //Power Bars
    public GameObject powerBar;
    /// <summary>
    /// The delayed bar that reducePowerbarGreen eases down behind powerBar, so the part just lost
    /// stays visible for a moment.
    /// </summary>
    public GameObject powerBar_green;
    public GameObject powerBar_black;

    /// <summary>
    /// Second node of the latest A* path. getNextMovement compares it with currentGridPosition to
    /// produce one step of input.
    /// </summary>
    public MyPathNode nextNode;
    private bool gray;
    public MyPathNode[,] grid;

    /// <summary>
    /// Subtracted from the attacker's critical chance in reducePower, with a floor of zero. It does
    /// not change the damage of a critical.
    /// </summary>
    public float decreaseCriticalHitDamageRatio;
    /// <summary>
    /// Set while a knockback runs. It blocks new damage, attacks, the hop and the normal target
    /// choice, and it is cleared either 1 s later or when researchPath sees the knockback cell
    /// reached.
    /// </summary>
    public bool criticalHitState;
    public bool criticalHitResetPos;
    /// <summary>
    /// Set while the monster side-steps off or next to the knight's cell. It overrides the normal
    /// target choice and is cleared after 1 s or when overlappedGridPosition is reached.
    /// </summary>
    public bool overlappedState;

    //Stone Item
    public bool stoneItemActive;
    /// <summary>
    /// Cell of the stone that stopped the monster. FixedUpdate clears stoneItemActive as soon as
    /// that cell is no longer a stone.
    /// </summary>
    public int stoneX;
    public int stoneY;

    /// <summary>
    /// Cached cell of the knight. It is refreshed from currentEnemy right before each use in
    /// researchPath and in the side-step helpers.
    /// </summary>
    private int currentEnemyXPos;
    private int currentEnemyYPos;

    //Movement
    private Orientation gridOrientation = Orientation.Vertical;
    private bool allowDiagonals;
    private bool correctDiagonalSpeed = true;
    /// <summary>
    /// Direction of the next step, with each component -1, 0 or 1. getNextMovement sets it, move
    /// applies it, and FixedUpdate uses its x for the shooting line.
    /// </summary>
    private Vector2 input;
    /// <summary>
    /// FixedUpdate starts a move coroutine whenever this is false. move sets it to true only when
    /// it actually steps, so a monster that is not allowed to move is checked again on every fixed
    /// step.
    /// </summary>
    public bool isMoving = true;
    private Vector3 startPosition;
    private Vector3 endPosition;
    /// <summary>
    /// Progress of the current step from 0 to 1. move resets it at the start of each step.
    /// </summary>
    public float t;
    private float factor;
    private Color myColor;

    public int powerRatio = 1;

    //INIT
    public GameObject rightFaceMouthPoint;
    public GameObject leftFaceMouthPoint;


    /// <summary>
    /// Mutable cell coordinates that are handed around by reference. Assigning one gridPosition
    /// field to another makes both names follow every later change to x or y.
    /// </summary>
    public class gridPosition {
        public int x;
        public int y;
        public gridPosition() {}
        public gridPosition(int x, int y) {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Only Vertical is used here, so a single step can change both x and y.
    /// </summary>
    private enum Orientation {
        Horizontal,
        Vertical
    }

    public enum enemytype {
        DOG,
        MAN,
        CAR
    }

    //--------
    private void initStats() {
        // Reads this monster's stat row from StatManager and multiplies power and hitFactor by
        // powerRatio, which Start has already chosen. The special monster kinds below may then
        // replace part of the row.
        StatManagerScript sms = GameObject.Find("StatManager").gameObject.GetComponent<StatManagerScript>();
        // A name that is not a number makes int.Parse throw.
        int id = int.Parse(gameObject.name) - 1;
        // Example: an object named 3 reads row 2, and with powerRatio 4 it gets four times that
        // row's power and hitFactor. Gold, speed and the critical values are not scaled.
        coinGemsCount = (int)sms.CoinGemsCount[id];
        gold = (int)sms.Gold[id];
        power = sms.Power[id] * powerRatio;
        moveSpeed = sms.MoveSpeed[id];
        hitFactor = sms.HitFactor[id] * powerRatio;
        attackInterval = sms.AttackInterval[id];
        criticalHitProbability = sms.CriticalHitProbability[id];
        decreaseCriticalHitDamageRatio = sms.DecreaseCriticalHitDamageRatio[id];

        // Each reset overwrites the values loaded above. When several flags are set, a later reset
        // replaces an earlier one wherever its continental row applies, so strong poison wins over
        // weak poison and weak poison over shooter.
        if(isShooter) {
            resetShooterAbilityByContinental();
        }
        if(isPosionWeak) {
            resetPosionWeakAbilityByContinental();
        }
        if(isPosionStrong) {
            resetPosionStrongAbilityByContinental();
        }
    }

    /// <summary>
    /// Replaces gold, power and hitFactor with a fixed stat row that depends on the active
    /// continental. When none of the flags is set, the per-monster stats stay. The extra poison
    /// damage is half of the final hitFactor.
    /// </summary>
    private void resetPosionWeakAbilityByContinental() {
        StatManagerScript sms = GameObject.Find("StatManager").gameObject.GetComponent<StatManagerScript>();
        // The continental checks are separate ifs. If more than one flag is set, the last matching
        // block decides the row.
        if(Game.isContinental2) {
            int continentalStartIndex = 12;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        if(Game.isContinental3) {
            int continentalStartIndex = 30;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        if(Game.isContinental4 || Game.isContinental5) {
            int continentalStartIndex = 68;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        // Example: hitFactor 40 gives 20 extra poison damage.
        hitFactorPosionAdditional = hitFactor / 2;
    }
    /// <summary>
    /// Works like the weak poison reset but uses other stat rows. It also sets the extra poison
    /// damage to half of the final hitFactor, even when no continental flag applied.
    /// </summary>
    private void resetPosionStrongAbilityByContinental() {
        StatManagerScript sms = GameObject.Find("StatManager").gameObject.GetComponent<StatManagerScript>();
        if(Game.isContinental2) {
            int continentalStartIndex = 21;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        if(Game.isContinental3) {
            int continentalStartIndex = 49;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        if(Game.isContinental4 || Game.isContinental5) {
            int continentalStartIndex = 70;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        hitFactorPosionAdditional = hitFactor / 2;
    }

    /// <summary>
    /// Works like the poison resets, but it has no row for the second continental, so a shooter
    /// there keeps the stats that initStats loaded. It leaves hitFactorPosionAdditional alone.
    /// </summary>
    private void resetShooterAbilityByContinental() {
        StatManagerScript sms = GameObject.Find("StatManager").gameObject.GetComponent<StatManagerScript>();
        if(Game.isContinental3) {
            int continentalStartIndex = 61;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
        if(Game.isContinental4 || Game.isContinental5) {
            int continentalStartIndex = 72;
            gold = (int)sms.Gold[continentalStartIndex];
            power = sms.Power[continentalStartIndex] * powerRatio;
            hitFactor = sms.HitFactor[continentalStartIndex] * powerRatio;
        }
    }
    //---------

    // Use this for initialization
    public void Start () {

        // Has to come first, because the continental resets inside initStats and almost everything
        // after this line read Game.
        Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();

		// Game mode 1, 2 or 3 gives a multiplier of 1, 4 or 8. Any other saved value keeps the
		// inspector powerRatio. This must run before initStats, which applies the multiplier.
		if (ES2.Load<int>("_gamePlayMode") == 1) { // easy
			powerRatio = 1;
		} else if (ES2.Load<int>("_gamePlayMode") == 2) { //normal, Power = 4 Times
			powerRatio = 4; 
		} else if (ES2.Load<int>("_gamePlayMode") == 3) { // hard, Power = 8 Times
			powerRatio = 8; 
		}
        initStats();

		// Each boss kind turns off the normal music object, starts the boss track and schedules
		// its first skill one interval later. After that, each skill schedules the next one
		// itself.
		if( isBossOgre) {
            GameObject.Find("BGM").SetActive(false);
            GameObject.Find("BGMboss").GetComponent<AudioSource>().Play();
            Invoke("activateOrgeFist", bossOgreSkillInterval);
		}            
		
        if ( isBossDuck) {
            GameObject.Find("BGM").SetActive(false);
            GameObject.Find("BGMboss").GetComponent<AudioSource>().Play();
			Invoke ("activateDuckBreath", bossDuckSkillInterval);
		}

		if (isBossOrc) {
            GameObject.Find("BGM").SetActive(false);
            GameObject.Find("BGMboss").GetComponent<AudioSource>().Play();
            Invoke("activateOrcEyeBolt", bossOrcSkillInterval);
		}

		if (isBossMadKing) {
            GameObject.Find("BGM").SetActive(false);
            GameObject.Find("BGMboss").GetComponent<AudioSource>().Play();
			// The integer Range(1,7) gives 1 to 6, so the default case never runs.
			int randomNum = UnityEngine.Random.Range(1,7);
		
			switch(randomNum) {
			case 1:
				Invoke("activateMadKingFireBall", bossMadKingSkillInterval);
				break;
			case 2:
				Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
				break;
			case 3:
				Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
				break;
			case 4:
				Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
				break;
			case 5:
				Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
				break;
			case 6:
				Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
				break;
			default:
				Debug.Log("No MadKing Skill");
				break;
			}			
		}
		
		audio = Game.GetComponent<AudioSource>();
        
		// All three animation flags start off. getNextMovement sets walk or climb when the first
		// step is chosen.
		anim = gameObject.GetComponent<Animator>();
		anim.SetBool("walk",false);
		anim.SetBool("climb",false);
		anim.SetBool("attack",false);

        // These snapshots are what freeze, knockback and fever restore later. They must be taken
        // after initStats.
        initPower = power;
        originMoveSpeed = moveSpeed;
        originHitFactor = hitFactor;
        originAttackInterval = attackInterval;

        myColor = getRandomColor();
        
        // The parent name must look like "<id>_<gate>". A missing part makes str[1] throw.
        String[] str = transform.parent.name.Split('_');
        intStartGateNumber = System.Int32.Parse(str[1]);

        // In GAME mode the first target is the knight nearest to the gate cell. findShortestKnight
        // also sets startGridPosition to that gate, and initializePosition then puts the monster
        // there.
        if(Game.gameMode == GameManager.mode.GAME) {
			switch (intStartGateNumber) {
			case 1:
				int gateX = (int)Game.gate1StartPosition.x;
				int gateY = (int)Game.gate1StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			case 2:
			 	gateX = (int)Game.gate2StartPosition.x;
				gateY = (int)Game.gate2StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
		    case 3:
				gateX = (int)Game.gate3StartPosition.x;
				gateY = (int)Game.gate3StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;			
			case 4:
				gateX = (int)Game.gate4StartPosition.x;
				gateY = (int)Game.gate4StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			case 5:
				gateX = (int)Game.gate5StartPosition.x;
				gateY = (int)Game.gate5StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;			
			case 6:
				gateX = (int)Game.gate6StartPosition.x;
				gateY = (int)Game.gate6StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
		    case 7:
				gateX = (int)Game.gate7StartPosition.x;
				gateY = (int)Game.gate7StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			case 8:
				gateX = (int)Game.gate8StartPosition.x;
				gateY = (int)Game.gate8StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			case 9:
				gateX = (int)Game.gate9StartPosition.x;
				gateY = (int)Game.gate9StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			case 10:
				gateX = (int)Game.gate10StartPosition.x;
				gateY = (int)Game.gate10StartPosition.y;
				findShortestKnight( gateX,  gateY);
			break;
			default:
				Debug.Log("몬스터 시작 게이트 번호 없음");
			break;		    
		    }

		    // This also starts researchPath repeating every 0.2 s.
		    initializePosition();
		
		    Enemy e = null;
		    
		    e = new Mobs();
        } else {
            // Outside GAME mode, the monster runs from a random row at column 0 to a random row at
            // the last column. Range(0, h-1) never picks the top row.
            startGridPosition = new gridPosition(0, UnityEngine.Random.Range(0,Game.gridHeight-1));
            endGridPosition = new gridPosition(Game.gridWidth-1, UnityEngine.Random.Range(0,Game.gridHeight-1));
            initializePosition();
        }

        MySolver<MyPathNode, System.Object> aStar = new MySolver<MyPathNode, System.Object>(Game.grid);

        IEnumerable<MyPathNode> path = aStar.Search(
        	new Vector2(startGridPosition.x, startGridPosition.y), 
        	new Vector2(endGridPosition.x, endGridPosition.y),
            null);

		// Runs for every monster that is spawned, so each spawn paints all GridBox tiles white
		// again.
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("GridBox")) {
   			item.GetComponent<Renderer>().material.color = Color.white;   			
		}
      
        // Fills nextNode once. The first real step starts from FixedUpdate, because
        // initializePosition has left isMoving false.
        updatePath ();

		// The attack interval is fixed here. Orc fever restarts it when attackInterval changes.
		InvokeRepeating ("attack", 0, attackInterval);	

 		// A shooter that is also a boss does not get this loop, and its skills shoot instead. The
 		// shooting loop uses the same period as the attack loop and starts at once.
 		if (isShooter && !isBoss) {
 			InvokeRepeating ("findEnemyInRanageAndShoot", 0, attackInterval);
 		}
	}

    //SKILLS


    //StatusEffect
    private void deactivateCriticalState() {
        // Invoked 1 s after a knockback starts, so the flag clears even if the knockback cell is
        // never reached. moveSpeed is not restored here.
        criticalHitState = false;
    }

    private void deactivateOverlappedState() {
        // Invoked 1 s after a side-step starts, which limits how long a side-step can override the
        // normal target choice.
        overlappedState = false;
    }

    // FreezingState
    public void activateFreezing(float freezingTime) {
        // The freeze duration comes from the caller. The freezingTime field is used when freezing
        // knights in an ice storm.
        isFreezing = true;

		// Stops any knockback or side-step. When the freeze ends, deactivateFreezing picks a
		// target again from the cell the monster stands on.
		criticalHitState = false;
		overlappedState = false;

        DisplayIceHitFX(freezingTime);

        Invoke("deactivateFreezing", freezingTime);
        // The frozen monster takes frozenHitFactor damage each second while player3 exists.
        InvokeRepeating("reducePowerByFreezing", 1f, 1f);
    }
    private void DisplayIceHitFX(float freezingTime) {

		// show ice hit fx
        int currentGridX = currentGridPosition.x;
        int currentGridY = currentGridPosition.y;
        // Grid cell objects are named "x,y", so this finds the cell object under the monster.
        // Example: cell (3,7) gives "3,7".
        string str = String.Format("{0:G},{1:G}", currentGridX, currentGridY);

		// The pooled effects get freezingTime as their lifetime, so they are configured to last
		// exactly as long as the freeze.
		ParticleSystem iceHitParticle = Game.GetPooledObjectIceHit();
		iceHitParticle.GetComponent<FxPooling>().destroyTime = freezingTime;
		iceHitParticle.transform.position = GameObject.Find (str).transform.position;
		iceHitParticle.gameObject.SetActive(true);
		
		// display ice stone block
		GameObject iceStone = Game.GetPooledObjectIceStone();
		iceStone.GetComponent<SpriteRenderer> ().color = Color.white;

		iceStone.GetComponent<FxPooling>().gridX = currentGridX;
		iceStone.GetComponent<FxPooling>().gridY = currentGridY;
		iceStone.GetComponent<FxPooling>().destroyTime = freezingTime;
		iceStone.transform.position = GameObject.Find (str).transform.position;
		iceStone.gameObject.SetActive(true);

        int x = currentGridX;
        int y = currentGridY;
        // Marks the cell as stone only if it holds no trap, bomb, TNT or stone, so an existing
        // item is never overwritten.
        if (!Game.grid[x, y].IsTrap && !Game.grid[x, y].IsBomb && !Game.grid[x, y].IsTnt && !Game.grid[x, y].IsStone) {

			// Once the cell is marked as stone, any other monster whose next step is this cell
			// stops short of it through isNextGrid and drops its knight.
			Game.grid[x, y].IsStone = true;
        }
    }

    //Frost Time State
    public void activateFrostTime(float frostTime, float decreaseMoveSpeedRatio) {
        // Cancelling first means a new frost replaces the old timer instead of ending early.
        CancelInvoke("deactivateFrostTime");

        criticalHitState = false;
        overlappedState = false;

        // Example: speed 4 with ratio 2 gives 2 until the timer ends.
        moveSpeed = originMoveSpeed / decreaseMoveSpeedRatio;
        Invoke("deactivateFrostTime", frostTime);
    }
    /// <summary>
    /// Puts moveSpeed straight back to originMoveSpeed, whatever else changed the speed while the
    /// frost lasted.
    /// </summary>
    private void deactivateFrostTime() {
        moveSpeed = originMoveSpeed;
    }

    private void reducePowerByFreezing() {
		// The flags are cleared on every tick, so no walk, climb or attack animation plays while
		// the monster is frozen.
		anim.SetBool("walk",false);
		anim.SetBool("climb",false);
		anim.SetBool("attack",false);
        
        // The player3 knight is passed as the attacker, so these ticks take the non-trap path of
        // reducePower. That path plays a hit sound and may roll a critical, but it skips the
        // knockback because isFreezing is set.
        if (GameObject.FindGameObjectWithTag("player3") != null) {
			GameObject freezingEnemy = GameObject.FindGameObjectWithTag("player3");

            reducePower(frozenHitFactor, freezingEnemy,
                freezingEnemy.GetComponent<PlayerAStar>().criticalHitProbability,
                 freezingEnemy.GetComponent<PlayerAStar>().criticalHitDamageRatio);

        } else {
            // Without player3, which supplies the freeze damage stats, the freeze ends early.
            deactivateFreezing();
        }
    }

    private void deactivateFreezing() {
        isFreezing = false;
        // Called by the timer, by a tick that finds no player3, and by dieFunc for a frozen boss.
        // Cancelling removes every pending damage tick of this monster.
        CancelInvoke("reducePowerByFreezing");

		// A new target is picked from the current cell, because the knights may have moved during
		// the freeze.
		findShortestKnight(currentGridPosition.x, currentGridPosition.y);
    }

    /// <summary>
    /// Shoots once per interval at the first knight the line from the cell to the range target
    /// hits. isThereShooterEnemy ends up false when the last collider checked was not a knight.
    /// </summary>
    private void findEnemyInRanageAndShoot() {
        if (isFreezing) {
            return;
        }

        RaycastHit2D[] hits = Physics2D.LinecastAll(OriginPos, DirectionPos);
        for (int i = 0; i < hits.Length; i++) {
            RaycastHit2D hit = hits[i];

            // A collider that is not a knight clears the flag and the loop goes on to the next
            // hit, so a wall or another object in front of a knight does not stop the shot.
            if ((hit.collider).tag == "player1"
                || (hit.collider).tag == "player2"
                || (hit.collider).tag == "player3") {

                if (isFireBallMagician) {
                    ParticleSystem fireballParticle = Game.GetPooledObjectFireBallMonster();
                    fireballParticle.gameObject.GetComponent<Bullet>().playerObj = gameObject;
                    fireballParticle.transform.position = gameObject.transform.parent.position;
                    fireballParticle.gameObject.SetActive(true);
                    audio.PlayOneShot(Game._shootFireBallSnd, .5f);
                }
                else {
                    GameObject bullet = Game.GetPooledObjectBulletGameObject();
                    bullet.gameObject.GetComponent<Bullet>().playerObj = gameObject;
                    bullet.transform.position = gameObject.transform.parent.position;
                    bullet.gameObject.SetActive(true);

                    audio.PlayOneShot(Game._shootSnd, .5f);
                }

                fireFX.Play();

                // The loop stops at the first knight, so at most one projectile is fired per
                // interval.
                isThereShooterEnemy = true;
                break;
            } else {
                isThereShooterEnemy = false;
                continue;
            }
        }
        
    }

    /// <summary>
    /// Sends a monster that stands on the knight's cell to an adjacent cell. It moves one row up or
    /// down when the knight's row is blocked, and one column sideways otherwise. overlappedState
    /// lasts at most 1 s.
    /// </summary>
    private void overlappedResetPosition() {
        // Skipped while a stone holds the monster or it is frozen or stunned. In that case the
        // else branch only clears criticalHitState.
        if (!stoneItemActive && !isFreezing) {
			currentEnemyXPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
			currentEnemyYPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;

            // overlaped - set surround random position
            int leftX = currentEnemyXPos - 1;
            int rightX = currentEnemyXPos + 1;

            // The open row segment is scanned on the monster's own row, while leftX and rightX are
            // the knight's neighbours. Example: walls at columns 2 and 9 with the monster at 5
            // give edges 3 and 8 after the adjustments below.
            int leftEdgeX = currentGridPosition.x;
            while (!Game.grid[leftEdgeX, currentGridPosition.y].IsWall) {
                leftEdgeX--;
                if (leftEdgeX < 0) {
                    leftEdgeX = 0;
                    break;
                }
            }
            int rightEdgeX = currentGridPosition.x;
            while (!Game.grid[rightEdgeX, currentGridPosition.y].IsWall) {
                rightEdgeX++;
                if (rightEdgeX >= Game.gridWidth - 1) {
                    rightEdgeX = Game.gridWidth - 1;
                    break;
                }
            }
            if (leftEdgeX != 0) {
                leftEdgeX++;
            }
            if (rightEdgeX != Game.gridWidth - 1) {
                rightEdgeX--;
            }
            if (leftX < leftEdgeX) {
                leftX = leftEdgeX;
                if (leftX <= 0) {
                    leftX = 0;
                }
            } else if (rightX > rightEdgeX) {
                rightX = rightEdgeX;
            }

            // When the knight has a wall next to it on its row, the side-step goes one row up or
            // down at random instead. The target row is not checked for walls.
            if (rightX == Game.gridWidth
                || Game.grid[leftX, currentEnemyYPos].IsWall
                || Game.grid[rightX, currentEnemyYPos].IsWall) {

                overlappedState = true;
                // The 1 s timer ends the side-step even if its cell is never reached, so normal
                // targeting takes over again.
                Invoke("deactivateOverlappedState", 1f);

                int rand = (UnityEngine.Random.Range(0, 2) == 0) ? -1 : 1;

                overlappedGridPosition.x = currentEnemyXPos;
                overlappedGridPosition.y = currentEnemyYPos + rand;
                // endGridPosition now is overlappedGridPosition itself. researchPath compares the
                // monster's cell with this object to see when the side-step is done.
                endGridPosition = overlappedGridPosition;

            } else {
                overlappedState = true;
                Invoke("deactivateOverlappedState", 1f);

                int rand = (UnityEngine.Random.Range(0, 2) == 0) ? -1 : 1;

                // A pick at or past an edge is pulled one cell back inside the segment. Example:
                // knight at 5, edges 3 and 8, and rand -1 give 4, which is inside, so the target
                // is 4.
                if (currentEnemyXPos + rand >= rightEdgeX) {
                    overlappedGridPosition.x = rightEdgeX - 1;
                } else if (currentEnemyXPos + rand <= leftEdgeX) {
                    overlappedGridPosition.x = leftEdgeX + 1;
                } else {
                    overlappedGridPosition.x = currentEnemyXPos + rand;
                }
                overlappedGridPosition.y = currentEnemyYPos;
                endGridPosition = overlappedGridPosition;
            }
        } else {
			criticalHitState = false;
		}
    }

	/// <summary>
	/// Picks the knockback target away from the knight. There is a 1-in-9 chance of a 1 to 4 cell
	/// push, because the integer Range(1,10) has one hit in nine and the float Range(1,5) is
	/// truncated. Otherwise the target is the current cell. The target is kept inside the open row
	/// segment or column and never placed on the knight's cell.
	/// </summary>
	private void resetKnockBackPosition() {
        int knockBackRoll = UnityEngine.Random.Range(1, 10);
        int knockBackDistance;

        if (knockBackRoll == 1) {
            knockBackDistance = (int)UnityEngine.Random.Range(minKnockBackRange, maxKnockBackRange);
        } else {
            // With distance 0, which happens 8 times in 9, the knockback target is the monster's
            // own cell. researchPath then ends the knockback on its next run, and any queued stun
            // starts at once.
            knockBackDistance = 0;
        }

        // Everything here is measured on the monster's own row and column. The knight's cell only
        // chooses the push direction and is avoided as a target.
        int leftX = currentGridPosition.x - 1;
        int rightX = currentGridPosition.x + 1;

        int leftEdgeX = currentGridPosition.x;
        // Scans left until a wall or column 0 is reached. The wall cell is then excluded by the
        // leftEdgeX++ that follows.
        while (!Game.grid[leftEdgeX, currentGridPosition.y].IsWall) {
            leftEdgeX--;
            if (leftEdgeX < 0) {
                leftEdgeX = 0;
                break;
            }
        }
        int rightEdgeX = currentGridPosition.x;
        while (!Game.grid[rightEdgeX, currentGridPosition.y].IsWall) {
            rightEdgeX++;
            if (rightEdgeX >= Game.gridWidth - 1) {
                rightEdgeX = Game.gridWidth - 1;
                break;
            }
        }
        if (leftEdgeX != 0) {
            leftEdgeX++;
        }
        if (rightEdgeX != Game.gridWidth - 1) {
            rightEdgeX--;
        }
        if (leftX < leftEdgeX) {
            leftX = leftEdgeX;
            if (leftX <= 0) {
                leftX = 0;
            }
        } else if (rightX > rightEdgeX) {
            rightX = rightEdgeX;
        }

        // If the monster has a wall on either side, the push goes along its column instead, away
        // from the knight's row.
        if (rightX == Game.gridWidth
            || Game.grid[leftX, currentGridPosition.y].IsWall
            || Game.grid[rightX, currentGridPosition.y].IsWall) {

            int topEdgeY = currentGridPosition.y;
            while (!Game.grid[currentGridPosition.x, topEdgeY].IsWall) {
                topEdgeY++;
                if (topEdgeY >= Game.gridHeight) {
                    topEdgeY = Game.gridHeight;
                    break;
                }
            }
            int bottomEdgeY = currentGridPosition.y;
            while (!Game.grid[currentGridPosition.x, bottomEdgeY].IsWall) {
                bottomEdgeY--;
                // The downward scan stops at row 1, so row 0 is never chosen as a knockback
                // target.
                if (bottomEdgeY < 1) {
                    bottomEdgeY = 1;
                    break;
                }
            }
            if (bottomEdgeY != 1) {
                bottomEdgeY++;
            }
            // topEdgeY steps back one cell in both cases. When it was clamped to gridHeight, this
            // brings it to the top valid row.
            if (topEdgeY != Game.gridHeight) {
                topEdgeY--;
            } else {
                topEdgeY--;
            }

            // A monster below the knight is pushed down. Otherwise, including the same row, it is
            // pushed up. Example: monster at row 4, knight at row 6, distance 3 and bottomEdgeY 2
            // give 1, which is at or below 2, so the target is row 2.
            if (currentGridPosition.y < currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y) {

                knockBackGridPosition.x = currentGridPosition.x;
                knockBackGridPosition.y = currentGridPosition.y - knockBackDistance;

                if (knockBackGridPosition.y <= bottomEdgeY) {
                    if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y == bottomEdgeY) {
                        knockBackGridPosition.y = bottomEdgeY + 1;
                    } else {
                        knockBackGridPosition.y = bottomEdgeY;
                    }
                }

                endGridPosition = knockBackGridPosition;
            } else {

                knockBackGridPosition.x = currentGridPosition.x;
                knockBackGridPosition.y = currentGridPosition.y + knockBackDistance;

                if (knockBackGridPosition.y >= topEdgeY) {
                    if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y == topEdgeY) {
                        knockBackGridPosition.y = topEdgeY - 1;
                    } else {
                        knockBackGridPosition.y = topEdgeY;
                    }
                }

                endGridPosition = knockBackGridPosition;
            }
        } else if (currentGridPosition.x < currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x) {

            // A monster left of the knight is pushed left, within the open segment. Example:
            // monster at 6, knight at 8, distance 2 and edges 3 and 10 give 4, which is inside, so
            // the target stays 4.
            knockBackGridPosition.x = currentGridPosition.x - knockBackDistance;
            if (knockBackGridPosition.x <= leftEdgeX) {
                if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == leftEdgeX) {
                    knockBackGridPosition.x = leftEdgeX + 1;
                } else {
                    knockBackGridPosition.x = leftEdgeX;
                }
            } else if (knockBackGridPosition.x >= rightEdgeX) {
                if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == rightEdgeX) {
                    knockBackGridPosition.x = rightEdgeX - 1;
                } else {
                    knockBackGridPosition.x = rightEdgeX;
                }
            }
            knockBackGridPosition.y = currentGridPosition.y;

            endGridPosition = knockBackGridPosition;
        } else {

            // A monster right of the knight, or on its column, is pushed right. Example: monster
            // at 9, knight at 7, distance 3 and rightEdgeX 10 give 12, which is past 10, so the
            // target is 10.
            knockBackGridPosition.x = currentGridPosition.x + knockBackDistance;

			if (knockBackGridPosition.x <= leftEdgeX) {
				if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == leftEdgeX) {
                    knockBackGridPosition.x = leftEdgeX + 1;
                } else {
                    knockBackGridPosition.x = leftEdgeX;
                }
            } else if (knockBackGridPosition.x >= rightEdgeX) {
				if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == rightEdgeX) {
                    knockBackGridPosition.x = rightEdgeX - 1;
                } else {
                    knockBackGridPosition.x = rightEdgeX;
                }
            }
            knockBackGridPosition.y = currentGridPosition.y;

            endGridPosition = knockBackGridPosition;
        }
    }

    private Color getRandomColor()
    {
        return new Color(
            UnityEngine.Random.Range(0.0f, 1.0f),
            UnityEngine.Random.Range(0.0f, 1.0f),
            UnityEngine.Random.Range(0.0f, 1.0f));
    }

    private void setAnimSpeed()
    {
        // Matches the attack state by four full-path names or by one short-name hash. In any other
        // state the animator plays at normal speed.
        AnimatorStateInfo aniSate = anim.GetCurrentAnimatorStateInfo(0);
        if (aniSate.fullPathHash == Animator.StringToHash("Base Layer.Attack")
            || aniSate.fullPathHash == Animator.StringToHash("Base Layer.Attacking")
            || aniSate.fullPathHash == Animator.StringToHash("Base Layer.attack")
            || aniSate.fullPathHash == Animator.StringToHash("Base Layer.attacking")
            || aniSate.nameHash == Animator.StringToHash("LVL0 0.0_Attack")) {

            // The attack animation is sped up to finish in one attackInterval. Example: 0.5 s
            // plays at speed 2.
            anim.speed = 1f / attackInterval;
        } else {
            anim.speed = 1f;
        }
    }

    /// <summary>
    /// Runs on every physics step. It refreshes the shooting line, restarts the step chain,
    /// releases a stone hold, picks a target and clears knockback or side-step when they can no
    /// longer apply.
    /// </summary>
    void FixedUpdate() {
        setAnimSpeed();
        
        if (isShooter) {
            // The target is rangeOfShooter cells along the current horizontal input. Example:
            // range 10 moving left from x 12 aims at x 2.
            int x = currentGridPosition.x + rangeOfShooter * (int)input.x;
            int y = currentGridPosition.y;  //input.y일 경우 제외
            // When the monster moves vertically or stands still, input.x is 0 and the line ends in
            // the monster's own cell.
            targetGridPosition = new gridPosition(x, y);

            OriginPos = getGridPosition(currentGridPosition.x, currentGridPosition.y);
            DirectionPos = getGridPosition(targetGridPosition.x, targetGridPosition.y);
        }

        // Starts a step whenever none is running. move leaves isMoving false when it is not
        // allowed to step, so this tries again on every fixed step.
        if (!isMoving) {
            StartCoroutine(move());
        }

		// A stone that has been removed releases the monster. The check below can then pick a
		// knight again in the same step.
		if(stoneItemActive && !Game.grid[stoneX, stoneY].IsStone) {
			stoneItemActive = false;
		}

        // Find Target
        if (currentEnemy == null && !stoneItemActive) {
            findShortestKnight(currentGridPosition.x, currentGridPosition.y);
        }

        if (isFreezing) {
            criticalHitState = false;
			overlappedState = false;
        }

		// A knight that rides a train or an elevator, or that is jumping, cancels this monster's
		// knockback and side-step, and so does the loss of the knight.
		if (currentEnemy == null 
			|| currentEnemy.GetComponent<PlayerAStar>().moveTrainState 
			|| currentEnemy.GetComponent<PlayerAStar>().movingTrainState
			|| currentEnemy.GetComponent<PlayerAStar>().moveElevatorState
			|| currentEnemy.GetComponent<PlayerAStar>().movingElevatorState
			|| currentEnemy.GetComponent<PlayerAStar>().verticalJumpState
			|| currentEnemy.GetComponent<PlayerAStar>().verticalJumpingState) {
		    criticalHitState = false;
			overlappedState = false;
		}

    }

    /// <summary>
    /// Moves one cell toward input, updates currentGridPosition at the start, and then chains to
    /// the next step through getNextMovement. Shooters stand still while a knight is in their line,
    /// unless they are knocked back or overlapped.
    /// </summary>
    public IEnumerator move() {
        // A frozen or stunned monster never steps. With currentEnemy null, as after meeting a
        // stone, a monster steps only during a knockback or a side-step.
        if (!isFreezing) {

            //Move
            if ((!isShooter && currentEnemy != null)
                || (!isShooter && criticalHitState)
                || (!isShooter && overlappedState)
                || ((isShooter && !isThereShooterEnemy && currentEnemy != null)
                        || (isShooter && isThereShooterEnemy && criticalHitState)
                        || (isShooter && isThereShooterEnemy && overlappedState)))
            {
                isMoving = true;
                startPosition = transform.parent.position;
                t = 0;

                if (gridOrientation == Orientation.Horizontal) {
                    endPosition = new Vector2(startPosition.x + System.Math.Sign(input.x) * Game.gridSize, startPosition.y);
                    currentGridPosition.x += System.Math.Sign(input.x);
                } else {
                    // With Vertical orientation, x and y can both change in one step.
                    endPosition = new Vector2(startPosition.x + System.Math.Sign(input.x) * Game.gridSize, startPosition.y + System.Math.Sign(input.y) * Game.gridSize);
                    // The cell changes before the sprite moves, so attacks, effects and path
                    // searches during the step already use the destination cell.
                    currentGridPosition.x += System.Math.Sign(input.x);
                    currentGridPosition.y += System.Math.Sign(input.y);
                }

                if (allowDiagonals && correctDiagonalSpeed && input.x != 0 && input.y != 0) {
                    // 0.9071 slows diagonal steps. It applies only when allowDiagonals is set, and
                    // allowDiagonals is never set here.
                    factor = 0.9071f;
                } else {
                    factor = 1f;
                }
                
                while (t < 1f) {
                    // t goes from 0 to 1 at moveSpeed/gridSize per second. Example: speed 2 on
                    // grid size 1 takes 0.5 s per cell.
                    t += Time.deltaTime * (moveSpeed / Game.gridSize) * factor;
                    // Lerp clamps t to 1, so the last frame lands exactly on the end point even
                    // when t goes past 1.
                    transform.parent.position = Vector2.Lerp(startPosition, endPosition, t);
                    yield return null;
                }

                // Cleared before getNextMovement, so that the step it starts can set it again. If
                // no step starts, FixedUpdate keeps trying.
                isMoving = false;
                getNextMovement();
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Targets the knight with the smallest Euclidean grid distance. A missing knight keeps a
    /// distance of 9999999999. On equal distances a later tag wins because each check overwrites
    /// the previous one. If no knight exists, every check passes and FindWithTag returns null.
    /// </summary>
    private void findShortestKnight(int curX, int curY) {

        //Calculate Distance according to enemy spawn Location
        int x1, y1, x2, y2, x3, y3;
        double distance1 = 9999999999;
        double distance2 = 9999999999;
        double distance3 = 9999999999;

        // After game over nothing is changed, so the old target and goal stay.
        if (Game.isGameOver == false) {
            if (GameObject.FindWithTag("player1") != null) {
                x1 = GameObject.FindWithTag("player1").GetComponent<PlayerAStar>().currentGridPosition.x;
                y1 = GameObject.FindWithTag("player1").GetComponent<PlayerAStar>().currentGridPosition.y;
                // Example: a knight at (5,9) seen from (2,5) is sqrt(9 + 16) = 5 cells away.
                distance1 = Math.Sqrt(Math.Pow(x1 - curX, 2) + Math.Pow(y1 - curY, 2));
            }
            if (GameObject.FindWithTag("player2") != null) {
                x2 = GameObject.FindWithTag("player2").GetComponent<PlayerAStar>().currentGridPosition.x;
                y2 = GameObject.FindWithTag("player2").GetComponent<PlayerAStar>().currentGridPosition.y;
                distance2 = Math.Sqrt(Math.Pow(x2 - curX, 2) + Math.Pow(y2 - curY, 2));
            }

            if (GameObject.FindWithTag("player3") != null) {
                x3 = GameObject.FindWithTag("player3").GetComponent<PlayerAStar>().currentGridPosition.x;
                y3 = GameObject.FindWithTag("player3").GetComponent<PlayerAStar>().currentGridPosition.y;
                distance3 = Math.Sqrt(Math.Pow(x3 - curX, 2) + Math.Pow(y3 - curY, 2));
			}

            if (distance1 <= distance2 && distance1 <= distance3) {
                startGridPosition = new gridPosition(curX, curY);
                endGridPosition = new gridPosition(GameObject.FindWithTag("player1").GetComponent<PlayerAStar>().currentGridPosition.x,
                    GameObject.FindWithTag("player1").GetComponent<PlayerAStar>().currentGridPosition.y);
                currentEnemy = GameObject.FindWithTag("player1");
            }

            if (distance2 <= distance1 && distance2 <= distance3) {
                startGridPosition = new gridPosition(curX, curY);
                endGridPosition = new gridPosition(GameObject.FindWithTag("player2").GetComponent<PlayerAStar>().currentGridPosition.x,
                    GameObject.FindWithTag("player2").GetComponent<PlayerAStar>().currentGridPosition.y);
                currentEnemy = GameObject.FindWithTag("player2");
            }

            if (distance3 <= distance1 && distance3 <= distance2) {
                startGridPosition = new gridPosition(curX, curY);
                endGridPosition = new gridPosition(GameObject.FindWithTag("player3").GetComponent<PlayerAStar>().currentGridPosition.x,
                    GameObject.FindWithTag("player3").GetComponent<PlayerAStar>().currentGridPosition.y);
                currentEnemy = GameObject.FindWithTag("player3");
            }
        }
    }
    
    /// <summary>
    /// Runs every 0.2 s and chooses endGridPosition. Overlap and knockback have priority. Otherwise
    /// the monster aims for a free cell next to the knight on its row, or above or below the knight
    /// when that row is walled in.
    /// </summary>
    public void researchPath() {
        // The side-step is checked before the knockback. reducePower clears overlappedState when
        // it starts a knockback, so only one of the two steers the monster.
        if (overlappedState) {
            
            // Reaching the side cell ends the side-step and turns the monster toward the knight.
            // Until then researchPath leaves the goal alone, apart from refreshing the knight
            // position.
            if (currentGridPosition.x == overlappedGridPosition.x && currentGridPosition.y == overlappedGridPosition.y) {
                overlappedState = false;
                FaceDirection();
            } else if (currentEnemy == null && !stoneItemActive) {
                findShortestKnight(currentGridPosition.x, currentGridPosition.y);
            } else if (!stoneItemActive) {
				currentEnemyXPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
				currentEnemyYPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;
            }
        } else if (criticalHitState) {
            // Reaching the knockback cell restores the walking speed, picks the nearest knight
            // again, and starts the stun that a critical hit queued.
            if (currentGridPosition.x == knockBackGridPosition.x && currentGridPosition.y == knockBackGridPosition.y) {
                criticalHitState = false;
                criticalHitResetPos = false;
                moveSpeed = originMoveSpeed;

                findShortestKnight(currentGridPosition.x, currentGridPosition.y);
                if(currentEnemy != null) {
					currentEnemyXPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
					currentEnemyYPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;
                }

                if( isStun) {
                    isStun = false;
                    activateStun(stunDurationTime);
                }
            }
        } else if ((currentEnemy != null && !criticalHitState) || (currentEnemy != null && !overlappedState)) {

			// This branch is reached whenever a knight is set, because both flags are already
			// false here.
			currentEnemyXPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
			currentEnemyYPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;

            // leftX and rightX start at the cells to the left and right of the knight. leftEdgeX and
            // rightEdgeX become the first and last open cells of the knight's row segment.
            int leftX = currentEnemyXPos - 1;
            int rightX = currentEnemyXPos + 1;

            int leftEdgeX = currentEnemyXPos;
            // Example: a knight at column 6 on a row with walls at columns 2 and 10, on a wider
            // grid, gives leftEdgeX 3 and rightEdgeX 9 after the adjustments below.
            while (!Game.grid[leftEdgeX, currentEnemyYPos].IsWall) {
                leftEdgeX--;
                if (leftEdgeX < 0) {
                    leftEdgeX = 0;
                    break;
                }
            }
            int rightEdgeX = currentEnemyXPos;
            while (!Game.grid[rightEdgeX, currentEnemyYPos].IsWall) {
                rightEdgeX++;
                if (rightEdgeX >= Game.gridWidth - 1) {
                    rightEdgeX = Game.gridWidth - 1;
                    break;
                }
            }

            if (leftEdgeX != 0) {
                leftEdgeX++;
            }
            if (rightEdgeX != Game.gridWidth - 1) {
                rightEdgeX--;
            }

            if (leftX < leftEdgeX) {
                leftX = leftEdgeX;
                if (leftX <= 0) {
                    leftX = 0;
                }
            } else if (rightX > rightEdgeX) {
                rightX = rightEdgeX;
            }

            // The left probe moves one more cell left unless it is already at column 0.
            if (leftX != 0) leftX--;

            // These tests treat the knight as walled in on its row. The goal becomes the cell
            // directly below or above it, on the side the monster comes from, and on the same row
            // the goal is only changed by a side-step.
            if ((Game.grid[leftX, currentEnemyYPos].IsWall && rightX == Game.gridWidth)
                || (leftX == 0 && Game.grid[rightX, currentEnemyYPos].IsWall)
                || (Game.grid[leftX, currentEnemyYPos].IsWall && Game.grid[rightX, currentEnemyYPos].IsWall)) {

                endGridPosition.x = currentEnemyXPos;

                // Example: a monster on row 2 and a knight at (6,5) give the goal (6,4).
                if (currentGridPosition.y < currentEnemyYPos) {
                    endGridPosition.y = currentEnemyYPos - 1;
                } else if (currentGridPosition.y > currentEnemyYPos) {
                    endGridPosition.y = currentEnemyYPos + 1;
                } else {
                    if (currentGridPosition.x == currentEnemyXPos) {
                        overlappedResetPosition();
                    }
                }
            } else if (currentGridPosition.y != currentEnemyYPos) {
                // If the monster is on another row, it picks a side cell near the knight through
                // jumpKnightTrackingPostion.
                jumpKnightTrackingPostion();
            } else if (currentGridPosition.x < currentEnemyXPos) {
                // Coming from the left, the first choice is the cell left of the knight, then the
                // cells above, below and right of it, each checked for a wall. If none of them is
                // open, the previous goal stays.
                if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == rightEdgeX) {
                    endGridPosition.x = rightEdgeX - 1;
                    endGridPosition.y = currentEnemyYPos;
                } else if (!Game.grid[currentEnemyXPos - 1, currentGridPosition.y].IsWall) {
                    endGridPosition.x = currentEnemyXPos - 1;
                    endGridPosition.y = currentEnemyYPos;
                } else if (!Game.grid[currentEnemyXPos, currentEnemyYPos + 1].IsWall) {
                    endGridPosition.x = currentEnemyXPos;
                    endGridPosition.y = currentEnemyYPos + 1;
                } else if (!Game.grid[currentEnemyXPos, currentEnemyYPos - 1].IsWall) {
                    endGridPosition.x = currentEnemyXPos;
                    endGridPosition.y = currentEnemyYPos - 1;
                } else if (!Game.grid[currentEnemyXPos + 1, currentGridPosition.y].IsWall) {
                    endGridPosition.x = currentEnemyXPos + 1;
                    endGridPosition.y = currentEnemyYPos;
                }
            } else if (currentGridPosition.x > currentEnemyXPos) {
                // This is the mirror of the branch above for a monster right of the knight. The
                // first choice is the cell right of the knight, and the cell left of it comes
                // last.
                if (currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x == leftEdgeX) {
                    endGridPosition.x = leftEdgeX + 1;
                    endGridPosition.y = currentEnemyYPos;
                } else if (!Game.grid[currentEnemyXPos + 1, currentGridPosition.y].IsWall) {
                    endGridPosition.x = currentEnemyXPos + 1;
                    endGridPosition.y = currentEnemyYPos;
                } else if (!Game.grid[currentEnemyXPos, currentEnemyYPos + 1].IsWall) {
                    endGridPosition.x = currentEnemyXPos;
                    endGridPosition.y = currentEnemyYPos + 1;
                } else if (!Game.grid[currentEnemyXPos, currentEnemyYPos - 1].IsWall) {
                    endGridPosition.x = currentEnemyXPos;
                    endGridPosition.y = currentEnemyYPos - 1;
                } else if (!Game.grid[currentEnemyXPos - 1, currentGridPosition.y].IsWall) {
                    endGridPosition.x = currentEnemyXPos - 1;
                    endGridPosition.y = currentEnemyYPos;
                }
            } else {
                // Here the monster stands on the knight's own cell, so it side-steps off it.
                if (currentGridPosition.x == currentEnemyXPos && currentGridPosition.y == currentEnemyYPos) {
                    overlappedResetPosition();
                }
            }
        }
    }

    /// <summary>
    /// Chooses a random neighbour cell of the knight. It picks left or right clamped to the row
    /// segment, or above or below when both side cells are walls.
    /// </summary>
    private void jumpKnightTrackingPostion() {

		currentEnemyXPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
		currentEnemyYPos = currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;

        int leftX = currentEnemyXPos - 1;
        int rightX = currentEnemyXPos + 1;

        int leftEdgeX = currentEnemyXPos;
        while (!Game.grid[leftEdgeX, currentEnemyYPos].IsWall) {
            leftEdgeX--;
            if (leftEdgeX < 0) {
                leftEdgeX = 0;
                break;
            }
        }
        int rightEdgeX = currentEnemyXPos;
        while (!Game.grid[rightEdgeX, currentEnemyYPos].IsWall) {
            rightEdgeX++;
            if (rightEdgeX >= Game.gridWidth - 1) {
                rightEdgeX = Game.gridWidth - 1;
                break;
            }
        }
        if (leftEdgeX != 0) {
            leftEdgeX++;
        }
        if (rightEdgeX != Game.gridWidth - 1) {
            rightEdgeX--;
        }
        if (leftX < leftEdgeX) {
            leftX = leftEdgeX;
            if (leftX <= 0) {
                leftX = 0;
            }
        } else if (rightX > rightEdgeX) {
            rightX = rightEdgeX;
        }

        // Unlike overlappedResetPosition, overlappedState is not set here, so the next
        // researchPath run, 0.2 s later, picks the side again while the monster is still on
        // another row.
        if (Game.grid[leftX, currentEnemyYPos].IsWall && Game.grid[rightX, currentEnemyYPos].IsWall) {
            int rand = (UnityEngine.Random.Range(0, 2) == 0) ? -1 : 1;

            overlappedGridPosition.x = currentEnemyXPos;
            overlappedGridPosition.y = currentEnemyYPos + rand;
            endGridPosition = overlappedGridPosition;
        } else {
            int rand = (UnityEngine.Random.Range(0, 2) == 0) ? -1 : 1;

            // A pick outside the segment is clamped to the edge cell itself, not to the cell one
            // inside it as in overlappedResetPosition.
            if (currentEnemyXPos + rand > rightEdgeX) {
                overlappedGridPosition.x = rightEdgeX;
            } else if (currentEnemyXPos + rand < leftEdgeX) {
                overlappedGridPosition.x = leftEdgeX;
            } else {
                overlappedGridPosition.x = currentEnemyXPos + rand;
            }

            overlappedGridPosition.y = currentEnemyYPos;
            // endGridPosition now refers to overlappedGridPosition. Later goal writes in
            // researchPath therefore also move this object until the goal is replaced.
            endGridPosition = overlappedGridPosition;
        }
    }
    

    /// <summary>
    /// Keeps only the second node of the A* path, which is the next cell after the current one. A
    /// null path or a path with one node leaves nextNode unchanged.
    /// </summary>
    public void findUpdatedPath(int currentX, int currentY) {
        MySolver<MyPathNode, System.Object> finder = new MySolver<MyPathNode, System.Object>(Game.grid);
        IEnumerable<MyPathNode> path = finder.Search(new Vector2(currentX, currentY), new Vector2(endGridPosition.x, endGridPosition.y), null);
        int counter = 0;
        if (path != null) {
            foreach (MyPathNode p in path) {
                if (counter == 1) {
                    nextNode = p;
                    break;
                }
                counter++;
            }
        }
    }

    private void updatePath() {
        findUpdatedPath(currentGridPosition.x, currentGridPosition.y);
    }

    /// <summary>
    /// Recomputes the path each step, then sets input and facing from nextNode. Horizontal moves
    /// make the body non-kinematic and vertical moves make it kinematic. When nextNode is the
    /// current cell, input stays zero.
    /// </summary>
    public void getNextMovement() {
        // Searches from the cell just reached, which move has already stored in
        // currentGridPosition.
        updatePath();

        //Set states
        input.x = 0;
        input.y = 0;

        // The four tests are independent, so a diagonal next node sets both the x and y input. The
        // test that runs last decides the animation and whether the body is kinematic.
        if (nextNode.X > currentGridPosition.x) {
            anim.SetBool("walk", true);
            anim.SetBool("climb", false);

            input.x = 1;
            // A knocked-back monster keeps its facing so that it flies backwards.
            if (faceright && !criticalHitState) {
                Flip();
            }
            GetComponent<Rigidbody2D>().isKinematic = false;
        }

        if (nextNode.Y > currentGridPosition.y) {
            anim.SetBool("climb", true);
            anim.SetBool("walk", false);

            input.y = 1;

            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        if (nextNode.Y < currentGridPosition.y) {
            anim.SetBool("climb", true);
            anim.SetBool("walk", false);

            input.y = -1;

            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        if (nextNode.X < currentGridPosition.x) {
            anim.SetBool("walk", true);
            anim.SetBool("climb", false);

            input.x = -1;
            if (!faceright && !criticalHitState) {
                Flip();
            }

			GetComponent<Rigidbody2D>().isKinematic = false;
        }

        int prevX = currentGridPosition.x;
        int prevY = currentGridPosition.y;

        // If the next cell is a stone, currentEnemy becomes null. The move below then steps only
        // during a knockback or a side-step.
        isNextGrid(nextNode.X, nextNode.Y, prevX, prevY);

        StartCoroutine(move());
    }

    /// <summary>
    /// Called with the next cell and the cell just reached. Only a stone on the next cell has any
    /// effect.
    /// </summary>
    private void isNextGrid(int x, int y, int prevX, int prevY) {
        //if its stone, change target
        if (Game.grid[x, y].IsStone) {
            stoneX = x;
            stoneY = y;
            stoneItemActive = true;
            currentEnemy = null;
            // Aiming at the cell just reached keeps the monster in front of the stone until
            // FixedUpdate sees that the stone is gone.
            endGridPosition.x = prevX;
            endGridPosition.y = prevY;
        }
    }

    /// <summary>
    /// Turns toward the knight's column, and keeps the facing when the knight is on the same
    /// column. It is skipped while a stone holds the monster, because currentEnemy is null then.
    /// </summary>
    private void FaceDirection() {
        if (!stoneItemActive) {
            if (currentGridPosition.x < currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x) {
                if (faceright) {
                    Flip();
                }
            } else if (currentGridPosition.x > currentEnemy.GetComponent<PlayerAStar>().currentGridPosition.x) {
                if (!faceright) {
                    Flip();
                }
            }
        }
    }

    public GameObject powerBars;

    private void Flip() {
        // Switch the way the player is labelled as facing.
        faceright = !faceright;

        // Multiply the x local scale by -1.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        Vector3 powerBar_scale = powerBars.transform.localScale;
        powerBar_scale.x *= -1;
        powerBars.transform.localScale = powerBar_scale;
    }

    /// <summary>
    /// Turns grid coordinates into a world point from gridBox's position and gridSize. Example:
    /// gridBox at (0,0), grid size 1 and cell (3,2) give (2.9, 2.1).
    /// </summary>
    public Vector2 getGridPosition(int x, int y) {
		// The padding is 10% of a cell. Example: grid size 1 shifts the point 0.1 left and 0.1 up.
		float padding = Game.gridSize * 0.1f;

        float newX = Game.gridBox.transform.position.x + Game.gridSize * x - padding;
        float newY = Game.gridBox.transform.position.y + Game.gridSize * y + padding;

        return new Vector2(newX, newY);
    }

    /// <summary>
    /// Puts the parent on the start cell, copies that cell into currentGridPosition, and clears
    /// isMoving so that FixedUpdate starts the first step.
    /// </summary>
    public void initializePosition() {

		gameObject.transform.parent.position = getGridPosition(startGridPosition.x, startGridPosition.y);
		currentGridPosition.x = startGridPosition.x;
		currentGridPosition.y = startGridPosition.y;
        isMoving = false;

		ParticleSystem spawnParticle = Game.GetPooledObjectSpawnFX();
		spawnParticle.transform.position = new Vector3(gameObject.transform.parent.position.x + 0.1f,
			gameObject.transform.parent.position.y - 0.5f,
			gameObject.transform.parent.position.z);
		spawnParticle.gameObject.SetActive(true);

        InvokeRepeating("researchPath", 0, 0.2f);
    }

    /// <summary>
    /// Flashes red twice over 0.2 s and ends on white, replacing any other tint. Calls that overlap
    /// run side by side.
    /// </summary>
    public IEnumerator ChangeColor() {
        // Color components are clamped, so 255 acts as 1.
        GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 1);
        yield return new WaitForSeconds(.06f);
        GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);

        yield return new WaitForSeconds(.04f);
        GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 1);
        yield return new WaitForSeconds(.06f);

        GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(.04f);
    }

    /// <summary>
    /// Applies damage from a knight, trap or freeze tick. Trap hits roll a critical but never knock
    /// back. Other hits always play a critical sound and always knock back unless isNoKnockBack is
    /// set, a stone is targeted or the monster is frozen. Nothing is applied while criticalHitState
    /// is already set, so repeated hits during a knockback are ignored except for the colour flash.
    /// </summary>
    public void reducePower(float am , GameObject attackingEnemy, float enemysCriticalHitRatio, float enemysCriticalHitDamageRatio) {
        // prevPower sets where the green bar starts, and it also decides whether this hit is the
        // one that kills.
        float prevPower = power;
	
        // Trap hits also need criticalHitState to be clear, but they never set it themselves, so
        // several trap hits in a row can all land.
        if (attackingEnemy.tag == "trap") { // for traps
            if (!criticalHitState) {
                // The attacker's critical chance is lowered by this monster's resistance and
                // floored at zero. Example: 10 minus 4 gives 6, so a roll in [1,100) below 6 is a
                // critical.
                float goalCriticalHitProbability = enemysCriticalHitRatio - decreaseCriticalHitDamageRatio;
                if (goalCriticalHitProbability < 0) {
                    goalCriticalHitProbability = 0;
                }

                if (UnityEngine.Random.RandomRange(1f, 100f) < goalCriticalHitProbability) {
                    int soundNum = UnityEngine.Random.Range(1, 4);
                    switch (soundNum) {
                        case 1:
                            audio.PlayOneShot(Game._criticalMonsterSnd1, 1.5f);
                            break;
                        case 2:
                            audio.PlayOneShot(Game._criticalMonsterSnd2, 1.5f);
                            break;
                        case 3:
                            audio.PlayOneShot(Game._criticalMonsterSnd3, 1.5f);
                            break;
                        default:
                            break;
                    }

                    // A critical deals am times the attacker's ratio. Example: am 50 with ratio 2
                    // removes 100 power.
                    power -= am * enemysCriticalHitDamageRatio;

                    if (power < 0) {
                        power = 0;
                    }
					DisplayDamage((int)(am * enemysCriticalHitDamageRatio), true);

                    // No hop is added while the body is still moving from an earlier one.
                    if (GetComponent<Rigidbody2D>().velocity.magnitude < velocityMagVal) {
                        GetComponent<Rigidbody2D>().AddForce(Vector2.up * criticalHitAddForce);
                    }

					DisplayCriticalFXMonster();

				} else {
                    power -= am;

                    if (power < 0) {
                        power = 0;
                    }
                    DisplayDamage((int)am, false);
                    DisplayNormalFXMonster();
                }

                if (power > 0) {
                    // The red bar shows the remaining share of initPower. Example: 30 left of 120
                    // gives an x scale of 0.25.
                    powerBar.transform.localScale = new Vector3((power / initPower), 1, 1);
                    StartCoroutine(reducePowerbarGreen(prevPower));
                } else {
                    powerBar.transform.localScale = new Vector3(0, 1, 1);
                    powerBar_green.transform.localScale = new Vector3(0, 1, 1);
                }

                // Only the hit that takes power from above zero down to zero calls dieFunc, so
                // later hits on a dead monster do not report it again.
                if (power <= 0 && prevPower > 0) {
                    dieFunc();
                }
            }
        } else { //for attackers that are not traps

            if (!criticalHitState) {
                int soundNum = UnityEngine.Random.Range(1, 4);
                switch (soundNum) {
                    case 1:
                        audio.PlayOneShot(Game._criticalMonsterSnd1, 1.5f);
                        break;
                    case 2:
                        audio.PlayOneShot(Game._criticalMonsterSnd2, 1.5f);
                        break;
                    case 3:
                        audio.PlayOneShot(Game._criticalMonsterSnd3, 1.5f);
                        break;
                    default:
                        break;
                }


				// The same rule as for traps: the attacker's chance minus this monster's
				// resistance, with a floor of zero.
				float goalCriticalHitProbability = enemysCriticalHitRatio - decreaseCriticalHitDamageRatio;
				if (goalCriticalHitProbability < 0) {
					goalCriticalHitProbability = 0;
				}

				if (UnityEngine.Random.RandomRange(1f, 100f) < goalCriticalHitProbability)
				{
					power -= am * enemysCriticalHitDamageRatio;

					if (power < 0)
					{
						power = 0;
					}
					DisplayDamage((int)(am * enemysCriticalHitDamageRatio), true);
				    DisplayCriticalFXMonster();

					// A critical stuns the monster by setting isStun. researchPath acts on it only
					// once the knockback cell is reached, so the stun starts after the monster has
					// flown back; a monster with isNoKnockBack is neither knocked back nor stunned.
					if (!stoneItemActive && !isFreezing) {
					   	if (!isNoKnockBack) {
							overlappedState = false;
							isStun = true;
							criticalHitState = true;
							Invoke("deactivateCriticalState", 1f);
							// Knockback moves faster by moveSpeedRatio. researchPath restores
							// originMoveSpeed when the knockback cell is reached.
							moveSpeed = originMoveSpeed * moveSpeedRatio;
                    		resetKnockBackPosition();
					   	}
						if (GetComponent<Rigidbody2D>().velocity.magnitude < velocityMagVal) {
							GetComponent<Rigidbody2D>().AddForce(Vector2.up * criticalHitAddForce);
						}
					}
				} else {
					// A normal hit knocks back as well, but it queues no stun. With 8 chances in 9
					// the push distance is 0, so the monster only pauses on its cell at the higher
					// speed.
					if (!stoneItemActive && !isFreezing) {
					   	if (!isNoKnockBack) {
							criticalHitState = true;
							Invoke("deactivateCriticalState", 1f);
							overlappedState = false;
							moveSpeed = originMoveSpeed * moveSpeedRatio;
                    		resetKnockBackPosition();
					   	}
						if (GetComponent<Rigidbody2D>().velocity.magnitude < velocityMagVal) {
							GetComponent<Rigidbody2D>().AddForce(Vector2.up * criticalHitAddForce);
						}
					}

					power -= am;
					if (power < 0) {
						power = 0;
					}
					DisplayDamage((int)am, false);
					DisplayNormalFXMonster();
				}

				// The bars are updated after either branch. At zero both bars snap to empty
				// instead of easing down.
				if (power > 0) {
					powerBar.transform.localScale = new Vector3((power / initPower), 1, 1);
					StartCoroutine(reducePowerbarGreen(prevPower));
				} else {
					powerBar.transform.localScale = new Vector3(0, 1, 1);
					powerBar_green.transform.localScale = new Vector3(0, 1, 1);
				}

				if (power <= 0 && prevPower > 0) {
					dieFunc();
				}
            }
		}
		// The flash runs on every call, even when a hit was ignored because criticalHitState was
		// already set.
		StartCoroutine("ChangeColor"); 
	}

    /// <summary>
    /// A stun reuses isFreezing, so every check that stops a frozen monster also stops a stunned
    /// one.
    /// </summary>
    private void activateStun(float stunTime) {
		anim.SetBool("walk",false);
		anim.SetBool("climb",false);
		anim.SetBool("attack",false);

        isFreezing = true;
        Invoke("deactivateStun", stunTime);

		stunFX = Game.GetPooledObjectStun();
		// The effect is placed 20% of the sprite's height above this object's position.
		stunFX.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + (gameObject.GetComponent<Renderer>().bounds.size.y * 0.2f), gameObject.transform.position.z);
		stunFX.GetComponent<FxPooling>().destroyTime = stunTime;
		stunFX.gameObject.SetActive(true);
    }

    private void deactivateStun() {
        isFreezing = false;

        if (stunFX != null) {
			stunFX.gameObject.SetActive(false);
			stunFX = null;
        }
    }

    /// <summary>
    /// Shows "- value" in white, or in red for a critical, at a random x offset of up to 0.3 and
    /// one unit above the monster. Example: a critical of 37 shows a red "- 37".
    /// </summary>
    private void DisplayDamage(int dmgValue, bool isCritical) {
        string v = dmgValue.ToString();

		Text damageGUI = Game.GetPooledObjectDamageGUIText ();
		// Every use moves the pooled text under the damage canvas, wherever it was before.
		damageGUI.transform.parent = GameObject.Find ("Canvas_damageGUI").transform;
		damageGUI.transform.GetComponent<Text>().material.color = new Vector4(1,1,1,1);
		damageGUI.transform.GetComponent<Text>().color = Color.white;

         damageGUI.text = "- " + v;
		if (isCritical) {
			damageGUI.color = Color.red;
		}

		Vector3 pos = transform.position;
		pos.x += UnityEngine.Random.Range (-0.3f, 0.3f);
		pos.y ++;
		damageGUI.transform.position = pos;
		damageGUI.gameObject.SetActive(true);
    }

    private void DisplayNormalFXMonster() {

		ParticleSystem normalFx = Game.GetPooledObjectNormalFXMonster();
		normalFx.transform.position = transform.parent.position;
		normalFx.gameObject.SetActive(true);
    }

    private void DisplayCriticalFXMonster() {
		ParticleSystem criticalFx = Game.GetPooledObjectCriticalFXMonster();
		criticalFx.transform.position = transform.parent.position;
		criticalFx.gameObject.SetActive(true);
    }
    private void DisplayDieFX() {
		ParticleSystem dieFx = Game.GetPooledObjectDie();	
		dieFx.transform.position = transform.parent.position;
		dieFx.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the monster from the manager count exactly once. A boss is first knocked back and
    /// then drops its loot over time in multiCoinGems, which destroys the parent at the end. A
    /// normal monster is destroyed right away.
    /// </summary>
    public void dieFunc() {
        //Sound 
        audio.PlayOneShot(Game._monsterDieSnd, 3.5f);

        String[] str = transform.parent.name.Split('_');
		// The count drops before the boss branch, so a boss that is still dropping loot no longer
		// counts as alive.
		Game.totalMonsterCount--;
	    // The parent name has the form "<id>_<gate>". Here the part before the underscore is
	    // reported.
	    Game.enemyDestroyed(str[0], true);
		
        //Boss Destory
        if (isBoss) {
            if (isFreezing) {
                // A frozen boss is unfrozen so that the repeating freeze damage stops and the
                // death knockback can move it.
                deactivateFreezing();  //free Freezing to die
            }
			
			dieExplosions.Play ();

			// This blocks further damage and attacks while the boss flies back and drops its loot.
			// No 1 s timer is set here, so the flag stays until researchPath sees the knockback
			// cell reached.
			criticalHitState = true;
			// Any stun is ended so that the death knockback can move the boss.
			deactivateStun();
			moveSpeed = originMoveSpeed * moveSpeedRatio;
			if (GetComponent<Rigidbody2D>().velocity.magnitude < velocityMagVal) {
				GetComponent<Rigidbody2D>().AddForce(Vector2.up * criticalHitAddForce);
			}
            
			// Doubling the maximum and copying it into the minimum makes the death knockback range
			// fixed. Example: 5 becomes 10, so the range is Range(10,10) = 10 whenever knockBackRoll
			// is 1.
			maxKnockBackRange *= 2f;
			minKnockBackRange = maxKnockBackRange;

            
			resetKnockBackPosition();
		} else {
			//Dying Effect
			DisplayDieFX();
		}

		// A stun that is still shown is hidden before the object goes away.
		if (stunFX != null) {
			stunFX.gameObject.SetActive(false);
			stunFX = null;

        	deactivateStun();
		}

		//Create coins and gems
        if(isBoss) {
            StartCoroutine("multiCoinGems");
        } else {
			// The integer Range(0,100) gives 0 to 99, so cases 0 to 3 mean a 4% gem chance.
			int goldVal = UnityEngine.Random.RandomRange(0,100);
			switch(goldVal) {
			   case 0:
			   case 1:
			   case 2: 
			   case 3:
				  createGem();
			   break;
			   default:
		          createCoin();
			   break;
			}

			// Destroying the parent also destroys this component, which ends its pending Invoke
			// calls and coroutines.
			Destroy(transform.parent.gameObject);
		}
    }

    /// <summary>
    /// Drops coinGemsCount items 0.1 s apart, then destroys the parent. If coinGemsCount is zero or
    /// less, the monster is destroyed at once with no drop.
    /// </summary>
    public IEnumerator multiCoinGems() {
        for (int i = 0; i < coinGemsCount; i++) {
            // Each drop flashes the sprite. Example: 10 drops play the death sound at drops 0, 3,
            // 6 and 9, and an explosion sound at drops 0 and 5.
            StartCoroutine("ChangeColor");

            if (i % 3 == 0) {
                audio.PlayOneShot(Game._monsterDieSnd, 1);
            }

            if (i % 5 == 0) {

				int soundNum = UnityEngine.Random.Range(1,4);
				switch(soundNum) {
				case 1:
					audio.PlayOneShot(Game._explosionSnd1, 1.5f);
					break;
				case 2:
					audio.PlayOneShot(Game._explosionSnd2, 1.5f);
					break;
				case 3:
					audio.PlayOneShot(Game._explosionSnd3, 1.5f);
					break;
				}
            }
			// Cases 1 to 10 give a gem for 10 of the 100 values. Value 0 gives a coin.
			int goldVal = UnityEngine.Random.RandomRange(0,100);
            switch(goldVal) {
			   case 1:
			   case 2: 
			   case 3:
			   case 4:
			   case 5:
			   case 6:
			   case 7:
			   case 8:
			   case 9:
			   case 10: 
				  createGem();
			   break;
			   default:
		          createCoin();
			   break;
			}
			
			yield return new WaitForSeconds(0.1f);
        }

        // Remove Monster off grid
		DisplayDieFX();
		
		Destroy(transform.parent.gameObject);
    }

    private void createCoin() {
        // A coin carries this monster's gold value, while gems get no value from here.
        GameObject coin = Game.GetPooledObjectCoinGameObject();
		coin.gameObject.GetComponent<Coin>().gold = gold;
        coin.transform.position = transform.parent.position;
		coin.gameObject.SetActive(true);
    }

    private void createGem() {
        GameObject gem = Game.GetPooledObjectGemGameObject();
		gem.transform.position = transform.parent.position;
		gem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Over about 1/1.2 s the green bar eases from the old share of power down to the current
    /// share. This is the delayed damage trail behind the red bar.
    /// </summary>
    public IEnumerator reducePowerbarGreen(float prevPower) {
        float duration = 1f;
        float dt = 0f;

        while (dt < duration) {
            // dt grows 1.2 times faster than real time. power is read on every frame, so a hit
            // during the easing moves the end of the bar at once.
            dt += Time.deltaTime * 1.2f;

            if (prevPower > 0) {
                // Example: prevPower 100, power 60 and initPower 100 with dt 0.5 give
                // SmoothStep(1, 0.6, 0.5) = 0.8.
                powerBar_green.transform.localScale = new Vector3(Mathf.SmoothStep(prevPower / initPower, power / initPower, dt), 1, 1);
            } else {
                powerBar_green.transform.localScale = new Vector3(0, 1, 1);
            }

            yield return null;
        }

        yield return 0;
    }

    /// <summary>
    /// Runs every attackInterval. It looks for a knight within radius 1 of the current cell's grid
    /// object and retargets to whichever knight it finds first.
    /// </summary>
    private void attack()
    {
        Vector2 checkPosition;
        // Grid cell objects are named "x,y". A missing cell makes Find return null here.
        checkPosition = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;

        // The search runs first and can change currentEnemy even when a knockback or freeze then
        // blocks the attack.
        if (findCollisionWithCurrentEnemy(checkPosition, 1f) && !criticalHitState && !isFreezing) {
            StartCoroutine("attackingEnemy");
        } else {
            anim.SetBool("attack", false);
        }
    }

    private IEnumerator attackingEnemy()
    {
        // The attack animation flag stays true until an attack tick finds no knight in reach.
        anim.SetBool("attack", true);

        // Damage lands a third of the way into the interval. If a freeze, knockback, stun or stone
        // starts before then, the blow is cancelled.
        yield return new WaitForSeconds(attackInterval / 3f);

        if (!isFreezing && !criticalHitState && !isStun && !stoneItemActive) {
			if (currentEnemy != null) {
				currentEnemy.GetComponent<PlayerAStar>().reducePower(hitFactor, gameObject, criticalHitProbability, criticalHitDamageRatio);
            }

			int soundNum = UnityEngine.Random.Range(1,4);
			switch(soundNum) {
			case 1:
				audio.PlayOneShot(Game._monsterAttackSnd1, 1);
				break;
			case 2:
				audio.PlayOneShot(Game._monsterAttackSnd2, 1);
				break;
			case 3:
				audio.PlayOneShot(Game._monsterAttackSnd3, 1);
				break;
			}
        }
    }

    /// <summary>
    /// Sets currentEnemy to the first collider on the Player layer that has a knight tag. This
    /// means a nearby knight overrides the nearest-knight choice.
    /// </summary>
    private bool findCollisionWithCurrentEnemy(Vector2 center, float radius) {
        bool foundEnemy = false;
        Collider2D[] hitColliders;

        // The layer mask limits the overlap to the Player layer, and the tag check then picks the
        // knights among those colliders.
        hitColliders = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Player"));

        for (int i = 0; i < hitColliders.Length; i++) {
            if (hitColliders[i].gameObject.tag == "player1" || hitColliders[i].gameObject.tag == "player2" || hitColliders[i].gameObject.tag == "player3") {
                currentEnemy = hitColliders[i].gameObject;
                foundEnemy = true;
                FaceDirection();
                break;
            }
            // A non-knight collider resets the flag, but the break keeps it true once a knight has
            // been found.
            foundEnemy = false;
        }

        return foundEnemy;
    }

    private void activateOrgeFist() {
        bossFeverFx.Play();
        // Example: with a 10 s interval, fists spawn from 2 s to 10 s, 0.08 s apart, which is
        // about 100 fists.
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
        // The fist phase lasts one interval, then the gold fist phase starts after another
        // interval, and the two alternate.
        InvokeRepeating("createOrgeFist", 2.0f, .08f);
        Invoke("deactivateOrgeFist", bossOgreSkillInterval);
    }

    private void deactivateOrgeFist() {
		bossFeverFx.Stop ();
        CancelInvoke("createOrgeFist");
        Invoke("activateOrgeGoldFist", bossOgreSkillInterval);
    }

    /// <summary>
    /// Spawns one of three pooled fist kinds at random, with a scale from 0.8 to 1.2 and a vertical
    /// offset from -1.2 to 0.5 relative to this object.
    /// </summary>
    private void createOrgeFist() {
        int fistType = UnityEngine.Random.Range(1, 4);
        float minFistYPos = -1.2f;
        float maxFistYPos = 0.5f;

        switch (fistType) {
            case 1:
                GameObject fist1 = Game.GetPooledObjectOrgeFist1();
                fist1.gameObject.GetComponent<OrgeFist>().playerObj = gameObject;
                fist1.transform.position = transform.parent.position;

                float randScale = UnityEngine.Random.Range(0.8f, 1.2f);
                fist1.transform.localScale = Vector3.one * randScale;

                Vector3 pos = transform.position;
                pos.y += UnityEngine.Random.Range(minFistYPos, maxFistYPos);
                // The parent position set above is replaced by this offset position, which starts
                // from this object's own position.
                fist1.transform.position = pos;
                fist1.gameObject.SetActive(true);

                break;
            case 2:
                GameObject fist2 = Game.GetPooledObjectOrgeFist2();
                fist2.gameObject.GetComponent<OrgeFist>().playerObj = gameObject;
                fist2.transform.position = transform.parent.position;

                float randScale2 = UnityEngine.Random.Range(0.8f, 1.2f);
                fist2.transform.localScale = Vector3.one * randScale2;

                Vector3 pos2 = transform.position;
                pos2.y += UnityEngine.Random.Range(minFistYPos, maxFistYPos);
                fist2.transform.position = pos2;
                fist2.gameObject.SetActive(true);

                break;
            case 3:
                GameObject fist3 = Game.GetPooledObjectOrgeFist3();
                fist3.gameObject.GetComponent<OrgeFist>().playerObj = gameObject;
                fist3.transform.position = transform.parent.position;

                float randScale3 = UnityEngine.Random.Range(0.8f, 1.2f);
                fist3.transform.localScale = Vector3.one * randScale3;

                Vector3 pos3 = transform.position;
                pos3.y += UnityEngine.Random.Range(minFistYPos, maxFistYPos);
                fist3.transform.position = pos3;
                fist3.gameObject.SetActive(true);

                break;
            default:
                Debug.Log("생성할 주먹 없음.");
                break;
        }

        fireFX.Play();
    }

    private void activateOrgeGoldFist() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
        // Gold fists come every 0.4 s from 2 s into the phase, which gives about 20 of them in a
        // 10 s phase.
        InvokeRepeating("createOrgeGoldFist", 2.0f, .4f);
        Invoke("deactivateOrgeGoldFist", bossOgreSkillInterval);
    }

    private void deactivateOrgeGoldFist() {
		bossFeverFx.Stop ();
        CancelInvoke("createOrgeGoldFist");
        Invoke("activateOrgeFist", bossOgreSkillInterval);
    }

    private void createOrgeGoldFist() {
        // Gold fists alternate between the two types on every spawn.
        if (goldFistLeftRightSteps % 2 == 0) {
            fistType = 2;
        } else {
            fistType = 1;
        }

        switch (fistType) {
            case 1:
                GameObject goldFist1 = Game.GetPooledObjectOrgeGoldFist1();
                goldFist1.gameObject.GetComponent<OrgeGoldFist>().playerObj = gameObject;

                // The fist is placed 1.3 units to the side and 1 unit up. When faceright is true
                // it goes to the left.
                Vector3 pos = transform.position;
                if (faceright) {
                    pos.x -= 1.3f;
                } else {
                    pos.x += 1.3f;
                }
                pos.y += 1f;
                goldFist1.transform.position = pos;
                goldFist1.gameObject.SetActive(true);

                break;
            case 2:
                GameObject goldFist2 = Game.GetPooledObjectOrgeGoldFist2();
                goldFist2.gameObject.GetComponent<OrgeGoldFist>().playerObj = gameObject;

                Vector3 pos1 = transform.position;
                if (faceright) {
                    pos1.x -= 1.3f;
                } else {
                    pos1.x += 1.3f;
                }
                pos1.y += 1f;
                goldFist2.transform.position = pos1;
                goldFist2.gameObject.SetActive(true);

                break;
            default:
                Debug.Log("생성할 주먹 없음.");
                break;
        }

        fireFX.Play();

        goldFistLeftRightSteps++;
    }
    
    /// <summary>
    /// Breath phase: after a 2 s wind-up the flame shows, and the damage box is checked every 0.4 s
    /// until the interval ends.
    /// </summary>
    private void activateDuckBreath() {
		anim.SetBool ("fever",true);
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
        InvokeRepeating("createDuckBreath", 2.0f, .4f);
		Invoke ("showDuckBreathFX", 2.0f);
        Invoke("deactivateDuckBreath", bossDuckSkillInterval);

    }
    private void showDuckBreathFX() {
		breathSndObj.gameObject.SetActive(true);
		duckBreathFX.Play();
    }
    private void hideDuckBreathFX() {
        breathSndObj.gameObject.SetActive(false);
        duckBreathFX.Stop();
    }
    /// <summary>
    /// The breath and fireball phases alternate, with one interval of pause between them.
    /// </summary>
    private void deactivateDuckBreath() { 
		anim.SetBool ("fever",false);
		bossFeverFx.Stop ();
		CancelInvoke("createDuckBreath");
		hideDuckBreathFX ();
        Invoke("activateDuckFireBall", bossDuckSkillInterval);
    }

    private void createDuckBreath() {
		int width = 1; 
		float dirFireBallVal;

		// The flame is moved to the facing side on every tick, so it follows a turn in the middle
		// of the breath.
		if (faceright) {
			dirFireBallVal = -1;
			duckBreathFX.transform.localPosition = new Vector3 (-1.78f, duckBreathFX.transform.localPosition.y, duckBreathFX.transform.localPosition.z);
			duckBreathFX.transform.rotation = Quaternion.Euler(0, -90, 0);
		}else {
			dirFireBallVal = 1;
			duckBreathFX.transform.localPosition = new Vector3 (1.78f, duckBreathFX.transform.localPosition.y, duckBreathFX.transform.localPosition.z);
			duckBreathFX.transform.rotation = Quaternion.Euler(0, 90, 0);
		}

		Vector2 topCorner = new Vector2 (transform.position.x, transform.position.y + width);
		// The hit box spans 2 units vertically and rangeOfDuckBreathFire units in the facing
		// direction.
		Vector2 bottomCorner = new Vector2 (transform.position.x + rangeOfDuckBreathFire * dirFireBallVal, transform.position.y - width);


		// Example: with faceright false, range 6 and the monster at (2,3), the box runs from (2,4)
		// to (8,2).
		Collider2D[] hitCollider = Physics2D.OverlapAreaAll (topCorner, bottomCorner, 1 << LayerMask.NameToLayer("Player"));

		for (int i = 0; i < hitCollider.Length; i++) {
			if(hitCollider[i].gameObject.tag == "player1" 
			|| hitCollider[i].gameObject.tag == "player2" 
			|| hitCollider[i].gameObject.tag == "player3") {
				// Every knight inside the box is handed hitFactor on each 0.4 s tick, so standing
				// in the breath is hit again and again.
				hitCollider[i].gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor,gameObject,criticalHitProbability, criticalHitDamageRatio);
				hitCollider[i].gameObject.GetComponent<PlayerAStar>().fireFloorBlockFX.Play();
				// Range(1,10) gives 1 to 9, so the voice plays on a 1-in-9 chance.
				int randSnd = UnityEngine.Random.Range(1, 10);
				switch(randSnd) {
				case 1:
					if(hitCollider[i].gameObject.tag == "player2") {
						audio.PlayOneShot(Game._femaleVoiceSndHit1,1.5f);
					} else {
						audio.PlayOneShot(Game._humanVoiceArghSnd,1.5f);					
					}
					break;
				}
			}
		}
    }

     private void activateDuckFireBall() {
		anim.SetBool("fever",true);
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
        // A fireball spawns every 0.05 s from the start of the phase, which is about 200 in a 10 s
        // phase.
        InvokeRepeating("createDuckFireBall", 0, .05f);
        Invoke("deactivateDuckFireBall", bossDuckSkillInterval);
    }

    private void deactivateDuckFireBall() {
		anim.SetBool("fever",false);
		bossFeverFx.Stop ();
		CancelInvoke("createDuckFireBall");
        Invoke("activateDuckBreath", bossDuckSkillInterval);
    }

    private void createDuckFireBall() {
		ParticleSystem fireball = Game.GetPooledObjectFireBallDuck();
		fireball.gameObject.GetComponent<FireBallDuck>().playerObj = gameObject;
		fireball.transform.position = transform.parent.position;
		// Fireballs leave from the mouth point on the facing side, and faceright true uses the
		// left one.
		if (faceright) {
			fireball.transform.position = leftFaceMouthPoint.transform.position;
		} else {
			fireball.transform.position = rightFaceMouthPoint.transform.position;
		}

		// There are 16 directions around the compass, one per spawn every 0.05 s, so a full ring
		// takes 0.8 s.
		switch (duckFireBallDirCounter) {
		case 1:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-20, 0);
			break;
		case 2:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-20, 10);
            break;
		case 3:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-20, 20);
			break;
		case 4:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-10, 20);
			break;
		case 5:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(0, 20);
			break;
		case 6:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(10, 20);
			break;
		case 7:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(20, 20);
			break;
		case 8:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(20, 10);
			break;
		case 9:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(20, 0);
			break;
		case 10:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(20, -10);
			break;
		case 11:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(20, -20);
			break;
		case 12:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(10, -20);
			break;
		case 13:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(0, -20);
			break;
		case 14:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-10, -20);
			break;
		case 15:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-20, -20);
			break;
		case 16:
			fireball.gameObject.GetComponent<FireBallDuck>().dir = new Vector2(-20, -10);
			break;
		default:
			break;
		}
		
        duckFireBallDirCounter++;

        if(duckFireBallDirCounter > 16) {
			duckFireBallDirCounter = 1;
		}


		fireball.gameObject.SetActive(true);
		// The counter has already been advanced, so the sound plays when the next index is a
		// multiple of 3.
		if(duckFireBallDirCounter%3 ==0){
			audio.PlayOneShot(Game._shootFireBallSnd, .5f);
		}
    }

	private void activateOrcEyeBolt() {

		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
        // A volley fires at once and then every 3 s. Each volley lasts boltEnemyArraySize times
        // 0.2 s, which is 2 s for 10 slots.
        InvokeRepeating("findEnemyInRanageAndBolt", 0, 3f);
        Invoke("deactivateOrcEyeBolt", bossOrcSkillInterval);
    }

    private void deactivateOrcEyeBolt() {
		bossFeverFx.Stop ();
        CancelInvoke("findEnemyInRanageAndBolt");
		// The bolt and fever phases alternate, one interval apart.
		Invoke ("activateOrcFever", bossOrcSkillInterval);

    }

    /// <summary>
    /// Fills up to boltEnemyArraySize slots by cycling through the knights found within radius 6.
    /// Example: 3 knights fill 10 slots, so a knight can be hit several times. The slots are then
    /// shuffled, and empty slots are skipped when firing.
    /// </summary>
    public void findEnemyInRanageAndBolt() {
		boltEnemys = new GameObject[boltEnemyArraySize];

        Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
        float radius = 6;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Player"));

        int i = 0;
        int arrSize = 0;
        while (i < hitColliders.Length) {
            if (hitColliders[i].gameObject.tag == "player1" || hitColliders[i].gameObject.tag == "player2" || hitColliders[i].gameObject.tag == "player3") {

				boltEnemys[arrSize] = hitColliders[i].gameObject;
                arrSize++;
                if (arrSize >= boltEnemyArraySize) {
                    break;
                }
            }
            i++;
            // Wrapping only happens when there are fewer colliders than slots and a pass found a
            // knight, so colliders with no knight among them end the loop after one pass.
            if (hitColliders.Length != 0 && hitColliders.Length < boltEnemys.Length && i >= hitColliders.Length && arrSize > 0) {
                i = 0;
            }
        }

		// Swaps each slot with a random slot from itself onward. This is a Fisher-Yates shuffle,
		// and it spreads the null slots among the knights.
		for(int k = 0; k < boltEnemys.Length; k++) {
			GameObject temp = boltEnemys[k];
			int randomIndex = UnityEngine.Random.Range(k, boltEnemys.Length);
			boltEnemys[k] = boltEnemys[randomIndex];
			boltEnemys[randomIndex] = temp;
		}

        StartCoroutine("magicBoltCoroutine");
    }

    private IEnumerator magicBoltCoroutine() {

		audio.PlayOneShot(Game._thuderSnd, 5.5f);

		// Each slot takes 0.2 s: the bolt is drawn, and the damage comes 0.1 s later if the slot
		// holds a knight. Null slots take the same time.
		int bulletCount = boltEnemys.Length;

        for (int i = 0; i < bulletCount; i++) {
			GameObject boltEnemy = boltEnemys[i];
			createMagicBolt(boltEnemy);
			yield return new WaitForSeconds(.1f);
			// Unity's null comparison is also true for a knight destroyed during the wait, so that
			// knight is skipped.
			if(boltEnemy != null) {
				boltEnemy.gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor,gameObject,criticalHitProbability, criticalHitDamageRatio);
			}
            yield return new WaitForSeconds(.1f);
        }
    }

    public void createMagicBolt(GameObject objEnemy) {
        if (objEnemy != null) {
			anim.SetBool("attack",true);
			
			Vector3 mouthPoint;
			Vector3 boltEnd = objEnemy.transform.position;
			
			if (faceright) {
				mouthPoint = leftFaceMouthPoint.transform.position;
			} else {
				mouthPoint = rightFaceMouthPoint.transform.position;
			}

			// All bolt callers set every one of these fields before CallLightning, because they
			// share the one CallBolt component on the GameManager object.
			Game.GetComponent<CallBolt>().start = mouthPoint;
            Game.GetComponent<CallBolt>().end = boltEnd;
            Game.GetComponent<CallBolt>().myLightningTintColor = Color.white;
            Game.GetComponent<CallBolt>().myGlowTintColor = Color.red;
            Game.GetComponent<CallBolt>().trunkWidth = 0.30861f;
            Game.GetComponent<CallBolt>().chaosFactor = 0f;
            Game.GetComponent<CallBolt>().glowIntensity = 0.123651f;
            Game.GetComponent<CallBolt>().CallLightning();

            int x = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
            int y = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;
            string str = String.Format("{0:G},{1:G}", x, y);


            // Half of the hits show the plain explosion and half show the text explosion.
            if (UnityEngine.Random.Range(0, 2) == 0) {
                DisplayExplosionFX(str);
            } else {
                DisplayExplosionTextFX(str);
            }            
        }
    }

    /// <summary>
    /// Plays one of three explosion sounds at full volume and places a pooled explosion on the
    /// named grid cell. The text variant below uses volume 0.7.
    /// </summary>
    private void DisplayExplosionFX(string clickedGridName) {

		int soundNum = UnityEngine.Random.Range(1,4);
		switch(soundNum) {
		case 1:
			audio.PlayOneShot(Game._explosionSnd1, 1);
			break;
		case 2:
			audio.PlayOneShot(Game._explosionSnd2, 1);
			break;
		case 3:
			audio.PlayOneShot(Game._explosionSnd3, 1);
			break;
		default:
			break;
		}

		ParticleSystem explosion = Game.GetPooledObjectExplosion();
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;

		explosion.gameObject.SetActive(true);
	}

    private void DisplayExplosionTextFX(string clickedGridName) {

		int soundNum = UnityEngine.Random.Range(1,4);
		switch(soundNum) {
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
	
		ParticleSystem explosion = Game.GetPooledObjectExplosionText();
		explosion.transform.position = GameObject.Find (clickedGridName).transform.position;
		explosion.gameObject.SetActive(true);
	}

    private void activateOrcFever() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
		// The fever boost starts 2 s into the phase, after the effect and the sound.
		Invoke ("setOnOrcFever", 2.0f);
		Invoke ("deactivateOrcFever", bossOrcSkillInterval);
    }

    private void deactivateOrcFever() {
		bossFeverFx.Stop ();
		setOffOrcFever ();
        Invoke("activateOrcEyeBolt", bossOrcSkillInterval);
	}

	private void setOnOrcFever() {
		// moveSpeed is scaled from its current value. Example: base speed 4 slowed to 2 by frost,
		// then ratio 2, gives 4.
		smallFires.SetActive(true);
		// The fever speeds up movement and damage and shortens the attack interval. Example: ratio
		// 2 halves 0.2 to 0.1. The attack invoke is restarted so that the new interval applies.
		moveSpeed *= OrcSkillFeverRatio;
		hitFactor *= OrcSkillFeverRatio;
		attackInterval /= OrcSkillFeverRatio;
		// Stopping by name works because attackingEnemy is always started by name. A blow that is
		// still waiting is dropped.
		StopCoroutine("attackingEnemy");
		CancelInvoke("attack");
		InvokeRepeating ("attack", 0, attackInterval);
	}
	/// <summary>
	/// This restores the snapshots from Start, which also undoes any frost slowdown active at the
	/// time.
	/// </summary>
	private void setOffOrcFever() {
		smallFires.SetActive(false);
		moveSpeed = originMoveSpeed;
		hitFactor = originHitFactor;
		attackInterval = originAttackInterval;
		StopCoroutine("attackingEnemy");
		CancelInvoke("attack");
		InvokeRepeating ("attack", 0, attackInterval);
	}
	
	private void activateMadKingFireBall() {

		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);
		// A burst of 20 fireballs, 0.3 s apart and about 6 s long, starts at once and then every 5
		// s, so the bursts overlap by about 1 s.
		InvokeRepeating ("startFireBallCoroutine",0,5);
		Invoke ("deactivateMadKingFireBall", bossMadKingSkillInterval);
	}

	/// <summary>
	/// Each Mad King skill ends by scheduling a random one of the six skills, possibly the same
	/// one, after another interval.
	/// </summary>
	private void deactivateMadKingFireBall() {
		bossFeverFx.Stop ();
        CancelInvoke("startFireBallCoroutine");

		// Range(1,7) yields 1 to 6, one value for each skill, so each skill has a chance of 1 in
		// 6.
		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}	
	}

	private void startFireBallCoroutine() {
        StartCoroutine("magicFireBallCoroutine");
	}

	/// <summary>
	/// The same projectile and sound as the fireball shooter, spawned at the parent position.
	/// </summary>
	public void createMagicFireBall() {
			ParticleSystem fireballParticle = Game.GetPooledObjectFireBallMonster();
			fireballParticle.gameObject.GetComponent<Bullet>().playerObj = gameObject;
			fireballParticle.transform.position = gameObject.transform.parent.position;
			fireballParticle.gameObject.SetActive(true);
			audio.PlayOneShot(Game._shootFireBallSnd, .5f);
	}

	private IEnumerator magicFireBallCoroutine() {
        int bulletCount = 20;
		for (int i = 0; i < bulletCount; i++) {
			createMagicFireBall ();
			yield return new WaitForSeconds(.3f);
		}
	}

    private void activateMadKingMeteor() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);

		// A shower starts at once and then every 8 s: 1 s of warning, then 40 meteors 0.1 s apart,
		// about 5 s in all.
		InvokeRepeating("startMeteorCoroutine",0,8);
		Invoke ("deactivateMadKingMeteor", bossMadKingSkillInterval);
	}

	private void deactivateMadKingMeteor() {
        bossFeverFx.Stop();
        CancelInvoke("startMeteorCoroutine");

		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}	
	}

	private void startMeteorCoroutine() {
       StartCoroutine("magicMeteorFireBallCoroutine");
	}
	
	public void createMagicMeteorFireBall() {

		// Meteors start at height 10 with an x anywhere from 0 to 20 in world units, regardless of
		// where the knights are.
		float randValX = UnityEngine.Random.Range(0f,20f);
		float valY = 10;
		
		ParticleSystem meteorFireballParticle = Game.GetPooledObjectMonsterMeteor();
		meteorFireballParticle.gameObject.GetComponent<BulletMonsterMeteor>().playerObj = gameObject;
		meteorFireballParticle.transform.position = new Vector3(randValX,valY,1);
		meteorFireballParticle.gameObject.SetActive(true);
		audio.PlayOneShot(Game._shootFireBallSnd, 1.5f);	
	}

	private IEnumerator magicMeteorFireBallCoroutine() {

		audio.PlayOneShot(Game._meteorSnd,1.0f);

		yield return new WaitForSeconds(1);

		int bulletCount = 40;
		for (int i = 0; i < bulletCount; i++) {
			createMagicMeteorFireBall();
			yield return new WaitForSeconds(.1f);
		}

	}

	private void activateMadKingBolt() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);

		// Volleys come every 2 s. Each lasts boltEnemyArraySize times 0.2 s, so with 10 slots the
		// volleys run back to back.
		InvokeRepeating("findEnemyInRanageAndMadKingBolt", 0, 2.0f);
		Invoke ("deactivateMadKingBolt", bossMadKingSkillInterval );
	}
	
	private void deactivateMadKingBolt() {
		bossFeverFx.Stop ();
		CancelInvoke("findEnemyInRanageAndMadKingBolt");

		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}	 
	}
    /// <summary>
    /// Fills and shuffles the slots the same way as findEnemyInRanageAndBolt, then hands them to
    /// the Mad King's bolt coroutine.
    /// </summary>
    public void findEnemyInRanageAndMadKingBolt() {
		boltEnemys = new GameObject[boltEnemyArraySize];

        Vector2 center = (Vector2)GameObject.Find(currentGridPosition.x + "," + currentGridPosition.y).transform.position;
        float radius = 6;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Player"));

        int i = 0;
        int arrSize = 0;
        while (i < hitColliders.Length) {
            if (hitColliders[i].gameObject.tag == "player1" || hitColliders[i].gameObject.tag == "player2" || hitColliders[i].gameObject.tag == "player3") {

				boltEnemys[arrSize] = hitColliders[i].gameObject;
                arrSize++;
                if (arrSize >= boltEnemyArraySize) {
                    break;
                }
            }
            i++;
            if (hitColliders.Length != 0 && hitColliders.Length < boltEnemys.Length && i >= hitColliders.Length && arrSize > 0) {
                i = 0;
            }
        }

		for(int k = 0; k < boltEnemys.Length; k++) {
			GameObject temp = boltEnemys[k];
			int randomIndex = UnityEngine.Random.Range(k, boltEnemys.Length);
			boltEnemys[k] = boltEnemys[randomIndex];
			boltEnemys[randomIndex] = temp;
		}

        StartCoroutine("magicMadKingBoltCoroutine");
    }

    /// <summary>
    /// Has the same 0.2 s per slot timing as magicBoltCoroutine, but draws the Mad King's bolts.
    /// </summary>
    private IEnumerator magicMadKingBoltCoroutine() {

		audio.PlayOneShot(Game._thuderSnd, 5.5f);

		int bulletCount = boltEnemys.Length;

        for (int i = 0; i < bulletCount; i++) {
			GameObject boltEnemy = boltEnemys[i];
			createMagicMadKingBolt(boltEnemy);
			yield return new WaitForSeconds(.1f);
			if(boltEnemy != null) {
				boltEnemy.gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor,gameObject,criticalHitProbability, criticalHitDamageRatio);
			}
            yield return new WaitForSeconds(.1f);
        }
    }

    /// <summary>
    /// Works like createMagicBolt, but with a wider trunk and some chaos in the bolt's shape.
    /// </summary>
    public void createMagicMadKingBolt(GameObject objEnemy) {
        if (objEnemy != null) {
			anim.SetBool("attack",true);
			
			Vector3 mouthPoint;
			Vector3 boltEnd = objEnemy.transform.position;
			
			if (faceright) {
				mouthPoint = leftFaceMouthPoint.transform.position;
			} else {
				mouthPoint = rightFaceMouthPoint.transform.position;
			}

			Game.GetComponent<CallBolt>().start = mouthPoint;
            Game.GetComponent<CallBolt>().end = boltEnd;
            Game.GetComponent<CallBolt>().myLightningTintColor = Color.white;
            Game.GetComponent<CallBolt>().myGlowTintColor = Color.red;
            Game.GetComponent<CallBolt>().trunkWidth = 0.40861f;
            Game.GetComponent<CallBolt>().chaosFactor = 0.1682541f;  
            Game.GetComponent<CallBolt>().glowIntensity = 0.123651f;
            Game.GetComponent<CallBolt>().CallLightning();

            int x = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
            int y = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;
            string str = String.Format("{0:G},{1:G}", x, y);


            if (UnityEngine.Random.Range(0, 2) == 0) {
                DisplayExplosionFX(str);
            } else {
                DisplayExplosionTextFX(str);
            }            
        }
	}

	private void activateMadKingThunderBolt() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);

		// A storm starts at once and then every 5 s: 2 s of warning, then 25 strikes 0.15 s apart,
		// about 5.75 s in all, so storms overlap.
		InvokeRepeating("startMadKingThunderBoltCoroutine",0,5);
		Invoke ("deactivateMadKingThunderBolt",bossMadKingSkillInterval);
	}
	
	private void deactivateMadKingThunderBolt() {
		bossFeverFx.Stop ();
		CancelInvoke("startMadKingThunderBoltCoroutine");
	
		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}
	}

	private void startMadKingThunderBoltCoroutine() {
        StartCoroutine("magicThunderBoltCoroutine");
	}

	public void createMagicThunderBolt(GameObject objEnemy) {
        if (objEnemy != null) {
			// Strikes fall from height 10, at a random x between -6 and 6, onto the knight's
			// position.
			float valX = UnityEngine.Random.Range(-6f,6f);
			float valY = 10;
			float valZ = 0;
			Vector3 boltStart = new Vector3(valX,valY,valZ);
				
			Vector3 boltEnd = objEnemy.transform.position;
			
			Game.GetComponent<CallBolt>().start = boltStart;
            Game.GetComponent<CallBolt>().end = boltEnd;
            Game.GetComponent<CallBolt>().myLightningTintColor = Color.white;
            Game.GetComponent<CallBolt>().myGlowTintColor = Color.red;
            Game.GetComponent<CallBolt>().trunkWidth = 0.64861f;
            Game.GetComponent<CallBolt>().chaosFactor = 0.1682541f;
            Game.GetComponent<CallBolt>().glowIntensity = 0.223651f;
            Game.GetComponent<CallBolt>().CallLightning();

            int x = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.x;
            int y = objEnemy.GetComponent<PlayerAStar>().currentGridPosition.y;
            string str = String.Format("{0:G},{1:G}", x, y);


            if (UnityEngine.Random.Range(0, 2) == 0) {
                DisplayExplosionFX(str);
            } else {
                DisplayExplosionTextFX(str);
            }
        }
    }

    private IEnumerator magicThunderBoltCoroutine() {
		Game.thunderBgFX.Play ();
		audio.PlayOneShot(Game._thuderSnd, 5.5f);

		yield return new WaitForSeconds(2); //thunder start to striking target

        int bulletCount = 25;
		
		GameObject[] enemys  = new GameObject[3];
		int enemyIndex = 0;

		// FindGameObjectsWithTag returns an array and never null, so all three slots are filled.
		// An absent knight leaves a null slot, which createMagicThunderBolt and the damage step
		// skip.
		if(GameObject.FindGameObjectsWithTag("player1") != null) {
			enemys[enemyIndex] = GameObject.FindGameObjectWithTag("player1");
			enemyIndex++;
		}
		
		if(GameObject.FindGameObjectsWithTag("player2") != null) {
			enemys[enemyIndex] = GameObject.FindGameObjectWithTag("player2");
			enemyIndex++;
		}
		
		if(GameObject.FindGameObjectsWithTag("player3") != null) {
			enemys[enemyIndex] = GameObject.FindGameObjectWithTag("player3");
			enemyIndex++;
		}
	
		if(enemys.Length != 0) { // enemy length != 0
		
			for(int k = 0; k < enemys.Length; k++) {
				GameObject temp = enemys[k];
				int randomIndex = UnityEngine.Random.Range(k, enemys.Length);
				enemys[k] = enemys[randomIndex];
				enemys[randomIndex] = temp;
			} //set random knights to be targeted
			
			int currentEnemyIndex = 0;
			
			// 25 strikes cycle through the three shuffled slots.
			for (int i = 0; i < bulletCount; i++) {
				GameObject boltEnemy = enemys[currentEnemyIndex];
				// Example: after the shuffle, strikes go to slots 0, 1, 2, 0, 1 and so on, so the
				// slots get 9, 8 and 8 of the 25 strikes.
				currentEnemyIndex ++;
				if(currentEnemyIndex >= enemys.Length) {
					currentEnemyIndex = 0; 
				}
				
				createMagicThunderBolt(boltEnemy);
				
				yield return new WaitForSeconds(.1f);
				if(boltEnemy != null) {
					boltEnemy.gameObject.GetComponent<PlayerAStar>().reducePower(hitFactor,gameObject,criticalHitProbability, criticalHitDamageRatio);
				}
				
				yield return new WaitForSeconds(.05f);
			}
			// The background effect stops only after the last strike.
			Game.thunderBgFX.Stop ();
		} //if there is no target, then skip thunder

	} // end iterator

    private void activateMadKingIceBall() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);

		// Bursts of 10 ice balls, 0.3 s apart and 3 s long, start at once and then every 5 s.
		InvokeRepeating("startIceBallCoroutine",0,5);
		Invoke ("deactivateMadKingIceBall", bossMadKingSkillInterval);
	}

	private void deactivateMadKingIceBall() {
		bossFeverFx.Stop ();
        CancelInvoke("startIceBallCoroutine");
		
		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}	
	}

	private void startIceBallCoroutine() {
       StartCoroutine("magicIceBallCoroutine");
	}
	
	public void createMagicIceBall() {

		GameObject monster = this.gameObject;
		
		ParticleSystem iceballParticle = Game.GetPooledObjectMonsterIceBall();
		iceballParticle.transform.position = monster.transform.parent.position;
		iceballParticle.gameObject.GetComponent<BulletMonsterIce>().playerObj = gameObject;
		iceballParticle.gameObject.SetActive(true);
		audio.PlayOneShot(Game._shooticeBallSnd, 1.5f);
	}

	private IEnumerator magicIceBallCoroutine() {
        int bulletCount = 10;
		for (int i = 0; i < bulletCount; i++) {
			createMagicIceBall ();
			yield return new WaitForSeconds(.3f);
		}
	}
	
	private void activateMadKingIceStorm() {
		bossFeverFx.Play ();
        audio.PlayOneShot(Game._bossSkillSnd, 1.5f);

		// Storms start at once and then every 5 s: 1 s of warning, then 10 blasts 0.1 s apart.
		InvokeRepeating("startIceStormCoroutine",0,5);
		Invoke ("deactivateMadKingIceStorm", bossMadKingSkillInterval);
	}

	private void deactivateMadKingIceStorm() {
		bossFeverFx.Stop ();
        CancelInvoke("startIceStormCoroutine");
		
		int randomNum = UnityEngine.Random.Range(1,7);
		switch(randomNum) {
		case 1:
			Invoke ("activateMadKingFireBall",bossMadKingSkillInterval);
			break;
		case 2:
			Invoke("activateMadKingMeteor", bossMadKingSkillInterval);
			break;
		case 3:
			Invoke ("activateMadKingBolt",bossMadKingSkillInterval);
			break;
		case 4:
			Invoke("activateMadKingThunderBolt", bossMadKingSkillInterval);
			break;
		case 5:
			Invoke("activateMadKingIceBall", bossMadKingSkillInterval);
			break;
		case 6:
			Invoke("activateMadKingIceStorm", bossMadKingSkillInterval);
			break;
		default:
			Debug.Log("No MadKing Skill");
			break;
		}	
	}

	private void startIceStormCoroutine() {
        StartCoroutine("magicIceStormCoroutine");
	}

	public void createMagicIceStorm() {

		audio.PlayOneShot(Game._iceStormExplosionSnd, 1.5f);
		
		// Blast effects land at random points, with x from -5 to 5 and y from -8 to 10.
		float valX = UnityEngine.Random.Range(-5f,5f);
		float valY = UnityEngine.Random.Range(-8f,10f);
		
		
		ParticleSystem icestormExpolosion = Game.GetPooledObjectIceStorm();

		icestormExpolosion.transform.position = new Vector3(valX,valY,1);
		icestormExpolosion.gameObject.SetActive(true);

		Vector2 center = (Vector2)icestormExpolosion.transform.position;
        // With radius 50 this covers any knight in the level, so every knight not already frozen
        // is frozen.
        float radius = 50;
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll(center, radius, 1 << LayerMask.NameToLayer("Player"));

        for (int i = 0; i < hitColliders.Length; i++) {
			// A knight that is already frozen is skipped. Setting isFreezing first means the later
			// blasts of the same storm also pass over it.
			if ((hitColliders[i].gameObject.tag == "player1" && !hitColliders[i].gameObject.GetComponent<PlayerAStar>().isFreezing)
                || (hitColliders[i].gameObject.tag == "player2" && !hitColliders[i].gameObject.GetComponent<PlayerAStar>().isFreezing)
                || (hitColliders[i].gameObject.tag == "player3" && !hitColliders[i].gameObject.GetComponent<PlayerAStar>().isFreezing)) {

				hitColliders[i].gameObject.GetComponent<PlayerAStar>().isFreezing = true;
				hitColliders[i].gameObject.GetComponent<PlayerAStar>().activateFreezing(gameObject,freezingTime);
			}
        }


	}

	private IEnumerator magicIceStormCoroutine() {
		Game.iceStormBgFX.Play ();
		audio.PlayOneShot(Game._iceStormSnd, 3.5f);

		yield return new WaitForSeconds(1);

        int bulletCount = 10;
		for (int i = 0; i < bulletCount; i++) {
			createMagicIceStorm();
			
			yield return new WaitForSeconds(.1f);
		}
		
		Game.iceStormBgFX.Stop ();
	}

    /// <summary>
    /// An A* solver whose heuristic is selected by GameManager.distance. Neighbour cost uses the
    /// same formula, so the choice also changes the path costs.
    /// </summary>
    public class MySolver<TPathNode, TUserContext> : SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext> {

        public MySolver(TPathNode[,] inGrid) : base(inGrid) {
        }

        protected override Double Heuristic(PathNode inStart, PathNode inEnd) {
            // GameManager.distance is static, so one setting applies to every monster's search.
            int formula = GameManager.distance;
            int dx = Math.Abs(inStart.X - inEnd.X);
            int dy = Math.Abs(inStart.Y - inEnd.Y);

            if (formula == 0) {
                // Example: dx 3 and dy 4 give 5.
                return Math.Sqrt(dx * dx + dy * dy);
            }
            if (formula == 1) {
                // Example: dx 3 and dy 4 give 25.
                return (dx * dx + dy * dy);
            }
            if (formula == 2) {
                // Formula 2 gives 0 for straight moves, so plain horizontal and vertical steps
                // cost nothing.
                return Math.Min(dx, dy);
            }
            if (formula == 3) {
                // Example: dx 3 and dy 4 give 12 + 7 = 19.
                return (dx * dy) + (dx + dy);
            }

            // Manhattan
            return Math.Abs(inStart.X - inEnd.X) + Math.Abs(inStart.Y - inEnd.Y);
        }

        /// <summary>
        /// Step costs use the same formula as the estimate. Example: a diagonal neighbour costs
        /// 1.41, 2, 1, 3 or 2 under formulas 0, 1, 2, 3 and the default, while a straight step
        /// costs 0 under formula 2 and 1 under the others.
        /// </summary>
        protected override Double NeighborDistance(PathNode inStart, PathNode inEnd) {
            return Heuristic(inStart, inEnd);
        }
    }
}
