/*
 * Runs the upgrade screen for three knights. It shows the saved coin and gem totals, each stat's
 * saved level as a bar sprite, and the coin price of the next level, and it turns coin clicks into
 * saved level and stat increases. All state lives in ES2 keys. Each upgrade handler reads the
 * saved coins and level, writes back the new values, then calls updateDisplayStats so bars and
 * prices match the saved data. OnEnable must find StatManagerScript (the price arrays) and
 * UpgradeStatManager (stat values per level) before any refresh. Start picks the AudioSource that
 * every sound call here plays through.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiUpgrade : MonoBehaviour
{
	// FX 주입(코드를 통해 파티클, 폭발음, 오디오 소스, 배경 이미지) 시작 ---------------
	AudioSource audio;		//배경 소리(백그라운드 사운드)
	/// <summary>
	/// Optional scene reference. When it is null, each sound call looks up the object named
	/// "LevelManager" and uses its sounds and AudioSource instead.
	/// </summary>
	public GameManager Game;
	
	/// <summary>
	/// Played on every purchase that passes the coin check, together with the per-stat coinFX_*
	/// effect.
	/// </summary>
	public ParticleSystem currencyCoinFX;
	public ParticleSystem currencyGemFX;

	// FX 주입(코드를 통해 파티클, 폭발음, 오디오 소스, 배경 이미지) 끝 ---------------

	// 기사 선택 버튼의 이미지
	public Sprite sprKnight1_tap_off;
	/// <summary>
	/// The three on/off pairs for the knight tabs. updateDisplayStats gives the "on" sprite to the
	/// selected knight's tab and the "off" sprite to the other two.
	/// </summary>
	public Sprite sprKnight1_tap_on;
	public Sprite sprKnight2_tap_off;
	public Sprite sprKnight2_tap_on;
	public Sprite sprKnight3_tap_off;
	public Sprite sprKnight3_tap_on;

	// 버튼 Component
	public Button btnTap1;
	/// <summary>
	/// Whether these tabs are shown is set by showHideTapBtn from stage progress. Their sprites are
	/// swapped by updateDisplayStats.
	/// </summary>
	public Button btnTap2;
	public Button btnTap3;

	/// <summary>
	/// These buttons are never disabled here. A maxed stat only gets its Image tinted with
	/// maxBtnColor, and the handlers spot the maxed case by the "Max" cost text.
	/// </summary>
	public Button btnPower;
	public Button btnHitFactor;
	public Button btnAttackInterval;
	public Button btnCriticalHitProbability;
	public Button btnDecreaseCriticalHitDamageRatio;
	public Button btnMoveSpeed;
	public Button btnMagic1;
	public Button btnMagic2;

	// 해당 기사의 마법 아이콘
	public Sprite iconKnight1Magic1;
	/// <summary>
	/// Per-knight magic icons. updateDisplayStats copies the selected knight's pair into iconMagic1
	/// and iconMagic2.
	/// </summary>
	public Sprite iconKnight1Magic2;
	public Sprite iconKnight2Magic1;
	public Sprite iconKnight2Magic2;
	public Sprite iconKnight3Magic1;
	public Sprite iconKnight3Magic2;

	// 마법 아이콘 이미지 
	public GameObject iconMagic1;
	/// <summary>
	/// Needs an Image component, since updateDisplayStats sets its sprite.
	/// </summary>
	public GameObject iconMagic2;
	
	/// <summary>
	/// The gem and gold counts are reloaded from ES2 on each refresh. They are also written into
	/// the scene objects named "Text_gem" and "Text_coin".
	/// </summary>
	public Text currentGems;
	public Text currentGolds;
	/// <summary>
	/// Titles are picked by system language in updateDisplayStats. Korean, Japanese and all three
	/// Chinese variants get their own text; any other language gets English.
	/// </summary>
	public Text magic1Title;
	public Text magic1Detail;
	public Text magic2Title;
	public Text magic2Detail;


	// 업그레이드 스탯바들
	public GameObject barPower;
	/// <summary>
	/// Each bar object needs an Image, because setBarSprite replaces that Image's sprite with the
	/// one for the stat's level.
	/// </summary>
	public GameObject barHitFactor;
	public GameObject barAttackInterval;
	public GameObject barCriticalHitProbability;
	public GameObject barDecreaseCriticalHitDamageRatio;
	public GameObject barMoveSpeed;
	public GameObject barMagic1;
	public GameObject barMagic2;

	/// <summary>
	/// sprBar0 to sprBar16 give one sprite per level from 0 up to maxLevel, and setBarSprite picks
	/// one by level number.
	/// </summary>
	public Sprite sprBar0;	// 바에 레벨 표시가 하나도 없는 스프라이트. 맨 밑에 띠는 둥글지 않아야 한다.
	public Sprite sprBar1;
	public Sprite sprBar2;
	public Sprite sprBar3;
	public Sprite sprBar4;
	public Sprite sprBar5;
	public Sprite sprBar6;
	public Sprite sprBar7;
	public Sprite sprBar8;
	public Sprite sprBar9;
	public Sprite sprBar10;
	public Sprite sprBar11;
	public Sprite sprBar12;
	public Sprite sprBar13;
	public Sprite sprBar14;
	public Sprite sprBar15;
	public Sprite sprBar16;	// 바에 레벨 표시가 16칸 캉캉 차 있음.

	/// <summary>
	/// A level equal to or above this counts as maxed. Prices are only read for levels 0 to 15, so
	/// each cost array needs 16 entries. Bar sprites exist up to level 16.
	/// </summary>
	int maxLevel = 16;

	/// <summary>
	/// Found in OnEnable on the object named "StatManager". Its cost arrays (costPower,
	/// costHitFactor, and so on) are indexed by the current level and give the price of the next
	/// level.
	/// </summary>
	StatManagerScript script;
	/// <summary>
	/// Taken from this same GameObject in OnEnable. Given a knight number and the new level, it
	/// returns the stat values that the upgrade handlers save.
	/// </summary>
	UpgradeStatManager upgradeStatManagerScript;

	/// <summary>
	/// Valid values are 1 to 3. updateDisplayStats stores the value it is given, and the upgrade
	/// handlers branch on it. Any other value falls to the default cases, which only log.
	/// </summary>
	public int selectedKnightNumber = 1;
	/// <summary>
	/// Each text holds either a whole number or "Max". The upgrade handlers parse this text to get
	/// the price they charge, so updateDisplayStats must run before any upgrade click.
	/// </summary>
	public Text costTextPower;
	public Text costTextHitFactor;
	public Text costTextAttackInterval;
	public Text costTextCriticalHitProbability;
	public Text costTextDecreaseCriticalHitDamageRatio;
	public Text costTextMoveSpeed;
	public Text costTextMagic1;
	public Text costTextMagic2;
	

	/// <summary>
	/// A dark grey tint for buttons whose stat has reached maxLevel. White restores them.
	/// </summary>
	Color maxBtnColor = new Color( 0.3f, 0.3f, 0.3f, 1.0f );

	// 증가량 FX
	public GameObject lightsFX_power;
	/// <summary>
	/// Each of these holds child objects named "light" plus a level number. playIncrementFX plays
	/// the ParticleSystem on the child that matches the new level.
	/// </summary>
	public GameObject lightsFX_hitFactor;
	public GameObject lightsFX_attackInterval;
	public GameObject lightsFX_criticalHitProbability;
	public GameObject lightsFX_decreaseCriticalHitDamageRatio;
	public GameObject lightsFX_moveSpeed;
	public GameObject lightsFX_magic1;
	public GameObject lightsFX_magic2;

	// 코인 소모 FX
	public ParticleSystem coinFX_power;
	/// <summary>
	/// Played once after a successful purchase of the matching stat.
	/// </summary>
	public ParticleSystem coinFX_hitFactor;
	public ParticleSystem coinFX_attackInterval;
	public ParticleSystem coinFX_criticalHitProbability;
	public ParticleSystem coinFX_decreaseCriticalHitDamageRatio;
	public ParticleSystem coinFX_moveSpeed;
	public ParticleSystem coinFX_magic1;
	public ParticleSystem coinFX_magic2;

	/// <summary>
	/// Turned on by showCoinPopup when coins fall short. Nothing in this class turns it off again.
	/// </summary>
	public GameObject canvasNotEnoughCoin;



	// 업그레이드 시, 바에 레벨 표시가 늘어나도록 스프라이트를 설정하는 함수
	void setBarSprite( GameObject barObj, int levelNum ) {

		// Maps a level to its sprite: level 5 gives sprBar5 and level 16 gives sprBar16. Any value
		// outside 0 to 16 only logs, and the bar keeps whatever sprite it had. barObj must carry
		// an Image, or GetComponent returns null and setting sprite throws.
		switch( levelNum ) {
			case 0:
				barObj.GetComponent<Image>().sprite = sprBar0;
				break;
			case 1:
				barObj.GetComponent<Image>().sprite = sprBar1;
				break;
			case 2:
				barObj.GetComponent<Image>().sprite = sprBar2;
				break;
			case 3:
				barObj.GetComponent<Image>().sprite = sprBar3;
				break;
			case 4:
				barObj.GetComponent<Image>().sprite = sprBar4;
				break;
			case 5:
				barObj.GetComponent<Image>().sprite = sprBar5;
				break;
			case 6:
				barObj.GetComponent<Image>().sprite = sprBar6;
				break;
			case 7:
				barObj.GetComponent<Image>().sprite = sprBar7;
				break;
			case 8:
				barObj.GetComponent<Image>().sprite = sprBar8;
				break;
			case 9:
				barObj.GetComponent<Image>().sprite = sprBar9;
				break;
			case 10:
				barObj.GetComponent<Image>().sprite = sprBar10;
				break;
			case 11:
				barObj.GetComponent<Image>().sprite = sprBar11;
				break;
			case 12:
				barObj.GetComponent<Image>().sprite = sprBar12;
				break;
			case 13:
				barObj.GetComponent<Image>().sprite = sprBar13;
				break;
			case 14:
				barObj.GetComponent<Image>().sprite = sprBar14;
				break;
			case 15:
				barObj.GetComponent<Image>().sprite = sprBar15;
				break;
			case 16:
				barObj.GetComponent<Image>().sprite = sprBar16;
				break;
			default:
				Debug.Log( "레벨에 해당되는 bar 스프라이트 없음." );
				break;
		}
	}//////// setBarSprite ////////



	//////////////////// 화면 표시 업데이트하는 함수 [선택된 기사 변경될 때 호출됨] //////////////////
	public void updateDisplayStats( int knightNum ) {
		// Refreshes the whole screen for one knight. The knight number is stored first, so later
		// upgrade clicks act on that knight. Then the currency texts, the titles, tabs, icons,
		// bars and price texts are updated in that order. It is called from OnEnable, from Start
		// and after each successful upgrade, and it is public.
		selectedKnightNumber = knightNum;

		currentGems.text = ES2.Load<int>("_currentGem").ToString();
		currentGolds.text = ES2.Load<int>("_currentCoin").ToString();
		// GameObject.Find only finds active objects by exact name. If "Text_gem" or "Text_coin" is
		// missing, GetComponent on null throws, and the rest of the refresh does not run.
		GameObject.Find("Text_gem").GetComponent<Text>().text = ES2.Load<int>("_currentGem").ToString();
		GameObject.Find("Text_coin").GetComponent<Text>().text = ES2.Load<int>("_currentCoin").ToString();

		switch( knightNum ) {

			case 1:
				
				// The language check runs on every refresh, so the titles follow the current
				// system language each time this screen is redrawn.
				if( Application.systemLanguage == SystemLanguage.Korean ) {
					magic1Title.text = "파이어볼(Fireball) 강화";
					magic2Title.text = "메테오(Meteor) 강화";
				}
				else if ( Application.systemLanguage == SystemLanguage.Japanese ) {
					magic1Title.text = "ファイアボール強化";
					magic2Title.text = "メテオ強化";
				}
				else if ( Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese ) {
					magic1Title.text = "加强火力";
					magic2Title.text = "强化流星";
				}
				else {
					magic1Title.text = "Upgrade Fireball";
					magic2Title.text = "Upgrade Meteor";
				}

				
				// 선택된 기사 버튼을 켜진 이미지로 변경함.
				btnTap1.GetComponent<Image>().sprite = sprKnight1_tap_on;
				// Exactly one tab shows its "on" sprite. Each knight's case sets all three tabs,
				// so the previous selection is cleared.
				btnTap2.GetComponent<Image>().sprite = sprKnight2_tap_off;
				btnTap3.GetComponent<Image>().sprite = sprKnight3_tap_off;

				// The icons and titles are swapped together, so the two magic rows always describe
				// the same knight.
				iconMagic1.GetComponent<Image>().sprite = iconKnight1Magic1;
				iconMagic2.GetComponent<Image>().sprite = iconKnight1Magic2;



				// 해당 기사의 업그레이드 단계를 이미지로 표시함.
				setBarSprite( barPower, ES2.Load<int>("_levelPlayer1Power") );
				// Each bar shows the saved level for knight 1's stat under the key
				// _levelPlayer1<Stat>.
				setBarSprite( barHitFactor, ES2.Load<int>("_levelPlayer1HitFactor") );
				setBarSprite( barAttackInterval, ES2.Load<int>("_levelPlayer1AttackInterval") );
				setBarSprite( barCriticalHitProbability, ES2.Load<int>("_levelPlayer1CriticalHitProbability") );
				setBarSprite( barDecreaseCriticalHitDamageRatio, ES2.Load<int>("_levelPlayer1DecreaseCriticalHitDamageRatio") );
				setBarSprite( barMoveSpeed, ES2.Load<int>("_levelPlayer1MoveSpeed") );
				setBarSprite( barMagic1, ES2.Load<int>("_levelPlayer1Magic1") );
				setBarSprite( barMagic2, ES2.Load<int>("_levelPlayer1Magic2") );

				// 각 스텟이 최대 레벨일 경우 버튼 비활성화
				if( ES2.Load<int>("_levelPlayer1Power") < maxLevel ) {
					// Below max, the price is the cost array entry at the current level. For
					// example, saved level 3 gives costPower[3], the price of going from 3 to 4.
					// The cast to int drops any fraction, so 150.9 would show as 150. At level 16
					// or above the array is not read: the text becomes "Max" and the button turns
					// grey.
					btnPower.GetComponent<Image>().color = Color.white;
					costTextPower.text = ((int)script.costPower[ES2.Load<int>("_levelPlayer1Power")]).ToString();
				}
				else {
					btnPower.GetComponent<Image>().color = maxBtnColor;
					costTextPower.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1HitFactor") < maxLevel ) {
					btnHitFactor.GetComponent<Image>().color = Color.white;
					costTextHitFactor.text = ((int)script.costHitFactor[ES2.Load<int>("_levelPlayer1HitFactor")]).ToString();
				}
				else {		
					btnHitFactor.GetComponent<Image>().color = maxBtnColor;
					costTextHitFactor.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1AttackInterval") < maxLevel ) {	
					btnAttackInterval.GetComponent<Image>().color = Color.white;
					costTextAttackInterval.text = ((int)script.costAttackInterval[ES2.Load<int>("_levelPlayer1AttackInterval")]).ToString();
				}
				else {
					btnAttackInterval.GetComponent<Image>().color = maxBtnColor;
					costTextAttackInterval.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1CriticalHitProbability") < maxLevel ) {
					btnCriticalHitProbability.GetComponent<Image>().color = Color.white;
					costTextCriticalHitProbability.text = ((int)script.costCriticalHitProbability[ES2.Load<int>("_levelPlayer1CriticalHitProbability")]).ToString();
				}
				else {
					btnCriticalHitProbability.GetComponent<Image>().color = maxBtnColor;
					costTextCriticalHitProbability.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1DecreaseCriticalHitDamageRatio") < maxLevel ) {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = Color.white;
					costTextDecreaseCriticalHitDamageRatio.text = ((int)script.costDecreaseCriticalHitDamageRatio[ES2.Load<int>("_levelPlayer1DecreaseCriticalHitDamageRatio")]).ToString();
				}
				else {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = maxBtnColor;
					costTextDecreaseCriticalHitDamageRatio.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1MoveSpeed") < maxLevel ) {
					btnMoveSpeed.GetComponent<Image>().color = Color.white;
					costTextMoveSpeed.text = ((int)script.costMoveSpeed[ES2.Load<int>("_levelPlayer1MoveSpeed")]).ToString();
				}
				else {
					btnMoveSpeed.GetComponent<Image>().color = maxBtnColor;
					costTextMoveSpeed.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1Magic1") < maxLevel ) {
					btnMagic1.GetComponent<Image>().color = Color.white;
					costTextMagic1.text = ((int)script.costMagic1[ES2.Load<int>("_levelPlayer1Magic1")]).ToString();
				}
				else {
					btnMagic1.GetComponent<Image>().color = maxBtnColor;
					costTextMagic1.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer1Magic2") < maxLevel ) {
					btnMagic2.GetComponent<Image>().color = Color.white;
					costTextMagic2.text = ((int)script.costMagic2[ES2.Load<int>("_levelPlayer1Magic2")]).ToString();
				}
				else {
					btnMagic2.GetComponent<Image>().color = maxBtnColor;
					costTextMagic2.text = "Max";
				}
				break;

			// Same steps as knight 1 but with _levelPlayer2* keys, the second pair of icons and
			// the lightning magic titles.
			case 2:
				// Language branches match knight 1: Korean, Japanese, any Chinese variant, then
				// English for everything else.
				if( Application.systemLanguage == SystemLanguage.Korean ) {
					magic1Title.text = "라이트닝 볼트(Lightning Bolt) 강화";
					magic2Title.text = "썬더볼트(Thunderbolt) 강화";
				}
				else if ( Application.systemLanguage == SystemLanguage.Japanese ) {
					magic1Title.text = "ライトニングボルト強化";
					magic2Title.text = "サンダーボルト強化";
				}
				else if ( Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese ) {
					magic1Title.text = "强化闪电";
					magic2Title.text = "强化霹雳";
				}
				else {
					magic1Title.text = "Upgrade Lightning Bolt";
					magic2Title.text = "Upgrade Thunderbolt";
				}
				
				
				// 선택된 기사 버튼을 켜진 이미지로 변경함.
				btnTap1.GetComponent<Image>().sprite = sprKnight1_tap_off;
				btnTap2.GetComponent<Image>().sprite = sprKnight2_tap_on;
				btnTap3.GetComponent<Image>().sprite = sprKnight3_tap_off;

				iconMagic1.GetComponent<Image>().sprite = iconKnight2Magic1;
				iconMagic2.GetComponent<Image>().sprite = iconKnight2Magic2;

				// 해당 기사의 업그레이드 단계를 이미지로 표시함.
				setBarSprite( barPower, ES2.Load<int>("_levelPlayer2Power") );
				// Bars for knight 2 read the _levelPlayer2* keys. Knights share the bar objects
				// and only the source keys change.
				setBarSprite( barHitFactor, ES2.Load<int>("_levelPlayer2HitFactor") );
				setBarSprite( barAttackInterval, ES2.Load<int>("_levelPlayer2AttackInterval") );
				setBarSprite( barCriticalHitProbability, ES2.Load<int>("_levelPlayer2CriticalHitProbability") );
				setBarSprite( barDecreaseCriticalHitDamageRatio, ES2.Load<int>("_levelPlayer2DecreaseCriticalHitDamageRatio") );
				setBarSprite( barMoveSpeed, ES2.Load<int>("_levelPlayer2MoveSpeed") );
				setBarSprite( barMagic1, ES2.Load<int>("_levelPlayer2Magic1") );
				setBarSprite( barMagic2, ES2.Load<int>("_levelPlayer2Magic2") );

				// 각 스텟이 최대 레벨일 경우 버튼 비활성화
				if( ES2.Load<int>("_levelPlayer2Power") < maxLevel ) {
					// The same rule for price and max as in knight 1's branch. Knight 2 reads the
					// same cost arrays, indexed by its own saved levels.
					btnPower.GetComponent<Image>().color = Color.white;
					costTextPower.text = ((int)script.costPower[ES2.Load<int>("_levelPlayer2Power")]).ToString();
				}
				else {
					btnPower.GetComponent<Image>().color = maxBtnColor;
					costTextPower.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2HitFactor") < maxLevel ) {
					btnHitFactor.GetComponent<Image>().color = Color.white;
					costTextHitFactor.text = ((int)script.costHitFactor[ES2.Load<int>("_levelPlayer2HitFactor")]).ToString();
				}
				else {		
					btnHitFactor.GetComponent<Image>().color = maxBtnColor;
					costTextHitFactor.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2AttackInterval") < maxLevel ) {	
					btnAttackInterval.GetComponent<Image>().color = Color.white;
					costTextAttackInterval.text = ((int)script.costAttackInterval[ES2.Load<int>("_levelPlayer2AttackInterval")]).ToString();
				}
				else {
					btnAttackInterval.GetComponent<Image>().color = maxBtnColor;
					costTextAttackInterval.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2CriticalHitProbability") < maxLevel ) {
					btnCriticalHitProbability.GetComponent<Image>().color = Color.white;
					costTextCriticalHitProbability.text = ((int)script.costCriticalHitProbability[ES2.Load<int>("_levelPlayer2CriticalHitProbability")]).ToString();
				}
				else {
					btnCriticalHitProbability.GetComponent<Image>().color = maxBtnColor;
					costTextCriticalHitProbability.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2DecreaseCriticalHitDamageRatio") < maxLevel ) {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = Color.white;
					costTextDecreaseCriticalHitDamageRatio.text = ((int)script.costDecreaseCriticalHitDamageRatio[ES2.Load<int>("_levelPlayer2DecreaseCriticalHitDamageRatio")]).ToString();
				}
				else {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = maxBtnColor;
					costTextDecreaseCriticalHitDamageRatio.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2MoveSpeed") < maxLevel ) {
					btnMoveSpeed.GetComponent<Image>().color = Color.white;
					costTextMoveSpeed.text = ((int)script.costMoveSpeed[ES2.Load<int>("_levelPlayer2MoveSpeed")]).ToString();
				}
				else {
					btnMoveSpeed.GetComponent<Image>().color = maxBtnColor;
					costTextMoveSpeed.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2Magic1") < maxLevel ) {
					btnMagic1.GetComponent<Image>().color = Color.white;
					costTextMagic1.text = ((int)script.costMagic1[ES2.Load<int>("_levelPlayer2Magic1")]).ToString();
				}
				else {
					btnMagic1.GetComponent<Image>().color = maxBtnColor;
					costTextMagic1.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer2Magic2") < maxLevel ) {
					btnMagic2.GetComponent<Image>().color = Color.white;
					costTextMagic2.text = ((int)script.costMagic2[ES2.Load<int>("_levelPlayer2Magic2")]).ToString();
				}
				else {
					btnMagic2.GetComponent<Image>().color = maxBtnColor;
					costTextMagic2.text = "Max";
				}
				break;

			// Knight 3 repeats the pattern with _levelPlayer3* keys and the ice magic titles and
			// icons.
			case 3:
				// Chinese Simplified, Traditional and generic Chinese all share one set of strings
				// here too.
				if( Application.systemLanguage == SystemLanguage.Korean ) {
					magic1Title.text = "아이스볼(Iceball) 강화";
					magic2Title.text = "아이스 스톰(Ice Storm) 강화";
				}
				else if ( Application.systemLanguage == SystemLanguage.Japanese ) {
					magic1Title.text = "アイスボルト強化";
					magic2Title.text = "アイスストーム強化";
				}
				else if ( Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese ) {
					magic1Title.text = "强化冰球";
					magic2Title.text = "强化冰风暴";
				}
				else {
					magic1Title.text = "Upgrade Iceball";
					magic2Title.text = "Upgrade Ice Storm";
				}

				
				// 선택된 기사 버튼을 켜진 이미지로 변경함.
				btnTap1.GetComponent<Image>().sprite = sprKnight1_tap_off;
				btnTap2.GetComponent<Image>().sprite = sprKnight2_tap_off;
				btnTap3.GetComponent<Image>().sprite = sprKnight3_tap_on;

				iconMagic1.GetComponent<Image>().sprite = iconKnight3Magic1;
				iconMagic2.GetComponent<Image>().sprite = iconKnight3Magic2;

				// 해당 기사의 업그레이드 단계를 이미지로 표시함.
				setBarSprite( barPower, ES2.Load<int>("_levelPlayer3Power") );
				// Bar sprites for knight 3 come from the _levelPlayer3* keys.
				setBarSprite( barHitFactor, ES2.Load<int>("_levelPlayer3HitFactor") );
				setBarSprite( barAttackInterval, ES2.Load<int>("_levelPlayer3AttackInterval") );
				setBarSprite( barCriticalHitProbability, ES2.Load<int>("_levelPlayer3CriticalHitProbability") );
				setBarSprite( barDecreaseCriticalHitDamageRatio, ES2.Load<int>("_levelPlayer3DecreaseCriticalHitDamageRatio") );
				setBarSprite( barMoveSpeed, ES2.Load<int>("_levelPlayer3MoveSpeed") );
				setBarSprite( barMagic1, ES2.Load<int>("_levelPlayer3Magic1") );
				setBarSprite( barMagic2, ES2.Load<int>("_levelPlayer3Magic2") );


				// 각 스텟이 최대 레벨일 경우 버튼 비활성화
				if( ES2.Load<int>("_levelPlayer3Power") < maxLevel ) {
					// Price lookup and max handling are the same as for the other knights, using
					// knight 3's saved levels as indexes.
					btnPower.GetComponent<Image>().color = Color.white;
					costTextPower.text = ((int)script.costPower[ES2.Load<int>("_levelPlayer3Power")]).ToString();
				}
				else {
					btnPower.GetComponent<Image>().color = maxBtnColor;
					costTextPower.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3HitFactor") < maxLevel ) {
					btnHitFactor.GetComponent<Image>().color = Color.white;
					costTextHitFactor.text = ((int)script.costHitFactor[ES2.Load<int>("_levelPlayer3HitFactor")]).ToString();
				}
				else {		
					btnHitFactor.GetComponent<Image>().color = maxBtnColor;
					costTextHitFactor.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3AttackInterval") < maxLevel ) {	
					btnAttackInterval.GetComponent<Image>().color = Color.white;
					costTextAttackInterval.text = ((int)script.costAttackInterval[ES2.Load<int>("_levelPlayer3AttackInterval")]).ToString();
				}
				else {
					btnAttackInterval.GetComponent<Image>().color = maxBtnColor;
					costTextAttackInterval.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3CriticalHitProbability") < maxLevel ) {
					btnCriticalHitProbability.GetComponent<Image>().color = Color.white;
					costTextCriticalHitProbability.text = ((int)script.costCriticalHitProbability[ES2.Load<int>("_levelPlayer3CriticalHitProbability")]).ToString();
				}
				else {
					btnCriticalHitProbability.GetComponent<Image>().color = maxBtnColor;
					costTextCriticalHitProbability.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3DecreaseCriticalHitDamageRatio") < maxLevel ) {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = Color.white;
					costTextDecreaseCriticalHitDamageRatio.text = ((int)script.costDecreaseCriticalHitDamageRatio[ES2.Load<int>("_levelPlayer3DecreaseCriticalHitDamageRatio")]).ToString();
				}
				else {
					btnDecreaseCriticalHitDamageRatio.GetComponent<Image>().color = maxBtnColor;
					costTextDecreaseCriticalHitDamageRatio.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3MoveSpeed") < maxLevel ) {
					btnMoveSpeed.GetComponent<Image>().color = Color.white;
					costTextMoveSpeed.text = ((int)script.costMoveSpeed[ES2.Load<int>("_levelPlayer3MoveSpeed")]).ToString();
				}
				else {
					btnMoveSpeed.GetComponent<Image>().color = maxBtnColor;
					costTextMoveSpeed.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3Magic1") < maxLevel ) {
					btnMagic1.GetComponent<Image>().color = Color.white;
					costTextMagic1.text = ((int)script.costMagic1[ES2.Load<int>("_levelPlayer3Magic1")]).ToString();
				}
				else {
					btnMagic1.GetComponent<Image>().color = maxBtnColor;
					costTextMagic1.text = "Max";
				}
				if( ES2.Load<int>("_levelPlayer3Magic2") < maxLevel ) {
					btnMagic2.GetComponent<Image>().color = Color.white;
					costTextMagic2.text = ((int)script.costMagic2[ES2.Load<int>("_levelPlayer3Magic2")]).ToString();
				}
				else {
					btnMagic2.GetComponent<Image>().color = maxBtnColor;
					costTextMagic2.text = "Max";
				}
				break;

			// For a knight number outside 1 to 3, only the currency texts and selectedKnightNumber
			// have changed. Tabs, bars and prices keep what they showed before.
			default:
				Debug.Log( "선택된 기사가 없음." );
				break;
		}

	}// updateDisplayStats() /////////



	////////// 스탯 증가 시 증가된 바의 특정 칸에서 이펙트가 나오도록 하는 함수 //////////
	void playIncrementFX( GameObject barObj, int levelNum ) {
		// The child name is built from the new level: level 7 gives "light7". When an upgrade
		// leaves the level variable at 0, it looks for "light0".
		string lightName = "light" + levelNum;
		// Transform.FindChild only searches direct children by name. The found child must have a
		// ParticleSystem, or the call chain throws before any sound plays.
		barObj.transform.FindChild( lightName ).gameObject.GetComponent<ParticleSystem>().Play();

		// Both sounds go out through the same AudioSource with PlayOneShot, so they overlap. The
		// coin sound is at volume scale 2 and the gem sound at 1.
		if( Game == null ) {
			audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._coinSnd, 2 );
			audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._gemSnd, 1 );
		}
		else {
			audio.PlayOneShot( Game._coinSnd, 2 );
			audio.PlayOneShot( Game._gemSnd, 1 );
		}
	}// playIncrementFX() : end ///



	/// <summary>
	/// Handles a purchase the player cannot afford: plays the error sound, then shows
	/// canvasNotEnoughCoin. Coins and levels are not touched.
	/// </summary>
	void showCoinPopup() {
		if( Game == null ) {
			audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
		}
		else {
			audio.PlayOneShot( Game._errorSnd, 1 );
		}
		// SetActive(true) has no effect if the popup is already active, so repeated failed clicks
		// keep one popup.
		canvasNotEnoughCoin.SetActive( true );
	}


	//////////////////// 기사별 스탯 업그레이드 함수 ////////////////////

	public void upgradePower() {
		// The "Max" text written by updateDisplayStats is the only check against maxed stats at
		// this point. Any other text goes on to be parsed as a price.
		if( costTextPower.text != "Max" ) {
			// int.Parse throws FormatException on non-numeric text, so this relies on
			// updateDisplayStats having written a plain number.
			int cost = int.Parse( costTextPower.text );
			// Only a strictly smaller balance is refused. With 120 coins and a price of 120 the
			// purchase goes through and leaves 0.
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				// Example: with 500 saved coins and a price of "120", 380 is saved back. The coin
				// balance is saved before the level changes.
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				// Stays 0 unless a knight branch below raises the level. It is passed on to
				// playIncrementFX, which uses it to pick the light child.
				int lvPower = 0;
				// The selected knight decides which level key and which stat key are updated.
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 공격력을 증가시킴.
					case 1:
						// The saved level is checked against maxLevel again, reading ES2 rather
						// than the price text.
						if( ES2.Load<int>( "_levelPlayer1Power" ) < maxLevel ) {
							lvPower = ES2.Load<int>("_levelPlayer1Power") + 1;
							ES2.Save<int>( lvPower, "_levelPlayer1Power" );
							// The level and the stat it produces are saved under separate keys.
							// Here the power value for knight 1 at the new level comes from
							// getPower(1, newLevel). For example, level 3 becomes 4 and
							// getPower(1, 4) is stored under _player1Power.
							ES2.Save<float>( upgradeStatManagerScript.getPower( 1,lvPower ), "_player1Power" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2Power" ) < maxLevel ) {
							lvPower = ES2.Load<int>("_levelPlayer2Power") + 1;
							ES2.Save<int>( lvPower, "_levelPlayer2Power" );
							ES2.Save<float>( upgradeStatManagerScript.getPower( 2,lvPower ), "_player2Power" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3Power" ) < maxLevel ) {
							lvPower = ES2.Load<int>("_levelPlayer3Power") + 1;
							ES2.Save<int>( lvPower, "_levelPlayer3Power" );
							ES2.Save<float>( upgradeStatManagerScript.getPower( 3,lvPower ), "_player3Power" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				// Plays the light on the bar's new level, then the coin effect, after the data is
				// saved.
				playIncrementFX( lightsFX_power, lvPower );
				coinFX_power.Play();
				
				// The refresh reads the new level back from ES2, so the bar advances and the price
				// text moves to the next entry. The next click is charged that new price.
				updateDisplayStats( selectedKnightNumber );
			}
			
		}
		else {
			// A maxed stat gets only the error sound here. No popup appears and nothing is saved.
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
							
	}// upgradePower() ////////
	
	
	
	/// <summary>
	/// Same flow as upgradePower: check for "Max", parse the price, test coins, deduct and save,
	/// raise the selected knight's HitFactor level, save getHitFactor(knight, newLevel) under
	/// _player&lt;N&gt;HitFactor, play FX, refresh.
	/// </summary>
	public void upgradeHitFactor() {
		if( costTextHitFactor.text != "Max" ) {
			int cost = int.Parse( costTextHitFactor.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvHitFactor = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1HitFactor" ) < maxLevel ) {
							lvHitFactor = ES2.Load<int>("_levelPlayer1HitFactor") + 1;
							ES2.Save<int>( lvHitFactor, "_levelPlayer1HitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getHitFactor( 1,lvHitFactor ), "_player1HitFactor" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2HitFactor" ) < maxLevel ) {
							lvHitFactor = ES2.Load<int>("_levelPlayer2HitFactor") + 1;
							ES2.Save<int>( lvHitFactor, "_levelPlayer2HitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getHitFactor( 2,lvHitFactor ), "_player2HitFactor" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3HitFactor" ) < maxLevel ) {
							lvHitFactor = ES2.Load<int>("_levelPlayer3HitFactor") + 1;
							ES2.Save<int>( lvHitFactor, "_levelPlayer3HitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getHitFactor( 3,lvHitFactor ), "_player3HitFactor" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_hitFactor, lvHitFactor );
				coinFX_hitFactor.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeHitFactor() ////////
	
	
	
	/// <summary>
	/// Same flow as upgradePower for the attack interval. It saves the
	/// _levelPlayer&lt;N&gt;AttackInterval level and the getAttackInterval(knight, newLevel) value
	/// under _player&lt;N&gt;AttackInterval.
	/// </summary>
	public void upgradeAttackInterval() {
		if( costTextAttackInterval.text != "Max" ) {
			int cost = int.Parse( costTextAttackInterval.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvAttackInterval = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1AttackInterval" ) < maxLevel ) {
							lvAttackInterval = ES2.Load<int>("_levelPlayer1AttackInterval") + 1;
							ES2.Save<int>( lvAttackInterval, "_levelPlayer1AttackInterval" );
							ES2.Save<float>( upgradeStatManagerScript.getAttackInterval( 1,lvAttackInterval ), "_player1AttackInterval" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2AttackInterval" ) < maxLevel ) {
							lvAttackInterval = ES2.Load<int>("_levelPlayer2AttackInterval") + 1;
							ES2.Save<int>( lvAttackInterval, "_levelPlayer2AttackInterval" );
							ES2.Save<float>( upgradeStatManagerScript.getAttackInterval( 2,lvAttackInterval ), "_player2AttackInterval" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3AttackInterval" ) < maxLevel ) {
						lvAttackInterval = ES2.Load<int>("_levelPlayer3AttackInterval") + 1;
						ES2.Save<int>( lvAttackInterval, "_levelPlayer3AttackInterval" );
						ES2.Save<float>( upgradeStatManagerScript.getAttackInterval( 3,lvAttackInterval ), "_player3AttackInterval" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_attackInterval, lvAttackInterval );
				coinFX_attackInterval.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeAttackInterval() ////////
	
	
	
	/// <summary>
	/// Same flow as upgradePower for critical hit probability. The new value comes from
	/// getCriticalHitProbability(knight, newLevel) and is saved under
	/// _player&lt;N&gt;CriticalHitProbability.
	/// </summary>
	public void upgradeCriticalHitProbability() {
		if( costTextCriticalHitProbability.text != "Max" ) {
			int cost = int.Parse( costTextCriticalHitProbability.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvCriticalHitProbability = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1CriticalHitProbability" ) < maxLevel ) {
							lvCriticalHitProbability = ES2.Load<int>("_levelPlayer1CriticalHitProbability") + 1;
							ES2.Save<int>( lvCriticalHitProbability, "_levelPlayer1CriticalHitProbability" );
							ES2.Save<float>( upgradeStatManagerScript.getCriticalHitProbability( 1,lvCriticalHitProbability ), "_player1CriticalHitProbability" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2CriticalHitProbability" ) < maxLevel ) {
							lvCriticalHitProbability = ES2.Load<int>("_levelPlayer2CriticalHitProbability") + 1;
							ES2.Save<int>( lvCriticalHitProbability, "_levelPlayer2CriticalHitProbability" );
							ES2.Save<float>( upgradeStatManagerScript.getCriticalHitProbability( 2,lvCriticalHitProbability ), "_player2CriticalHitProbability" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3CriticalHitProbability" ) < maxLevel ) {
							lvCriticalHitProbability = ES2.Load<int>("_levelPlayer3CriticalHitProbability") + 1;
							ES2.Save<int>( lvCriticalHitProbability, "_levelPlayer3CriticalHitProbability" );
							ES2.Save<float>( upgradeStatManagerScript.getCriticalHitProbability( 3,lvCriticalHitProbability ), "_player3CriticalHitProbability" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_criticalHitProbability, lvCriticalHitProbability );
				coinFX_criticalHitProbability.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeCriticalHitProbability() ////////
	
	
	
	/// <summary>
	/// Same flow as upgradePower for the DecreaseCriticalHitDamageRatio stat. Its level and its
	/// getDecreaseCriticalHitDamageRatio(knight, newLevel) value are saved per knight.
	/// </summary>
	public void upgradeDecreaseCriticalHitDamageRatio() {
		if( costTextDecreaseCriticalHitDamageRatio.text != "Max" ) {
			int cost = int.Parse( costTextDecreaseCriticalHitDamageRatio.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvDecreaseCriticalHitDamageRatio = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1DecreaseCriticalHitDamageRatio" ) < maxLevel ) {
							lvDecreaseCriticalHitDamageRatio = ES2.Load<int>("_levelPlayer1DecreaseCriticalHitDamageRatio") + 1;
							ES2.Save<int>( lvDecreaseCriticalHitDamageRatio, "_levelPlayer1DecreaseCriticalHitDamageRatio" );
							ES2.Save<float>( upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio( 1,lvDecreaseCriticalHitDamageRatio ), "_player1DecreaseCriticalHitDamageRatio" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2DecreaseCriticalHitDamageRatio" ) < maxLevel ) {
							lvDecreaseCriticalHitDamageRatio = ES2.Load<int>("_levelPlayer2DecreaseCriticalHitDamageRatio") + 1;
							ES2.Save<int>( lvDecreaseCriticalHitDamageRatio, "_levelPlayer2DecreaseCriticalHitDamageRatio" );
							ES2.Save<float>( upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio( 2,lvDecreaseCriticalHitDamageRatio ), "_player2DecreaseCriticalHitDamageRatio" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3DecreaseCriticalHitDamageRatio" ) < maxLevel ) {
							lvDecreaseCriticalHitDamageRatio = ES2.Load<int>("_levelPlayer3DecreaseCriticalHitDamageRatio") + 1;
							ES2.Save<int>( lvDecreaseCriticalHitDamageRatio, "_levelPlayer3DecreaseCriticalHitDamageRatio" );
							ES2.Save<float>( upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio( 3,lvDecreaseCriticalHitDamageRatio ), "_player3DecreaseCriticalHitDamageRatio" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_decreaseCriticalHitDamageRatio, lvDecreaseCriticalHitDamageRatio );
				coinFX_decreaseCriticalHitDamageRatio.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeDecreaseCriticalHitDamageRatio() ////////
	
	
	
	/// <summary>
	/// Same flow as upgradePower for move speed. It saves the new level and the
	/// getMoveSpeed(knight, newLevel) value under _player&lt;N&gt;MoveSpeed.
	/// </summary>
	public void upgradeMoveSpeed() {
		if( costTextMoveSpeed.text != "Max" ) {
			int cost = int.Parse( costTextMoveSpeed.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvMoveSpeed = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1MoveSpeed" ) < maxLevel ) {
							lvMoveSpeed = ES2.Load<int>("_levelPlayer1MoveSpeed") + 1;
							ES2.Save<int>( lvMoveSpeed, "_levelPlayer1MoveSpeed" );
							ES2.Save<float>( upgradeStatManagerScript.getMoveSpeed( 1,lvMoveSpeed ), "_player1MoveSpeed" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2MoveSpeed" ) < maxLevel ) {
							lvMoveSpeed = ES2.Load<int>("_levelPlayer2MoveSpeed") + 1;
							ES2.Save<int>( lvMoveSpeed, "_levelPlayer2MoveSpeed" );
							ES2.Save<float>( upgradeStatManagerScript.getMoveSpeed( 2,lvMoveSpeed ), "_player2MoveSpeed" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3MoveSpeed" ) < maxLevel ) {
							lvMoveSpeed = ES2.Load<int>("_levelPlayer3MoveSpeed") + 1;
							ES2.Save<int>( lvMoveSpeed, "_levelPlayer3MoveSpeed" );
							ES2.Save<float>( upgradeStatManagerScript.getMoveSpeed( 3,lvMoveSpeed ), "_player3MoveSpeed" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_moveSpeed, lvMoveSpeed );
				coinFX_moveSpeed.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeMoveSpeed() ////////
	
	
	
	// 마법
	
	public void upgradeMagic1() {
		// Same purchase steps as the stat upgrades, but a magic level saves three values rather
		// than one: a count, a hit factor and a spawn time, each computed for the knight and the
		// new level. The keys differ per knight: fireball keys for knight 1, _mBoltEnemyArraySize
		// and _mKnight2Magic1HitFactor for knight 2, ice ball keys for knight 3.
		if( costTextMagic1.text != "Max" ) {
			int cost = int.Parse( costTextMagic1.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvMagic1 = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1Magic1" ) < maxLevel ) {
							lvMagic1 = ES2.Load<int>("_levelPlayer1Magic1") + 1;
							ES2.Save<int>( lvMagic1, "_levelPlayer1Magic1" );
							// The count is cast to int before saving, so any fraction returned by
							// getMagic1Count is dropped.
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic1Count( 1,lvMagic1 ), "_mMagicFireBallCount" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1HitFactor( 1,lvMagic1 ), "_mMagicFireBallHitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1SpawnTime( 1,lvMagic1 ), "_mSpawnTimePlayer1Magic1" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2Magic1" ) < maxLevel ) {
							lvMagic1 = ES2.Load<int>("_levelPlayer2Magic1") + 1;
							ES2.Save<int>( lvMagic1, "_levelPlayer2Magic1" );
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic1Count( 2,lvMagic1 ), "_mBoltEnemyArraySize" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1HitFactor( 2,lvMagic1 ), "_mKnight2Magic1HitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1SpawnTime( 2,lvMagic1 ), "_mSpawnTimePlayer2Magic1" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3Magic1" ) < maxLevel ) {
							lvMagic1 = ES2.Load<int>("_levelPlayer3Magic1") + 1;
							ES2.Save<int>( lvMagic1, "_levelPlayer3Magic1" );
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic1Count( 3,lvMagic1 ), "_mMagicIceBallCount" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1HitFactor( 3,lvMagic1 ), "_mMagicIceBallHitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic1SpawnTime( 3,lvMagic1 ), "_mSpawnTimePlayer3Magic1" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}

				playIncrementFX( lightsFX_magic1, lvMagic1 );
				coinFX_magic1.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeMagic1() ///////
	

	// 마법	
	public void upgradeMagic2() {
		// Works like upgradeMagic1 but for the second magic. It saves getMagic2Count (cast to
		// int), getMagic2HitFactor and getMagic2SpawnTime for the new level under each knight's
		// own keys.
		if( costTextMagic2.text != "Max" ) {
			int cost = int.Parse( costTextMagic2.text );
			if( ES2.Load<int>( "_currentCoin" ) < cost ) {	// 보유 금액이 구매해야 할 금액보다 작은 경우(구매 불가)
				showCoinPopup();
			}
			else {	// 구매 가능한 경우
				currencyCoinFX.Play();
				int newCoin = ES2.Load<int>( "_currentCoin" ) - cost;	//  기존금액 - (이번에 강화할 금액)
				ES2.Save<int>( newCoin, "_currentCoin" );

				int lvMagic2 = 0;
				switch( selectedKnightNumber ) {		// 선택된 기사에 해당하는 레벨과 스텟을 증가
					case 1:
						if( ES2.Load<int>( "_levelPlayer1Magic2" ) < maxLevel ) {
							lvMagic2 = ES2.Load<int>("_levelPlayer1Magic2") + 1;
							ES2.Save<int>( lvMagic2, "_levelPlayer1Magic2" );
							// Knight 1's second magic writes the meteor fireball count and hit
							// factor, then _mSpawnTimePlayer1Magic2.
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic2Count( 1,lvMagic2 ), "_mMagicMeteorFireBallCount" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic2HitFactor( 1,lvMagic2 ), "_mMagicMeteorFireBallHitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic2SpawnTime( 1,lvMagic2 ), "_mSpawnTimePlayer1Magic2" );
						}
						break;

					case 2:
						if( ES2.Load<int>( "_levelPlayer2Magic2" ) < maxLevel ) {
							lvMagic2 = ES2.Load<int>("_levelPlayer2Magic2") + 1;
							ES2.Save<int>( lvMagic2, "_levelPlayer2Magic2" );
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic2Count( 2,lvMagic2 ), "_mMagicThunderBoltCount" );
							// Knight 2 stores its hit factor under the key spelled
							// _mThunderBolthitFactor, with a lower-case "h". Readers of this value
							// must use the same spelling.
							ES2.Save<float>( upgradeStatManagerScript.getMagic2HitFactor( 2,lvMagic2 ), "_mThunderBolthitFactor" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic2SpawnTime( 2,lvMagic2 ), "_mSpawnTimePlayer2Magic2" );
						}
						break;

					case 3:
						if( ES2.Load<int>( "_levelPlayer3Magic2" ) < maxLevel ) {
							lvMagic2 = ES2.Load<int>("_levelPlayer3Magic2") + 1;
							ES2.Save<int>( lvMagic2, "_levelPlayer3Magic2" );
							ES2.Save<int>( (int)upgradeStatManagerScript.getMagic2Count( 3,lvMagic2 ), "_mMagicIceStormCount" );
							// Knight 3's second magic saves its hit factor under
							// _mHitFactorFreezing, not under a key named after the magic.
							ES2.Save<float>( upgradeStatManagerScript.getMagic2HitFactor( 3,lvMagic2 ), "_mHitFactorFreezing" );
							ES2.Save<float>( upgradeStatManagerScript.getMagic2SpawnTime( 3,lvMagic2 ), "_mSpawnTimePlayer3Magic2" );
						}
						break;
					default:
						Debug.Log( "증가를 위해 선택된 기사가 없음." );
						break;
				}
				
				playIncrementFX( lightsFX_magic2, lvMagic2 );
				coinFX_magic2.Play();

				updateDisplayStats( selectedKnightNumber );
			}
		}
		else {
			if( Game == null ) {
				audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1 );
			}
			else {
				audio.PlayOneShot( Game._errorSnd, 1 );
			}
		}
	}// upgradeMagic2() ////////



	////////// 버튼 tap 클릭시 소리 재생 //////////
	public void playBtnTapClickSound() {
		// Plays the button sound at volume scale 0.3 through the shared AudioSource, from Game
		// when set or from the "LevelManager" object otherwise.
		if( Game == null ) {
			audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f );
		}
		else {
			audio.PlayOneShot( Game._buttonSnd, 0.3f );
		}
	}// playBtnTapClickSound() : end //////
	


	////////// Canvas Close 버튼 클릭시 메인화면으로 이동 //////////
	public void hideCanvasUpgrade() {
		// Plays the button sound first, then deactivates this object. The next activation runs
		// OnEnable again, which re-checks the tabs and redraws the screen.
		if( Game == null ) {
			audio.PlayOneShot( GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f );
		}
		else {
			audio.PlayOneShot( Game._buttonSnd, 0.3f );
		}
		// Deactivating the GameObject hides the whole upgrade screen this script sits on.
		this.gameObject.SetActive(false);
	}// hideCanvasUpgrade() : end //////



	////////// 스테이지에 따른 기사 Tap 버튼의 활성화/비활성화 //////////
	void showHideTapBtn() {
		// Picks the saved stage count for the current play mode and turns it into tab visibility.
		// Example: mode 2 with _hardStage at 10 shows tabs 1 and 2 and hides tab 3.
		int lastStageNum = 0;
		// _gamePlayMode 1, 2 and 3 read the normal, hard and extreme stage keys. Any other mode
		// leaves lastStageNum at 0, so only tab 1 is shown.
		if( ES2.Load<int>("_gamePlayMode") == 1 ) {
			lastStageNum = ES2.Load<int>("_normalStage");
		}
		else if( ES2.Load<int>("_gamePlayMode") == 2 ) {
			lastStageNum = ES2.Load<int>("_hardStage");
		}
		else if( ES2.Load<int>("_gamePlayMode") == 3 ) {
			lastStageNum = ES2.Load<int>("_extremeStage");
		}

		// Only 0 to 29 are handled. A negative value or 30 and above hits default, and all three
		// tabs keep their current visibility.
		switch( lastStageNum ) {
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:		// 0 ~ 7
				// With a stage count of 0 to 7, only knight 1's tab is shown.
				btnTap1.gameObject.SetActive(true);
				btnTap2.gameObject.SetActive(false);
				btnTap3.gameObject.SetActive(false);
				break;
				
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:	// 8 ~ 14
				// A count of 8 to 14 adds knight 2's tab.
				btnTap1.gameObject.SetActive(true);
				btnTap2.gameObject.SetActive(true);
				btnTap3.gameObject.SetActive(false);
				break;
				
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 25:
			case 26:
			case 27:
			case 28:
			case 29:	// 15 ~ 29
				// A count of 15 to 29 shows all three tabs.
				btnTap1.gameObject.SetActive(true);
				btnTap2.gameObject.SetActive(true);
				btnTap3.gameObject.SetActive(true);
				break;

			default:
				break;
		}
	}



	////////// 컴포넌트 활성화시 호출 //////////
	void OnEnable() {
		// Tab visibility is set first, then the two managers are looked up, and only then is the
		// screen redrawn. The redraw needs script for the price arrays, so the lookups must come
		// before it.
		showHideTapBtn();

		// GameObject.Find only sees active objects. The object named "StatManager" must be active
		// and carry StatManagerScript whenever this screen is enabled.
		script = GameObject.Find("StatManager").gameObject.GetComponent<StatManagerScript>();
		// UpgradeStatManager must sit on the same GameObject as this script. Every upgrade handler
		// calls it.
		upgradeStatManagerScript = this.GetComponent<UpgradeStatManager>();

		// This redraws for the knight that was selected when the screen was last closed, because
		// selectedKnightNumber keeps its value between activations.
		updateDisplayStats( selectedKnightNumber );
	}



	////////// 시작지점에서 호출됨. (컴포넌트가 활성화 되있는 경우에만 초기화 시점에 호출됨..) //////////
	void Start() {
		// FX 주입(코드를 통해 파티클, 폭발음, 오디오 소스, 배경 이미지) 시작 ---------------
		// 1. AudioSource
		if( Game == null ) {
			// Unity runs Start once, after the first OnEnable, so audio is unset during that first
			// OnEnable. Start then takes the AudioSource from Game when set, or from
			// "LevelManager" otherwise, and redraws the screen again.
			audio = GameObject.Find("LevelManager").GetComponent<AudioSource>();
		}
		else {
			audio = Game.GetComponent<AudioSource>();
		}
		// FX 주입(코드를 통해 파티클, 폭발음, 오디오 소스, 배경 이미지) 끝 ---------------

		updateDisplayStats( selectedKnightNumber );
	}// Start() : end .......

}
