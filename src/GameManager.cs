/*
 * Declares the shared state of the GameManager MonoBehaviour, and nothing else: no methods. It
 * holds currency amounts, progress flags and counters, wave, gate and portal data, object pools
 * with their prototype objects, and references to UI, audio, sprites and scene objects. Public
 * instance fields are serialized by Unity, so the values saved in the scene replace the C#
 * defaults when the component loads. Private and static fields are not serialized and start from
 * their defaults, which are zero, false or null.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// ObscuredInt keeps its value encoded in memory and converts implicitly to and from int. These
	/// four amounts can therefore be used in int arithmetic, while the plain number is not stored
	/// as-is in memory.
	/// </summary>
	public ObscuredInt oriGold;
	public ObscuredInt oriGem;
	public ObscuredInt resultGold;
	public ObscuredInt resultGem;

	public Text tempText;



	/// <summary>
	/// Header only draws a label above the next field in the Inspector and has no effect at
	/// runtime. The five continental flags are independent bools, so any combination can be set,
	/// including all false or several true.
	/// </summary>
	[Header("Continental Kinds")]
	public bool isContinental1;
	public bool isContinental2;
	public bool isContinental3;
	public bool isContinental4;
	public bool isContinental5;

	/// <summary>
	/// Three independent flags. Nothing in their declarations ties them to the per-knight counts
	/// further down.
	/// </summary>
	[Header("Spawn Knights")]
	public bool isKnight1;
	public bool isKnight2;
	public bool isKnight3;

	/// <summary>
	/// Twelve independent help flags sit under this one label. The blank line that splits them into
	/// two groups of six is only layout.
	/// </summary>
	[Header("Help window")]
	public bool isHelpTurn;
	public bool isHelpSpring;
	public bool isHelpTrain;
	public bool isHelpElevator;
	public bool isHelpPortal;
	public bool isHelpSpike;

	public bool isHelpSmallMon;
	public bool isHelpMagicMon;
	public bool isHelpShooterMon;
	public bool isHelpWeakPoison;
	public bool isHelpStrongPoison;
	public bool isHelpBossSkill;

	/// <summary>
	/// Plain ints with no declared relation between knightSumCount, originKnightSumCount and the
	/// three per-knight counts. Any sum rule among them is kept only by the code that assigns them,
	/// and nothing stops a value from going negative.
	/// </summary>
	[Header("Knights Settings")]
	public int knightSumCount;
	public int originKnightSumCount;
	public int knight1Count;
	public int knight2Count;
	public int knight3Count;
	/// <summary>
	/// Separate bools, so game over and stage clear can both be true at the same moment unless
	/// assigning code prevents it.
	/// </summary>
	public bool isGameOver;
	public bool isStageClear;

	public int totalMonsterCount;
	public int totalWavingCount;
	public bool isFinshedWaves;

	/// <summary>
	/// Not initialized here. Whether it is null at start depends on Unity being able to serialize
	/// Enemy.
	/// </summary>
	public List<Enemy> enemiesWave;
	public Mobs mobs;

	[Header("Spawn Manager")]
	public SpawnManager[] spawnList;

	/// <summary>
	/// Ten start/end pairs held as separate fields rather than an array, so a gate cannot be picked
	/// by an index. Vector2 stores floats.
	/// </summary>
	[Header("Wave Start Gate Position")]
	public Vector2 gate1StartPosition;
	public Vector2 gate1EndPosition;

	public Vector2 gate2StartPosition;
	public Vector2 gate2EndPosition;

	public Vector2 gate3StartPosition;
	public Vector2 gate3EndPosition;

	public Vector2 gate4StartPosition;
	public Vector2 gate4EndPosition;

	public Vector2 gate5StartPosition;
	public Vector2 gate5EndPosition;

	public Vector2 gate6StartPosition;
	public Vector2 gate6EndPosition;

	public Vector2 gate7StartPosition;
	public Vector2 gate7EndPosition;

	public Vector2 gate8StartPosition;
	public Vector2 gate8EndPosition;

	public Vector2 gate9StartPosition;
	public Vector2 gate9EndPosition;

	public Vector2 gate10StartPosition;
	public Vector2 gate10EndPosition;

	public GameObject monsterGate;



	/// <summary>
	/// Three start/end pairs in the same separate-field layout as the gates, one pair per player
	/// slot.
	/// </summary>
	[Header("Player Start Grid Position")]
	public Vector2 player1StartPosition;
	public Vector2 player1EndPosition;
	public Vector2 player2StartPosition;
	public Vector2 player2EndPosition;
	public Vector2 player3StartPosition;
	public Vector2 player3EndPosition;

	[Header("GUIs")]
	public GameObject guiVictoryBtnFreeCoinManagement;
	public GameObject guiVictory;
	public GameObject guiDefeat;
	public GameObject guiPause;
	public GameObject guiItemShop;
	public GameObject guiUpgrade;
	public GameObject guiFreeCoin;
	public GameObject guiHelp;

	/// <summary>
	/// Forty prefab slots from mob01 to mob40, as separate fields. Any slot left empty in the
	/// Inspector is null.
	/// </summary>
	[Header("Monsters")]
	public GameObject mob01;
	public GameObject mob02;
	public GameObject mob03;
	public GameObject mob04;
	public GameObject mob05;
	public GameObject mob06;
	public GameObject mob07;
	public GameObject mob08;
	public GameObject mob09;
	public GameObject mob10;
	public GameObject mob11;
	public GameObject mob12;
	public GameObject mob13;
	public GameObject mob14;
	public GameObject mob15;
	public GameObject mob16;
	public GameObject mob17;
	public GameObject mob18;
	public GameObject mob19;
	public GameObject mob20;
	public GameObject mob21;
	public GameObject mob22;
	public GameObject mob23;
	public GameObject mob24;
	public GameObject mob25;
	public GameObject mob26;
	public GameObject mob27;
	public GameObject mob28;
	public GameObject mob29;
	public GameObject mob30;
	public GameObject mob31;
	public GameObject mob32;
	public GameObject mob33;
	public GameObject mob34;
	public GameObject mob35;
	public GameObject mob36;
	public GameObject mob37;
	public GameObject mob38;
	public GameObject mob39;
	public GameObject mob40;


	public float waitTimeWaveList;




	/// <summary>
	/// One more start/end Vector2 pair, stored as floats like the gate and player pairs.
	/// </summary>
	public Vector2 gameStartGridPosition;
	public Vector2 gameEndGridPosition;

	public GameObject selectedKnight;
	public GameObject prevSelectedKnight;

	[Header("Sounds")]
	private AudioSource audio;
	private AudioSource audioBGM;

	public GameObject breathSndObject;
	/// <summary>
	/// Every AudioClip slot is independent and is null if left unassigned in the Inspector.
	/// </summary>
	public AudioClip _swordSnd1;
	public AudioClip _swordSnd2;
	public AudioClip _swordSnd3;
	public AudioClip _swordSnd4;
	public AudioClip _swordSnd5;
	public AudioClip _bossSkillSnd;
	public AudioClip _bossDuckBreathSkillSnd;
	public AudioClip _monsterAttackSnd1;
	public AudioClip _monsterAttackSnd2;
	public AudioClip _monsterAttackSnd3;
	public AudioClip _criticalHumanSnd1;
	public AudioClip _criticalHumanSnd2;
	public AudioClip _criticalHumanSnd3;
	public AudioClip _criticalMonsterSnd1;
	public AudioClip _criticalMonsterSnd2;
	public AudioClip _criticalMonsterSnd3;

	/// <summary>
	/// Thirty-one numbered voice clips held as separate fields, so none of them can be selected by
	/// an index.
	/// </summary>
	public AudioClip _humanVoiceSnd1;
	public AudioClip _humanVoiceSnd2;
	public AudioClip _humanVoiceSnd3;
	public AudioClip _humanVoiceSnd4;
	public AudioClip _humanVoiceSnd5;
	public AudioClip _humanVoiceSnd6;
	public AudioClip _humanVoiceSnd7;
	public AudioClip _humanVoiceSnd8;
	public AudioClip _humanVoiceSnd9;
	public AudioClip _humanVoiceSnd10;

	public AudioClip _humanVoiceSnd11;
	public AudioClip _humanVoiceSnd12;
	public AudioClip _humanVoiceSnd13;
	public AudioClip _humanVoiceSnd14;
	public AudioClip _humanVoiceSnd15;
	public AudioClip _humanVoiceSnd16;
	public AudioClip _humanVoiceSnd17;
	public AudioClip _humanVoiceSnd18;
	public AudioClip _humanVoiceSnd19;
	public AudioClip _humanVoiceSnd20;

	public AudioClip _humanVoiceSnd21;
	public AudioClip _humanVoiceSnd22;
	public AudioClip _humanVoiceSnd23;
	public AudioClip _humanVoiceSnd24;
	public AudioClip _humanVoiceSnd25;
	public AudioClip _humanVoiceSnd26;
	public AudioClip _humanVoiceSnd27;
	public AudioClip _humanVoiceSnd28;
	public AudioClip _humanVoiceSnd29;
	public AudioClip _humanVoiceSnd30;
	public AudioClip _humanVoiceSnd31;


	/// <summary>
	/// Thirty-two numbered clips, followed by a die clip and three hit clips, all as separate
	/// fields.
	/// </summary>
	public AudioClip _femaleVoiceSnd1;
	public AudioClip _femaleVoiceSnd2;
	public AudioClip _femaleVoiceSnd3;
	public AudioClip _femaleVoiceSnd4;
	public AudioClip _femaleVoiceSnd5;
	public AudioClip _femaleVoiceSnd6;
	public AudioClip _femaleVoiceSnd7;
	public AudioClip _femaleVoiceSnd8;
	public AudioClip _femaleVoiceSnd9;
	public AudioClip _femaleVoiceSnd10;

	public AudioClip _femaleVoiceSnd11;
	public AudioClip _femaleVoiceSnd12;
	public AudioClip _femaleVoiceSnd13;
	public AudioClip _femaleVoiceSnd14;
	public AudioClip _femaleVoiceSnd15;
	public AudioClip _femaleVoiceSnd16;
	public AudioClip _femaleVoiceSnd17;
	public AudioClip _femaleVoiceSnd18;
	public AudioClip _femaleVoiceSnd19;
	public AudioClip _femaleVoiceSnd20;

	public AudioClip _femaleVoiceSnd21;
	public AudioClip _femaleVoiceSnd22;
	public AudioClip _femaleVoiceSnd23;
	public AudioClip _femaleVoiceSnd24;
	public AudioClip _femaleVoiceSnd25;
	public AudioClip _femaleVoiceSnd26;
	public AudioClip _femaleVoiceSnd27;
	public AudioClip _femaleVoiceSnd28;
	public AudioClip _femaleVoiceSnd29;
	public AudioClip _femaleVoiceSnd30;

	public AudioClip _femaleVoiceSnd31;
	public AudioClip _femaleVoiceSnd32;

	public AudioClip _femaleVoiceSndDie;

	public AudioClip _femaleVoiceSndHit1;
	public AudioClip _femaleVoiceSndHit2;
	public AudioClip _femaleVoiceSndHit3;


	public AudioClip _humanVoiceArghSnd;
	public AudioClip _recoverMagic;



	public AudioClip _humanDieSnd;
	public AudioClip _monsterDieSnd;

	public AudioClip _explosionSnd1;
	public AudioClip _explosionSnd2;
	public AudioClip _explosionSnd3;
	public AudioClip _thuderSnd;
	public AudioClip _meteorSnd;
	public AudioClip _iceStormSnd;
	public AudioClip _iceStormExplosionSnd;
	public AudioClip _shootSnd;
	public AudioClip _shootFireBallSnd;
	public AudioClip _shooticeBallSnd;
	public AudioClip _shootHitSnd;

	public AudioClip _springSnd;
	public AudioClip _trainSnd;
	public AudioClip _portalSnd;
	public AudioClip _buttonSnd;
	public AudioClip _setUpItemSnd;
	public AudioClip _errorSnd;

	public AudioClip _trapSnd;

	public AudioClip _timeFrozenSnd;
	public AudioClip _portionSnd;

	public AudioClip _gameClearSnd;
	public AudioClip _gameOverSnd;

	public AudioClip _coinSnd;
	public AudioClip _coinIncrease;
	public AudioClip _gemSnd;

	public AudioClip _monsterGrowlSnd;


	/// <summary>
	/// Ten wave counters here and ten start buttons below, the same count as the gate pairs. The
	/// numbering matches by name only, and no field links counter N to button N or to gate N.
	/// </summary>
	public Text stateText;
	public Text waveCountText1;
	public Text waveCountText2;
	public Text waveCountText3;
	public Text waveCountText4;
	public Text waveCountText5;
	public Text waveCountText6;
	public Text waveCountText7;
	public Text waveCountText8;
	public Text waveCountText9;
	public Text waveCountText10;

	public Button btnWaveStart1;
	public Button btnWaveStart2;
	public Button btnWaveStart3;
	public Button btnWaveStart4;
	public Button btnWaveStart5;
	public Button btnWaveStart6;
	public Button btnWaveStart7;
	public Button btnWaveStart8;
	public Button btnWaveStart9;
	public Button btnWaveStart10;

	[Header("GUI Settings")]
	public Text waveText;
	public Text goldText;
	public Text gemText;

	public GameObject BGM;

	//Object Poolings
	public bool willGrowCoinGameObject;
	/// <summary>
	/// Each pool is a List declared right after a willGrow bool with the matching name. These lists
	/// hold UnityEngine objects, so Unity serializes them, and a scene instance starts with the
	/// entries saved in the Inspector, or with an empty list if there are none.
	/// </summary>
	public List<GameObject> CoinGameObjectPooledObjects;

	public bool willGrowGemGameObject;
	public List<GameObject> GemGameObjectPooledObjects;

	public bool willGrowDamageGUIText;
	/// <summary>
	/// This pool holds UI Text components rather than GameObjects. Its entries are reached as
	/// components, and their GameObjects are reached through them.
	/// </summary>
	public List<Text> DamageGUITextPooledObjects;

	public bool willGrowNormalFXKnight;
	public List<ParticleSystem> NormalFXKnightPooledObjects;

	public bool willGrowCriticalFXKnight;
	public List<ParticleSystem> CriticalFXKnightPooledObjects;

	public bool willGrowNormalFXMonster;
	public List<ParticleSystem> NormalFXMonsterPooledObjects;

	public bool willGrowCriticalMonster;
	public List<ParticleSystem> CriticalFXMonsterPooledObjects;

	public bool willGrowDie;
	public List<ParticleSystem> DiePooledObjects;

	public bool willGrowExplosion;
	public List<ParticleSystem> ExplosionPooledObjects;

	public bool willGrowExplosionText;
	public List<ParticleSystem> ExplosionTextPooledObjects;

	public bool willGrowFireBallKnight;
	public List<ParticleSystem> FireBallKnightPooledObjects;

	public bool willGrowFireBallDuck;
	public List<ParticleSystem> FireBallDuckPooledObjects;

	public bool willGrowMeteor;
	public List<ParticleSystem> MeteorPooledObjects;

	public bool willGrowMonsterMeteor;
	public List<ParticleSystem> MonsterMeteorPooledObjects;

	public bool willGrowFireBallMonster;
	public List<ParticleSystem> FireBallMonsterPooledObjects;

	public bool willGrowBulletExplosion;
	public List<ParticleSystem> BulletExplosionPooledObjects;

	/// <summary>
	/// Bullet and arrow pools hold GameObjects, while most effect pools around them hold
	/// ParticleSystem components.
	/// </summary>
	public bool willGrowBulletGameObject;
	public List<GameObject> BulletGameObjectPooledObjects;

	public bool willGrowArrowGameObject;
	public List<GameObject> ArrowGameObjectPooledObjects;

	public bool willGrowIceBall;
	public List<ParticleSystem> IceBallPooledObjects;

	public bool willGrowMonsterIceBall;
	public List<ParticleSystem> MonsterIceBallPooledObjects;

	public bool willGrowIceHit;
	public List<ParticleSystem> IceHitPooledObjects;

	public bool willGrowIceStorm;
	public List<ParticleSystem> IceStormPooledObjects;

	/// <summary>
	/// The ice stone pool holds GameObjects, unlike the ice effect pools above it.
	/// </summary>
	public bool willGrowIceStone;
	public List<GameObject> IceStonePooledObjects;

	public bool willGrowSpawnFX;
	public List<ParticleSystem> SpawnFXPooledObjects;

	public bool willGrowStun;
	public List<ParticleSystem> StunFXPooledObjects;

	//Boss Skill
	public bool willGrowOrgeFist1;
	/// <summary>
	/// Boss skill pools: the five fist pools hold GameObjects, and the burst pool holds
	/// ParticleSystems.
	/// </summary>
	public List<GameObject> OrgeFist1PooledObjects;

	public bool willGrowOrgeFist2;
	public List<GameObject> OrgeFist2PooledObjects;

	public bool willGrowOrgeFist3;
	public List<GameObject> OrgeFist3PooledObjects;

	public bool willGrowOrgeGoldFist1;
	public List<GameObject> OrgeGoldFist1PooledObjects;

	public bool willGrowOrgeGoldFist2;
	public List<GameObject> OrgeGoldFist2PooledObjects;

	public bool willGrowExplosionBurst;
	public List<ParticleSystem> ExplosionBurstPooledObjects;



	//Pooling objects Info
	[Header("Pooling Objects")]
	public GameObject coinGameObject;
	public GameObject gemGameObject;

	/// <summary>
	/// As a UI Text, this renders only while it sits under a Canvas.
	/// </summary>
	public Text damageGUIText;

	/// <summary>
	/// Particle prototypes that sit beside the pool lists of the same element type declared above.
	/// </summary>
	public ParticleSystem normalFxKnight;
	public ParticleSystem criticalFxKnight;
	public ParticleSystem normalFxMonster;
	public ParticleSystem criticalFxMonster;
	public ParticleSystem dieFx;
	public ParticleSystem explosionFX;
	public ParticleSystem explosionTextFX;
	public ParticleSystem fireBallDuckFX;
	public ParticleSystem fireBallKnightFX;
	public ParticleSystem meteorFX;
	public ParticleSystem monsterMeteorFX;
	public ParticleSystem fireBallMonsterFX;
	public ParticleSystem bulletExplosionFX;

	public GameObject orgeFist1GameObject;
	public GameObject orgeFist2GameObject;
	public GameObject orgeFist3GameObject;

	public GameObject orgeGoldFist1GameObject;
	public GameObject orgeGoldFist2GameObject;

	public GameObject bulletGameObject;
	public GameObject arrowGameObject;

	public ParticleSystem iceBallFX;
	public ParticleSystem monsterIceBallFX;
	public ParticleSystem iceHitFX;
	public ParticleSystem iceStormFX;
	public GameObject iceStone;
	public ParticleSystem SpawnFX;

	public ParticleSystem stunFX;

	public ParticleSystem explosionBurstFX;

	/// <summary>
	/// Three background effects declared without a pool list next to them.
	/// </summary>
	public ParticleSystem meteorBgFX;
	public ParticleSystem thunderBgFX;
	public ParticleSystem iceStormBgFX;

	[Header("Settings")]
	public GameObject background;
	public GameObject skull1;
	public GameObject skull2;
	public GameObject skull3;
	public GameObject uiKnight1;
	public GameObject uiKnight2;
	public GameObject uiKnight3;

	/// <summary>
	/// Three bar pairs, each a base object plus a green object, numbered to match the three knight
	/// slots.
	/// </summary>
	public GameObject powerBar1;
	public GameObject powerBar_green1;
	public GameObject powerBar2;
	public GameObject powerBar_green2;
	public GameObject powerBar3;
	public GameObject powerBar_green3;

	public int countStone;

	/// <summary>
	/// The ten texts, ten buttons, ten sprites and ten DispItem objects that follow all use one
	/// order: Trap, Bomb, Tnt, Stone, FrostTime, Heal1, Heal2, PowerUp, Fever, Defense. They are
	/// matched by name only.
	/// </summary>
	public Text txtCountTrap;
	public Text txtCountBomb;
	public Text txtCountTnt;
	public Text txtCountStone;
	public Text txtCountFrostTime;
	public Text txtCountHeal1;
	public Text txtCountHeal2;
	public Text txtCountPowerUp;
	public Text txtCountFever;
	public Text txtCountDefense;

	public Button BtnTrap;
	public Button BtnBomb;
	public Button BtnTnt;
	public Button BtnStone;
	public Button BtnFrostTime;
	public Button BtnHeal1;
	public Button BtnHeal2;
	public Button BtnPowerUp;
	public Button BtnFever;
	public Button BtnDefense;

	public Sprite sprTrap;
	public Sprite sprBomb;
	public Sprite sprTnt;
	public Sprite sprStone;
	public Sprite sprFrostTime;
	public Sprite sprHeal1;
	public Sprite sprHeal2;
	public Sprite sprPowerUp;
	public Sprite sprFever;
	public Sprite sprDefense;

	[Header("Items FX")]
	public ParticleSystem frostTimeFX;

	/// <summary>
	/// A close object followed by one display object per item, in the same order as the item
	/// buttons.
	/// </summary>
	public GameObject btnItemClose;
	public GameObject DispItemTrap;
	public GameObject DispItemBomb;
	public GameObject DispItemTnt;
	public GameObject DispItemStone;
	public GameObject DispItemFrostTime;
	public GameObject DispItemHeal1;
	public GameObject DispItemHeal2;
	public GameObject DispItemPowerUp;
	public GameObject DispItemFever;
	public GameObject DispItemDefense;

	/// <summary>
	/// One button per knight slot. The two background sprites below give a normal state and a
	/// selected state.
	/// </summary>
	public Button BtnKnight1;
	public Button BtnKnight2;
	public Button BtnKnight3;

	public Sprite buttonbg_character;
	public Sprite buttonbg_character_selected;

	public Sprite buttonbg_skill;
	public Sprite buttonbg_skill_selected;

	/// <summary>
	/// Two small skill objects per knight, numbered knight_skill.
	/// </summary>
	public GameObject small_skill1_1;
	public GameObject small_skill1_2;

	public GameObject small_skill2_1;
	public GameObject small_skill2_2;

	public GameObject small_skill3_1;
	public GameObject small_skill3_2;

	public Sprite sprInitMagic;

	/// <summary>
	/// Two magic sprites per knight, plus sprInitMagic above as a separate sprite.
	/// </summary>
	public Sprite knight1_magic1;
	public Sprite knight1_magic2;

	public Sprite knight2_magic1;
	public Sprite knight2_magic2;

	public Sprite knight3_magic1;
	public Sprite knight3_magic2;

	/// <summary>
	/// Two magic buttons against three knights' sets of magic sprites. Nothing in these fields says
	/// which knight's set a button shows at a given time.
	/// </summary>
	public Button BtnMagic1;
	public Button BtnMagic2;


	/// <summary>
	/// Two public GameObject fields declared on one line. Both are serialized like separate
	/// declarations.
	/// </summary>
	public GameObject magic1, magic2;

	/// <summary>
	/// Two black box objects per knight, in the same knight and slot order as the disabled-magic
	/// flags below.
	/// </summary>
	public GameObject blackBox1_knight1;
	public GameObject blackBox2_knight1;

	public GameObject blackBox1_knight2;
	public GameObject blackBox2_knight2;

	public GameObject blackBox1_knight3;
	public GameObject blackBox2_knight3;

	[Header("isDisabledKnight_magic")]
	public bool isDisabledKnight1_magic1;
	/// <summary>
	/// Six independent flags, two per knight. Nothing here keeps them in step with the black box
	/// objects.
	/// </summary>
	public bool isDisabledKnight1_magic2;
	public bool isDisabledKnight2_magic1;
	public bool isDisabledKnight2_magic2;
	public bool isDisabledKnight3_magic1;
	public bool isDisabledKnight3_magic2;


	public ParticleSystem lightFX1;
	public ParticleSystem lightFX2;

	/// <summary>
	/// Private and not serialized, so each instance starts false and the Inspector cannot change
	/// it. The initializer only repeats the bool default.
	/// </summary>
	bool isOpenedItemBox = false;
	public GameObject itemBox;
	/// <summary>
	/// One icon object with two sprites for its plus and minus states.
	/// </summary>
	public GameObject plusMinusIcon;

	public Sprite sprPlus;
	public Sprite sprMinus;

	public mode gameMode;

	/// <summary>
	/// Unity does not serialize multidimensional arrays. This field is null until code builds it,
	/// and the Inspector never shows it.
	/// </summary>
	public MyPathNode[,] grid;

	public GameObject enemy;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;

	public GameObject gridBox;

	/// <summary>
	/// Serialized sizes. No declaration ties the dimensions of grid or wallMap to these values.
	/// </summary>
	public int gridWidth;
	public int gridHeight;
	public float gridSize;
	/// <summary>
	/// GUIStyle belongs to Unity's immediate-mode GUI, unlike the UI Text and Button components
	/// used by the other fields. It is serializable, so it can be edited in the Inspector.
	/// </summary>
	public GUIStyle lblStyle;


	public GameObject spikeUpGameObj;
	public GameObject trainGameObj;
	public GameObject elevatorGameObj;





	public GameObject selectedItem;

	/// <summary>
	/// Four item prefab slots that match the first four entries of the item button order.
	/// </summary>
	public GameObject trapItem;
	public GameObject bombItem;
	public GameObject tntItem;
	public GameObject stoneItem;

	public GameObject gateObj;


	[Header("Target Map Tiles")]
	public Sprite ladder_ground;
	public Sprite tile1;
	public Sprite tile2;
	public Sprite tile3;
	public GameObject btmTile;
	public Sprite rope4;

	[Header("Green Map Tiles")]
	public Sprite _spr_Green_sprBackground;
	public Sprite _spr_Green_ladder_ground;
	public Sprite _spr_Green_tile1;
	public Sprite _spr_Green_tile2;
	public Sprite _spr_Green_tile3;
	public Sprite _spr_Green_btmTile;
	public Sprite _spr_Green_rope4;

	[Header("Mine Map Tiles")]
	public Sprite _spr_Mine_sprBackground;
	public Sprite _spr_Mine_ladder_ground;
	public Sprite _spr_Mine_tile1;
	public Sprite _spr_Mine_tile2;
	public Sprite _spr_Mine_tile3;
	public Sprite _spr_Mine_btmTile;
	public Sprite _spr_Mine_rope4;

	[Header("Ice Map Tiles")]
	public Sprite _spr_Ice_sprBackground;
	public Sprite _spr_Ice_ladder_ground;
	public Sprite _spr_Ice_tile1;
	public Sprite _spr_Ice_tile2;
	public Sprite _spr_Ice_tile3;
	public Sprite _spr_Ice_btmTile;
	public Sprite _spr_Ice_rope4;

	[Header("Castle Map Tiles")]
	public Sprite _spr_Castle_sprBackground;
	/// <summary>
	/// Castle is the only theme that has a second, night background. The other themes each have one
	/// background.
	/// </summary>
	public Sprite _spr_Castle_sprBackground_Night;
	public Sprite _spr_Castle_ladder_ground;
	public Sprite _spr_Castle_tile1;
	public Sprite _spr_Castle_tile2;
	public Sprite _spr_Castle_tile3;
	public Sprite _spr_Castle_btmTile;
	public Sprite _spr_Castle_rope4;

	[Header("Sprites")]
	public Sprite ladder_unit;
	public Sprite btm_tile0;
	public Sprite btm_tile1;
	public Sprite spring_up1;
	public Sprite spring_up2;
	public Sprite spring_up3;
	public Sprite rope1;
	public Sprite rope2;
	public Sprite rope3;
	public Sprite spike_up;
	public Sprite train;
	public Sprite gateSprite;


	/// <summary>
	/// Serialized only if Wave is serializable. Otherwise it starts null and is ignored by the
	/// Inspector.
	/// </summary>
	public List<Wave> waves;
	/// <summary>
	/// Private and not serialized, so both start at 0 on every instance.
	/// </summary>
	private int adderIntervalTime;
	private int totalWaves;
	public int currentWave;
	/// <summary>
	/// Static fields are not serialized. They are shared by all GameManager instances and keep
	/// their values across scene loads until the script domain reloads. This string starts null.
	/// </summary>
	public static string distanceType;


	public int points;
	/// <summary>
	/// A static int, shared by all instances and starting at 0, with the same scene-load behavior
	/// as the other statics.
	/// </summary>
	public static int distance;

	public GameObject enemyDog;
	public GameObject enemyCar;
	public GameObject enemyMan;

	public GameObject knight1;
	public GameObject knight2;
	public GameObject knight3;


	/// <summary>
	/// Two more static counters, shared across all instances and surviving scene loads. Both start
	/// at 0.
	/// </summary>
	public static int enemyNumber;
	public static int localEnemyNumber;

	/// <summary>
	/// Ten portal cells stored as int X/Y pairs, while the gates use float Vector2 pairs.
	/// </summary>
	public int portal1X;
	public int portal1Y;

	public int portal2X;
	public int portal2Y;

	public int portal3X;
	public int portal3Y;

	public int portal4X;
	public int portal4Y;

	public int portal5X;
	public int portal5Y;

	public int portal6X;
	public int portal6Y;

	public int portal7X;
	public int portal7Y;

	public int portal8X;
	public int portal8Y;

	public int portal9X;
	public int portal9Y;

	public int portal10X;
	public int portal10Y;

	public GameObject portalGate;
	/// <summary>
	/// A multidimensional int array, so it is not serialized and stays null until code creates it.
	/// </summary>
	public int[,] wallMap;

	/// <summary>
	/// Private and not serialized, so it starts false on every instance.
	/// </summary>
	bool isButtonToggle = false;
}
