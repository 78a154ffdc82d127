/*
 * Builds the stage map from saved data each time the object is enabled. It reads the play mode,
 * the stage key for that mode, the sound settings and both balances through Easy Save, and may
 * request an Android rate pop-up at stages 8, 15 and 22. It then scrolls the map content to the
 * current stage's button, switches on the buttons and dot trails of the earlier stages, and starts
 * a coroutine that animates the current stage's trail and button. The two sound toggles keep a ±1
 * flag, an AudioSource mute state, an X marker and a saved 0/1 key in step. Button handlers save
 * _enterLevelNum and load the PreLoading scene, and Update maps the back key onto the open shop
 * windows or onto the title.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Controls the level-select map. Stage progress, sound settings and balances are read from Easy
/// Save keys each time the object is enabled. Stage buttons and trails are only ever switched on
/// here.
/// </summary>
public class LevelManager : MonoBehaviour {
	
	/// <summary>
	/// audio is the effects source on this object, and audioBGM is the music source on BGM. Both
	/// are fetched in OnEnable and again in Start.
	/// </summary>
	private AudioSource audio, audioBGM;
	/// <summary>
	/// Holds the music AudioSource. OnEnable and Start both call GetComponent on this object, and
	/// initSoundState sets mute on the result straight away, so the object needs an AudioSource
	/// before the map is first enabled.
	/// </summary>
	public GameObject BGM;
	
	/// <summary>
	/// Markers that are visible while the matching sound is off. initSoundState and the toggles
	/// switch them on and off in the same step that changes the flag, so each marker's active state
	/// is a visible copy of its flag: marker on means flag -1.
	/// </summary>
	public GameObject musicX, effectX;
	/// <summary>
	/// Both flags are +1 for on and -1 for off, and flip by multiplying by -1. The saved keys use 1
	/// and 0 instead. initSoundState overwrites these starting values on every enable.
	/// </summary>
	private int effectSoundFlag = +1;
	/// <summary>
	/// Worked example: a saved _musicSnd of 0 makes initSoundState set this to -1. The next
	/// musicSoundToggle call takes its else branch, multiplies -1 by -1 to get +1, unmutes BGM and
	/// saves 1. A second call goes back to -1 and saves 0.
	/// </summary>
	private int musicSoundFlag = +1;

	/// <summary>
	/// Filled once per enable from _currentCoin by a plain int-to-string conversion, with no digit
	/// grouping. Example: a saved 1500 shows as 1500.
	/// </summary>
	public Text goldText; /* 골드는 뽑기, 업그레이드, 아이템 구입등에 사용.. 나중에 소비에 사용한다. */
	/// <summary>
	/// Filled from _currentGem in OnEnable, right before goldText and in the same way. Example: a
	/// saved 7 shows as 7.
	/// </summary>
	public Text gemText; /* 똥으로 뽑기 등에 사용한다. */

	/// <summary>
	/// Moved on every enable so the current stage's button is brought to world y 0; see the scroll
	/// step in OnEnable.
	/// </summary>
	public GameObject contentObj;

	/// <summary>
	/// Stage 0's fire is found by the object name level_0 rather than through this field.
	/// </summary>
	public GameObject btnLevel0;
	/// <summary>
	/// btnLevelN is stage N, and dotsN is the trail drawn toward it. Each trail's children are the
	/// single dots, revealed in child order.
	/// </summary>
	public GameObject btnLevel1, btnLevel2, btnLevel3, btnLevel4,
	btnLevel5, btnLevel6, btnLevel7, btnLevel8, btnLevel9, btnLevel10,
	btnLevel11, btnLevel12, btnLevel13, btnLevel14, btnLevel15, btnLevel16,
	btnLevel17, btnLevel18, btnLevel19, btnLevel20, btnLevel21, btnLevel22,
	btnLevel23, btnLevel24, btnLevel25, btnLevel26, btnLevel27, btnLevel28;

	/// <summary>
	/// Worked example: a saved stage of 5 makes OnEnable switch on trails 1 to 4 at once, with all
	/// their dots. showDotsLevelBtn(5) then reveals trail 5 dot by dot. Trails above 5 are not
	/// touched by this code.
	/// </summary>
	public GameObject dots1, dots2, dots3, dots4, dots5, dots6, dots7,
	dots8, dots9, dots10, dots11, dots12, dots13, dots14, dots15, dots16,
	dots17, dots18, dots19, dots20, dots21, dots22, dots23, dots24, dots25,
	dots26, dots27, dots28;

	/// <summary>
	/// All of these play through the effects source on this object, so the effect toggle controls
	/// them all. The volume scales used in this class are 0.3 for _buttonSnd clicks, 1 for _footSnd
	/// steps and 5 for _monsterGrowlSnd.
	/// </summary>
	public AudioClip _monsterGrowlSnd, _buttonSnd, _errorSnd, _coinSnd, _gemSnd, _footSnd;

	/// <summary>
	/// Opened by the show methods and closed by the back key in Update, which checks them in the
	/// order coin shop, item shop, upgrade.
	/// </summary>
	public GameObject upgradeWindow, itemShopWindow, coinShopWindow;
	public Sprite starBronze1, starBronze2, starBronze3, starSilver1, starSilver2,
	starSilver3, starGold1, starGold2, starGold3;

	/// <summary>
	/// A market link opens the store listing on Android. The same link is passed to the pop-up and
	/// to OpenAppRatingPage.
	/// </summary>
	private string rateUrl = "market://details?id=net.elveza.threeknights";
	/// <summary>
	/// Set at the start of every OnEnable from Application.systemLanguage, before any pop-up is
	/// created. It is used only as the body text passed to AndroidRateUsPopUp.Create.
	/// </summary>
	private string rateText;

	/// <summary>
	/// OnEnable treats 29 as every stage open: all 28 buttons and trails appear at once, no
	/// animation plays, and the map scrolls to button 28. Only the normal-mode key is written, and
	/// the map reads it on its next enable.
	/// </summary>
	public void openAllStages() {
		// Only the normal-mode key changes; _hardStage and _extremeStage keep their values.
		// Example: with _gamePlayMode 2, the next enable still reads _hardStage, so nothing
		// visible changes until mode 1 is active.
		ES2.Save(29, "_normalStage");
	}

	/// <summary>
	/// Called when the rate pop-up closes. RATED and DECLINED both store _reviewState as true,
	/// which stops OnEnable from offering the pop-up again. REMIND leaves the state as it was, so
	/// the pop-up returns on the next enable while the stage is still 8, 15 or 22.
	/// </summary>
	void OnRatePopUpClose(AndroidDialogResult result) {
		// The three named results each have a case. Any other result value skips the switch but
		// still reaches the message pop-up after it.
		switch (result)
		{
		case AndroidDialogResult.RATED:
			// The log lines only go to the Unity log. What the player sees is the message pop-up
			// requested after the switch.
			Debug.Log ("RATED button pressed");
			ES2.Save(true, "_reviewState");
			// The review state is saved before the rating page opens, so it is already stored when
			// the app goes to the store.
			AndroidNativeUtility.OpenAppRatingPage(rateUrl);
			// RATED is the only result that sends the app to the store listing. The break still
			// leads to the message pop-up below, so that pop-up is requested in the same call as
			// the store page.
			break;
			
		case AndroidDialogResult.REMIND:
			Debug.Log ("REMIND button pressed");
			break;
			
		case AndroidDialogResult.DECLINED:
			Debug.Log ("DECLINED button pressed");
			// DECLINED stores the same key and value as RATED. From the save alone, a rating and a
			// refusal look the same, and both end the prompts in every mode, because the key is
			// shared.
			ES2.Save(true, "_reviewState");
			break;
		}
		
		// Shown after every result, REMIND included.
		AN_PoupsProxy.showMessage("Result", result.ToString() +  " button pressed");
	}

	/// <summary>
	/// Toggles music. It mutes or unmutes only the BGM source, shows the X marker while music is
	/// off, and saves 0 for off or 1 for on so the next enable restores the setting.
	/// </summary>
	public void musicSoundToggle() {
		// The branch is chosen from the flag alone, not from audioBGM.mute. A flag of +1 means
		// music is on, so this branch turns it off; -1 takes the else branch.
		if (musicSoundFlag == 1) {
			musicX.SetActive(true);
			// Multiplying by -1 turns +1 into -1 here and -1 into +1 in the else branch. As long
			// as only the toggles and initSoundState write the flag, it holds no other value.
			musicSoundFlag *= -1;
			audioBGM.mute = true;
			// 0 is the one value that initSoundState reads as off. Every other value, including
			// the 1 written below, restores music as on.
			ES2.Save(0, "_musicSnd");
			// The click goes through the effects source, so whether it is heard follows the effect
			// setting, not the music one.
			audio.PlayOneShot(_buttonSnd, 0.3F);
		} else {
			// Turning music back on hides the X marker first, then flips the flag and unmutes. All
			// three changes happen in the same call, so the marker, flag and mute state cannot
			// disagree between frames.
			musicX.SetActive(false);
			musicSoundFlag *= -1;
			audioBGM.mute = false;
			// Writing 1 means the next OnEnable unmutes BGM. A saved 2 or -1 would have the same
			// effect, since only 0 counts as off.
			ES2.Save(1, "_musicSnd");	
			audio.PlayOneShot(_buttonSnd, 0.3F);
		}
	}

	/// <summary>
	/// Works like musicSoundToggle, but on the effects source on this object. Muting it silences
	/// every PlayOneShot in this class, including the step and growl sounds.
	/// </summary>
	public void effectSoundToggle() {
		// Mirrors the music toggle: a flag of +1 means effects are on, and this branch turns them
		// off. The click, steps and growl all share the source muted here.
		if (effectSoundFlag == 1) {
			effectX.SetActive(true);
			effectSoundFlag *= -1;
			// When muting, the click is played first and mute is set right after on the same
			// source. The other branch unmutes before playing, so its click is issued on an
			// unmuted source.
			audio.PlayOneShot(_buttonSnd, 0.3F);
			audio.mute = true;
			// Saving 0 means the next OnEnable mutes this source inside initSoundState. That
			// happens before the stage 0 growl or the coroutine's step sounds are issued, so they
			// stay silent on the next visit too.
			ES2.Save(0, "_effectSnd");			
		} else {
			effectX.SetActive(false);
			// Flips -1 back to +1, so the next call takes the muting branch again.
			effectSoundFlag *= -1;
			// The source is unmuted before the click, so the click plays on it.
			audio.mute = false;
			// Saved before the click, in the same call. A scene load cannot come between the save
			// and the unmute, so the stored value and the live state match.
			ES2.Save(1, "_effectSnd");
			audio.PlayOneShot(_buttonSnd, 0.3F);
		}
	}

	/// <summary>
	/// Copies the saved sound settings onto the flags, the mute states and the X markers. Any saved
	/// value other than 0 counts as on. The flags must agree with the mute states, because both
	/// toggles choose their branch from the flag alone. This needs audio and audioBGM already
	/// fetched, which is why OnEnable calls it after fetching them.
	/// </summary>
	void initSoundState() {
		/* Load Save */
		if (ES2.Load<int>("_musicSnd") == 0) { /* Off */
			// -1 matches the muted source set next, so the next musicSoundToggle call takes its
			// else branch and unmutes. If this were +1 while the source stayed muted, the first
			// toggle press would only confirm the mute.
			musicSoundFlag = -1;
			audioBGM.mute = true;
			// The X marker is shown while the sound is off.
			musicX.SetActive(true);
		} else { /* On */
			// Any saved value other than 0 lands here. Example: a stored 1 or 5 both give flag +1
			// and an audible BGM source.
			musicSoundFlag = 1;
			audioBGM.mute = false;
			musicX.SetActive(false);
		}

		// Effects are restored independently of music, so any of the four on/off combinations can
		// be loaded. Example: _musicSnd 0 with _effectSnd 1 gives silent music but audible clicks,
		// steps and growl.
		if (ES2.Load<int>("_effectSnd") == 0) { /* Off */
			effectSoundFlag = -1;
			audio.mute = true;
			effectX.SetActive(true);
		} else { /* On */
			// Unmutes this object's own source. The growl and step sounds later in the same
			// OnEnable therefore play if effects were last left on.
			effectSoundFlag = 1;
			audio.mute = false;
			effectX.SetActive(false);
		}
	}

	/// <summary>
	/// Runs every time the map is enabled, and before Start on the first enable. It rebuilds the
	/// map from saved data each time: the rate prompt, the sound state, the balances, the scroll
	/// position and which stages are visible.
	/// </summary>
	void OnEnable () {
		// Korean, Japanese and all three Chinese variants get their own prompt text. Every other
		// system language gets English.
		if(Application.systemLanguage == SystemLanguage.Korean) {
			// Each branch assigns a fixed literal. The choice depends only on the device language,
			// read again on every enable, never on the mode or the stage.
			rateText = "삼기사 마음에 드시나요? 리뷰를 남겨주시면 업데이트에 큰 힘이된답니다.";
		}
		else if(Application.systemLanguage == SystemLanguage.Japanese) {
			rateText = "将来のアップデートをサポートするために評価してください！";
		}
		else if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			rateText = "请评价，以支持未来的更新！";
		}
		else {
			// Covers every language not checked above, including one that Unity reports as
			// Unknown.
			rateText = "Please rate to support future updates!";
		}

		// Modes 1, 2 and 3 read _normalStage, _hardStage and _extremeStage. Any other mode value
		// offers no prompt.
		if(ES2.Load<int>("_gamePlayMode") == 1) { /* normal */
			// _reviewState is read inside each mode branch, but it is one key for all modes. Once
			// it is true, no mode offers the prompt again.
			if(ES2.Load<bool>("_reviewState") == false) {
				// The prompt is offered only while the saved stage equals 8, 15 or 22. It repeats
				// on every enable until the stage moves past those values or _reviewState becomes
				// true.
				switch(ES2.Load<int>("_normalStage")) {
				case 8: case 15: case 22:
					// The handler is attached right after creation, so OnRatePopUpClose receives
					// the result of each pop-up created here.
					AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
					rateUs.ActionComplete += OnRatePopUpClose;
					break;

				default:
					break;
				}
			}
		} else if(ES2.Load<int>("_gamePlayMode") == 2) { /* Hard */
			// Hard mode uses the same three trigger values on _hardStage. Example: _hardStage 15
			// with _reviewState false creates the pop-up, whatever _normalStage holds.
			if(ES2.Load<bool>("_reviewState") == false) {
				switch(ES2.Load<int>("_hardStage")) {
				case 8: case 15: case 22:
					AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
					rateUs.ActionComplete += OnRatePopUpClose;
					break;
					
				default:
					break;
				}
			}
		} else if(ES2.Load<int>("_gamePlayMode") == 3) { /* Extreme */
			// Extreme mode follows the same pattern with _extremeStage. A pop-up is created and
			// its handler attached exactly as in the other two modes.
			if(ES2.Load<bool>("_reviewState") == false) {
				switch(ES2.Load<int>("_extremeStage")) {
				case 8: case 15: case 22:
					AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
					rateUs.ActionComplete += OnRatePopUpClose;
					break;
					
				default:
					break;
				}
			}
		}

		// These must be fetched here and not only in Start. OnEnable runs before Start on the
		// first enable, and initSoundState and the PlayOneShot calls below need both sources
		// already set.
		audio = GetComponent<AudioSource>();
		// Fetched from the BGM object, not from this one. Music and effects are separate sources,
		// so each toggle mutes only its own source.
		audioBGM = BGM.GetComponent<AudioSource>();

		// Runs after both fetches and before any PlayOneShot in this method, so the stage 0 growl
		// and the coroutine's first step sound already follow the saved effect setting.
		initSoundState();

		// Both balances are read only when the map is enabled. Nothing in this class updates these
		// labels afterwards.
		gemText.text = ES2.Load<int>("_currentGem").ToString();
		// Example: a saved _currentCoin of 250 and a saved _currentGem of 7 show as 250 and 7. The
		// gem label is written first, but both labels change within the same frame.
		goldText.text = ES2.Load<int>("_currentCoin").ToString();

		/* Setting for content position */
		int currentStage = 0;
		// Uses the same mode-to-key mapping as the rate prompt above. Any other mode leaves
		// currentStage at 0, which takes the stage 0 path below.
		if (ES2.Load<int>("_gamePlayMode") == 1) {
			// Example: mode 1 with a _normalStage of 12 gives currentStage 12. This is the same
			// value the rate prompt above compared with 8, 15 and 22.
			currentStage = ES2.Load<int>("_normalStage");
		} else if (ES2.Load<int>("_gamePlayMode") == 2) {
			currentStage = ES2.Load<int>("_hardStage");
		} else if (ES2.Load<int>("_gamePlayMode") == 3) {
			currentStage = ES2.Load<int>("_extremeStage");
		}
		// Stays 0 for stage 0 and for values outside 1 to 29. The subtraction below then leaves
		// the content's y unchanged.
		float stageBtnYpos = 0;
		// The content's own y is read before it is moved. All positions here are world space, so
		// the result depends on where the scene places the content when the map opens.
		float oldContentYpos = contentObj.transform.position.y;

		// Picks the world y of the current stage's button. Stage 0 has no case here.
		switch(currentStage) {
		// Stage 1 scrolls to button 1 even though that button is still hidden. Its transform still
		// has a position, and the coroutine reveals it later.
		case 1:
			// Only the y of the button's world position is used. The x and z are dropped, because
			// the content is then placed at x 0 and z 0.
			stageBtnYpos = btnLevel1.transform.position.y;
			break;

		case 2:
			// Every position here is read before the reveal switch below runs. A button that is
			// still inactive in the scene still gives its transform position.
			stageBtnYpos = btnLevel2.transform.position.y;
			break;

		case 3:
			stageBtnYpos = btnLevel3.transform.position.y;
			break;

		case 4:
			stageBtnYpos = btnLevel4.transform.position.y;
			break;

		case 5:
			stageBtnYpos = btnLevel5.transform.position.y;
			break;

		case 6:
			stageBtnYpos = btnLevel6.transform.position.y;
			break;

		case 7:
			stageBtnYpos = btnLevel7.transform.position.y;
			break;

		case 8:
			// Worked example: content at world y 0 and button 8 at world y 20 give content y -20.
			// A button that moves with the content ends at world y 0.
			stageBtnYpos = btnLevel8.transform.position.y;
			break;

		case 9:
			stageBtnYpos = btnLevel9.transform.position.y;
			break;

		case 10:
			stageBtnYpos = btnLevel10.transform.position.y;
			break;

		case 11:
			stageBtnYpos = btnLevel11.transform.position.y;
			break;

		case 12:
			stageBtnYpos = btnLevel12.transform.position.y;
			break;

		case 13:
			stageBtnYpos = btnLevel13.transform.position.y;
			break;

		case 14:
			stageBtnYpos = btnLevel14.transform.position.y;
			break;

		case 15:
			// Worked example: content at y 5 and button 15 at y 42.5 give content y -37.5. The
			// content moves by -42.5, the button's full world y.
			stageBtnYpos = btnLevel15.transform.position.y;
			break;

		case 16:
			stageBtnYpos = btnLevel16.transform.position.y;
			break;

		case 17:
			stageBtnYpos = btnLevel17.transform.position.y;
			break;

		case 18:
			stageBtnYpos = btnLevel18.transform.position.y;
			break;

		case 19:
			stageBtnYpos = btnLevel19.transform.position.y;
			break;

		case 20:
			stageBtnYpos = btnLevel20.transform.position.y;
			break;

		case 21:
			stageBtnYpos = btnLevel21.transform.position.y;
			break;

		case 22:
			// Stage 22 is the last of the prompt stages, so the map may scroll here while a rate
			// pop-up has been requested in the same OnEnable.
			stageBtnYpos = btnLevel22.transform.position.y;
			break;

		case 23:
			stageBtnYpos = btnLevel23.transform.position.y;
			break;

		case 24:
			stageBtnYpos = btnLevel24.transform.position.y;
			break;

		case 25:
			stageBtnYpos = btnLevel25.transform.position.y;
			break;

		case 26:
			stageBtnYpos = btnLevel26.transform.position.y;
			break;

		case 27:
			// Each stage from 1 to 27 has its own button here. Only 28 and 29 share one.
			stageBtnYpos = btnLevel27.transform.position.y;
			break;

		// 29 has no button of its own, so it scrolls to the last one.
		case 28: case 29:
			stageBtnYpos = btnLevel28.transform.position.y;
			break;

		default:
			break;
		}
		/* 몇 개 뺄지 결정 */
		var diffYPos = oldContentYpos-stageBtnYpos;
		// This sets an absolute position, not an offset. X and z are forced to 0, and y becomes
		// the content's old y minus the current stage button's world y. Example: content at y 3
		// and button at y 15 give content y -12, a shift of -15, so a button that moves with the
		// content ends at world y 0. For stage 0, or any stage with no case above, stageBtnYpos
		// stays 0 and the content keeps its y, but x and z are still reset to 0.
		contentObj.transform.position = new Vector3(0, diffYPos ,0);

		/* curentStage가 가장 최근(최대레벨) 레벨일 경우. 즉, 이제 다시 올 스테이지일 경우.. */
		if (currentStage == 0) {
			// Stage 0 has no trail before it. Instead of the coroutine, it plays the growl and
			// lights the first stage's fire straight away.
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			// The first stage is found by name rather than through btnLevel0. GameObject.Find
			// returns only active objects, so an active object named level_0 with a direct child
			// Fire_1 must exist here, or this line throws.
			GameObject.Find("level_" + currentStage.ToString()).transform.FindChild("Fire_1").gameObject.SetActive(true);
		}  else {
			// Stage n shows buttons 1 to n-1 and their trails at once. Button n and its trail are
			// left for showDotsLevelBtn to animate. Each case lists every earlier stage, so adding
			// a stage means extending every later case as well as the fields, the scroll switch
			// and the coroutine switch. This code only ever switches buttons and trails on, so
			// hiding later stages relies on their inactive starting state in the scene.
			switch(currentStage) {
			// Stage 1 has no earlier stage to show. The coroutine alone reveals trail 1 and button
			// 1.
			case 1:
				// With no earlier pairs to switch on, stage 1 leaves the whole reveal to the
				// coroutine started below. If the scene starts with every button inactive, nothing
				// shows until the first dot appears.
				break;

			// Example: saved stage 2 shows button 1 and trail 1 here, then the coroutine draws
			// trail 2 and lights button 2.
			case 2:
				btnLevel1.SetActive(true);
				// The parent trail is switched on as well as each dot, because dots under an
				// inactive parent stay hidden. Earlier trails appear all at once, without sound or
				// delay.
				dots1.SetActive(true);
				// Enumerating a Transform visits only its direct children. A dot nested deeper
				// under another dot keeps its own active flag, which this loop does not set.
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Stage 3 switches on two buttons, two trail parents and the dots of trails 1 and 2.
			// The coroutine then adds the third pair.
			case 3:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Three pairs are shown here. Inside each block the order is button, then trail
			// parent, then the parent's direct children.
			case 4:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Stage n repeats stage n-1's blocks and adds one more, so it has n-1 blocks; here
			// that is four.
			case 5:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// SetActive(true) on an object that is already active changes nothing. Buttons or
			// trails that the scene leaves active are therefore unaffected by these calls.
			case 6:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// StartCoroutine runs the coroutine up to its first yield at once. Trail 7's parent
			// and its first dot are therefore switched on in the same OnEnable call as these six
			// pairs.
			case 7:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Stage 8 is also a prompt value. In the mode whose key holds 8, with _reviewState
			// false, the rate pop-up was requested near the top of this same OnEnable, before
			// these seven pairs are switched on.
			case 8:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Pair 8, which a saved stage of 8 would animate, is now switched on at once as the
			// eighth block, with no sound and no wait.
			case 9:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Worked example: if every trail had 5 dots, this case would switch on 9 buttons, 9
			// trail parents and 45 dots in one call, all in the same frame.
			case 10:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Button 11 was the scroll target above, but no block here switches it on. The map
			// centres on the spot where the coroutine will reveal button 11.
			case 11:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Eleven pairs. Once the coroutine finishes, this code has switched on buttons 1 to
			// 12, one for each stage up to the saved number.
			case 12:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Twelve blocks. Every block follows the same three steps, so the count of objects
			// switched on grows linearly with the saved stage.
			case 13:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Thirteen pairs. With the coroutine's pair 14 added, this code switches on buttons 1
			// to 14 in total.
			case 14:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Stage 15 is the second prompt value. The pop-up request, if one is made, comes
			// before this reveal and before the coroutine's first step sound.
			case 15:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Fifteen blocks, ending with pair 15. Pair 15 is the one animated when the saved
			// stage is exactly 15.
			case 16:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			case 17:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Seventeen pairs. Each trail's dots appear in child order, but since they all switch
			// on in one frame here, the order cannot be seen.
			case 18:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Eighteen pairs. Trail 19 is left to the coroutine, with the step sound played once
			// per child dot.
			case 19:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Nineteen blocks. The scroll above used button 20, which stays off until the
			// coroutine reaches its end.
			case 20:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			case 21:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Stage 22 is the last prompt value. A saved stage of 23 or more offers no prompt,
			// whatever _reviewState holds.
			case 22:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Twenty-two pairs, from 1 to 22. The coroutine started below animates trail 23 and
			// button 23.
			case 23:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Twenty-three pairs. Between the steps of the coroutine, the map waits in scaled
			// time, so pausing the time scale here freezes the newest trail but not these pairs.
			case 24:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				break;
				
			// Twenty-four pairs. Adding a stage after 28 would also need a new field pair and a
			// new case in showDotsLevelBtn.
			case 25:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel24.SetActive(true);
				dots24.SetActive(true);
				foreach (Transform child in dots24.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Twenty-five pairs. Button 26 and trail 26 come from showDotsLevelBtn(26).
			case 26:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel24.SetActive(true);
				dots24.SetActive(true);
				foreach (Transform child in dots24.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel25.SetActive(true);
				dots25.SetActive(true);
				foreach (Transform child in dots25.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Twenty-six pairs. The content was already scrolled to button 27 before this block
			// runs.
			case 27:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel24.SetActive(true);
				dots24.SetActive(true);
				foreach (Transform child in dots24.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel25.SetActive(true);
				dots25.SetActive(true);
				foreach (Transform child in dots25.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel26.SetActive(true);
				dots26.SetActive(true);
				foreach (Transform child in dots26.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Twenty-seven pairs. Case 29 adds the 28th pair and starts no coroutine, so 28 is the
			// last stage whose arrival is animated.
			case 28:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel24.SetActive(true);
				dots24.SetActive(true);
				foreach (Transform child in dots24.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel25.SetActive(true);
				dots25.SetActive(true);
				foreach (Transform child in dots25.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel26.SetActive(true);
				dots26.SetActive(true);
				foreach (Transform child in dots26.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel27.SetActive(true);
				dots27.SetActive(true);
				foreach (Transform child in dots27.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			// Shows all 28 buttons and trails at once. The check below then starts no animation.
			case 29:
				btnLevel1.SetActive(true);
				dots1.SetActive(true);
				foreach (Transform child in dots1.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel2.SetActive(true);
				dots2.SetActive(true);
				foreach (Transform child in dots2.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel3.SetActive(true);
				dots3.SetActive(true);
				foreach (Transform child in dots3.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel4.SetActive(true);
				dots4.SetActive(true);
				foreach (Transform child in dots4.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel5.SetActive(true);
				dots5.SetActive(true);
				foreach (Transform child in dots5.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel6.SetActive(true);
				dots6.SetActive(true);
				foreach (Transform child in dots6.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel7.SetActive(true);
				dots7.SetActive(true);
				foreach (Transform child in dots7.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel8.SetActive(true);
				dots8.SetActive(true);
				foreach (Transform child in dots8.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel9.SetActive(true);
				dots9.SetActive(true);
				foreach (Transform child in dots9.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel10.SetActive(true);
				dots10.SetActive(true);
				foreach (Transform child in dots10.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel11.SetActive(true);
				dots11.SetActive(true);
				foreach (Transform child in dots11.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel12.SetActive(true);
				dots12.SetActive(true);
				foreach (Transform child in dots12.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel13.SetActive(true);
				dots13.SetActive(true);
				foreach (Transform child in dots13.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel14.SetActive(true);
				dots14.SetActive(true);
				foreach (Transform child in dots14.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel15.SetActive(true);
				dots15.SetActive(true);
				foreach (Transform child in dots15.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel16.SetActive(true);
				dots16.SetActive(true);
				foreach (Transform child in dots16.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel17.SetActive(true);
				dots17.SetActive(true);
				foreach (Transform child in dots17.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel18.SetActive(true);
				dots18.SetActive(true);
				foreach (Transform child in dots18.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel19.SetActive(true);
				dots19.SetActive(true);
				foreach (Transform child in dots19.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel20.SetActive(true);
				dots20.SetActive(true);
				foreach (Transform child in dots20.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel21.SetActive(true);
				dots21.SetActive(true);
				foreach (Transform child in dots21.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel22.SetActive(true);
				dots22.SetActive(true);
				foreach (Transform child in dots22.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel23.SetActive(true);
				dots23.SetActive(true);
				foreach (Transform child in dots23.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel24.SetActive(true);
				dots24.SetActive(true);
				foreach (Transform child in dots24.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel25.SetActive(true);
				dots25.SetActive(true);
				foreach (Transform child in dots25.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel26.SetActive(true);
				dots26.SetActive(true);
				foreach (Transform child in dots26.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel27.SetActive(true);
				dots27.SetActive(true);
				foreach (Transform child in dots27.transform) {
					child.gameObject.SetActive(true);
				}
				btnLevel28.SetActive(true);
				dots28.SetActive(true);
				foreach (Transform child in dots28.transform) {
					child.gameObject.SetActive(true);
				}
				break;

			default:
				// Reached for negative values and values above 29. Nothing is revealed, and the
				// content kept its y in the scroll step above.
				Debug.Log ("해당하는 currentStage 케이스가 없음.");
				break;
			}

			// Stage 29 means every stage is already shown, so nothing is animated. Every other
			// value starts the coroutine, including values with no case above; an unmatched value
			// only logs there.
			if(currentStage != 29) {
				// The coroutine runs on this component, so deactivating the map stops it part way.
				// The next OnEnable shows the earlier stages at once again and restarts this
				// stage's trail from its first dot, sounds included.
				StartCoroutine(showDotsLevelBtn(currentStage));
			}
		}
	}
	
	/// <summary>
	/// Animates the trail leading to nextStage one dot at a time, then shows that stage's button
	/// with its fire. Only 1 to 28 have a case; anything else logs and ends. OnEnable never starts
	/// this with 0 or 29.
	/// </summary>
	IEnumerator showDotsLevelBtn(int nextStage) {
		// Seconds between dots. Example: a trail with 6 child dots takes 6 × 0.5 = 3 seconds
		// before the growl and the button.
		float delayTime = 0.5f;
		
		// Each case has the same shape: trail parent on, dots one at a time with a step sound and
		// a wait each, then the growl, the button and its Fire_1 child. Only the case matching
		// nextStage runs.
		switch(nextStage) {
		case 1:
			// The trail parent is switched on first. A child switched on under an inactive parent
			// stays hidden.
			dots1.SetActive(true);
			foreach (Transform child in dots1.transform) {
				// Each dot is shown and its step sound played before the wait, so the last dot
				// also waits 0.5 seconds before the button appears. Dots appear in child order.
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				// WaitForSeconds uses scaled time. With Time.timeScale at 0 the trail stops until
				// the scale is raised again.
				yield return new WaitForSeconds(delayTime);
			}
			// The growl uses volume scale 5, against 1 for the steps. The stage 0 growl in
			// OnEnable uses the same 5.
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			// The button is switched on before its Fire_1 child is looked up. The fire's own
			// active flag, set next, therefore shows at once under an active parent.
			btnLevel1.SetActive(true);
			// FindChild looks only at direct children, so each stage button needs a child named
			// exactly Fire_1. If it is missing, the null result throws here and the coroutine
			// ends.
			btnLevel1.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// Worked example: trail 2 with 4 dots shows dot 1 at once, dots 2, 3 and 4 at 0.5, 1.0 and
		// 1.5 seconds, and the growl and button 2 at 2.0 seconds.
		case 2:
			dots2.SetActive(true);
			foreach (Transform child in dots2.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel2.SetActive(true);
			btnLevel2.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// A trail with no children skips the loop and never yields inside it. The growl and button
		// 3 then appear in the same frame the coroutine starts, still inside OnEnable.
		case 3:
			dots3.SetActive(true);
			foreach (Transform child in dots3.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel3.SetActive(true);
			btnLevel3.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// The steps play at volume scale 1 and the growl at 5, all on the effects source. A muted
		// effect setting silences the whole sequence, but the dots and the button still appear.
		case 4:
			dots4.SetActive(true);
			foreach (Transform child in dots4.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel4.SetActive(true);
			btnLevel4.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 5:
			dots5.SetActive(true);
			foreach (Transform child in dots5.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel5.SetActive(true);
			btnLevel5.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 6:
			dots6.SetActive(true);
			foreach (Transform child in dots6.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel6.SetActive(true);
			btnLevel6.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 7:
			dots7.SetActive(true);
			foreach (Transform child in dots7.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel7.SetActive(true);
			btnLevel7.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// Ends the stage 8 sequence. After it, this code has switched on buttons 1 to 8, with
		// Fire_1 lit only on button 8.
		case 8:
			dots8.SetActive(true);
			foreach (Transform child in dots8.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel8.SetActive(true);
			btnLevel8.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 9:
			dots9.SetActive(true);
			foreach (Transform child in dots9.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel9.SetActive(true);
			btnLevel9.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 10:
			dots10.SetActive(true);
			foreach (Transform child in dots10.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel10.SetActive(true);
			btnLevel10.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 11:
			dots11.SetActive(true);
			foreach (Transform child in dots11.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel11.SetActive(true);
			btnLevel11.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 12:
			dots12.SetActive(true);
			foreach (Transform child in dots12.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel12.SetActive(true);
			btnLevel12.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 13:
			dots13.SetActive(true);
			foreach (Transform child in dots13.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel13.SetActive(true);
			btnLevel13.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 14:
			dots14.SetActive(true);
			foreach (Transform child in dots14.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel14.SetActive(true);
			btnLevel14.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// Stage 15 runs the same sequence. Whether a rate pop-up was requested has no bearing on
		// this coroutine.
		case 15:
			dots15.SetActive(true);
			foreach (Transform child in dots15.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel15.SetActive(true);
			btnLevel15.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 16:
			dots16.SetActive(true);
			foreach (Transform child in dots16.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel16.SetActive(true);
			btnLevel16.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 17:
			dots17.SetActive(true);
			foreach (Transform child in dots17.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel17.SetActive(true);
			btnLevel17.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 18:
			dots18.SetActive(true);
			foreach (Transform child in dots18.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel18.SetActive(true);
			btnLevel18.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 19:
			dots19.SetActive(true);
			foreach (Transform child in dots19.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel19.SetActive(true);
			btnLevel19.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 20:
			dots20.SetActive(true);
			foreach (Transform child in dots20.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel20.SetActive(true);
			btnLevel20.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 21:
			dots21.SetActive(true);
			foreach (Transform child in dots21.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel21.SetActive(true);
			btnLevel21.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// Stage 22 works like the other prompt stages: the animation starts from OnEnable
		// regardless of the review state.
		case 22:
			dots22.SetActive(true);
			foreach (Transform child in dots22.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel22.SetActive(true);
			btnLevel22.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 23:
			dots23.SetActive(true);
			foreach (Transform child in dots23.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel23.SetActive(true);
			btnLevel23.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 24:
			dots24.SetActive(true);
			foreach (Transform child in dots24.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel24.SetActive(true);
			btnLevel24.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 25:
			dots25.SetActive(true);
			foreach (Transform child in dots25.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel25.SetActive(true);
			btnLevel25.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 26:
			dots26.SetActive(true);
			foreach (Transform child in dots26.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel26.SetActive(true);
			btnLevel26.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		case 27:
			dots27.SetActive(true);
			foreach (Transform child in dots27.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel27.SetActive(true);
			btnLevel27.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
		// Stage 28 is the last animated stage. The stage 29 path in OnEnable shows button 28
		// without coming here, so it does not switch on that button's Fire_1 child.
		case 28:
			dots28.SetActive(true);
			foreach (Transform child in dots28.transform) {
				child.gameObject.SetActive(true);
				audio.PlayOneShot(_footSnd, 1F);
				yield return new WaitForSeconds(delayTime);
			}
			audio.PlayOneShot(_monsterGrowlSnd, 5F);
			btnLevel28.SetActive(true);
			btnLevel28.transform.FindChild("Fire_1").gameObject.SetActive(true);
			break;
			
		// From OnEnable this is reached for negative saved stages and for values above 29, after
		// the default branch there has already logged its own message.
		default:
			Debug.Log ("No showDotsLevelBtn");
			break;
		}
		// Yields one more frame before the coroutine ends.
		yield return 0;
	}

	/// <summary>
	/// Called with the stage to enter. The number is saved under _enterLevelNum before the
	/// PreLoading scene is loaded, so the key is written before this scene is left.
	/// </summary>
	public void loadLevelStage(int stageNum) {
		// Stage 0 is the only number with an extra effect beyond the save. Example: with _itemTnt
		// 2 and _itemStone 0, entering stage 0 leaves 3 and 1, and entering it again leaves 4 and
		// 2.
		if (stageNum == 0) {
			// Each call with stage 0 adds one TNT and one stone. The counts are read from the save
			// and written straight back.
			ES2.Save(ES2.Load<int>("_itemTnt") + 1, "_itemTnt"); // 초기 한번 획득..
			// The stone count is read and written the same way as the TNT count, as two separate
			// Load and Save pairs.
			ES2.Save(ES2.Load<int>("_itemStone") + 1, "_itemStone"); // 초기 한번 획득..
		}
		
		// The argument is stored as given, with no range check against the 28 stages or the mode.
		// Example: loadLevelStage(-102) would write the same marker value as goTitle.
		ES2.Save(stageNum, "_enterLevelNum");
		audio.PlayOneShot(_buttonSnd, 0.3F);
		// Loading by name needs a scene called PreLoading in the build's scene list.
		Application.LoadLevel("PreLoading");
	}

	/// <summary>
	/// Each show method only activates its window after the click. Closing is left to the windows
	/// themselves or to the back key in Update.
	/// </summary>
	public void showUpgrade() {
		// Opening one window does not close the others, so two or three can be open at once. The
		// back key in Update then closes them one press at a time, in its fixed order.
		audio.PlayOneShot(_buttonSnd, 0.3F);
		upgradeWindow.SetActive(true);
	}

	public void showItemShop() {
		// Calling this while the item shop is already open changes nothing visible, since
		// SetActive(true) on an active object has no effect, but the click sound plays again.
		audio.PlayOneShot(_buttonSnd, 0.3F);
		itemShopWindow.SetActive(true);
	}

	public void showCoinShop() {
		// The coin shop is the first window the back key checks, so it closes before any other
		// window that is also open.
		audio.PlayOneShot(_buttonSnd, 0.3F);
		coinShopWindow.SetActive(true);
	}

	/// <summary>
	/// Leaves for the title through the same PreLoading scene. The trip is marked with -102 under
	/// _enterLevelNum instead of a stage number.
	/// </summary>
	public void goTitle() {
		// The click is issued first, then the time scale is reset, then the marker is saved and
		// the scene loaded, all in one call.
		audio.PlayOneShot(_buttonSnd, 0.3F);
		// Resets the time scale before leaving. A paused or slowed scale set elsewhere would
		// otherwise carry into the next scene.
		Time.timeScale = 1F;
		// goTitle and loadLevelStage share the same key and the same destination scene, and only
		// the stored value differs.
		ES2.Save(-102, "_enterLevelNum");
		Application.LoadLevel("PreLoading");
	}

	/// <summary>
	/// Fetches the same two components that OnEnable already fetched on the first enable.
	/// </summary>
	void Start () {
		// Start runs once, on the first enable, after OnEnable has already fetched the same two
		// components. Later enables rely only on OnEnable's fetch.
		audio = GetComponent<AudioSource>();
		audioBGM = BGM.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Handles the back key, closing one layer per press. The coin shop is checked first, then the
	/// item shop, then upgrades. If none is open, the press goes to the title.
	/// </summary>
	void Update() {
		// GetKeyDown is true only in the frame the key goes down, so one press closes at most one
		// layer, even if the key is held.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// activeSelf reads only the window's own flag, not its parents'. A window switched on
			// under an inactive parent still counts as open here and takes the press.
			if(coinShopWindow.activeSelf == true) {
				// A not-enough pop-up inside the coin shop closes before the shop itself, so two
				// presses are needed to leave the shop while the pop-up is open.
				if(coinShopWindow.GetComponent<GuiCoinShop>().canvasNotEnoughGem.activeSelf == true) {
					// Closing goes through the pop-up's own closeCanvas, not through
					// SetActive(false), so whatever that method does on close still runs.
					coinShopWindow.GetComponent<GuiCoinShop>().canvasNotEnoughGem.GetComponent<GuiNotEnoughGem>().closeCanvas();
				} else {
					// Hiding is left to the shop component's hideCanvas. This class never switches
					// coinShopWindow off itself, so the window's activeSelf depends on that
					// method.
					coinShopWindow.GetComponent<GuiCoinShop>().hideCanvas();
				}
			} else if(itemShopWindow.activeSelf == true) {
					// The item shop works the same way: its not-enough-coin pop-up closes first,
					// then the shop.
					if(itemShopWindow.GetComponent<GuiItemShop>().canvasNotEnoughCoin.activeSelf == true) {
						// The item shop's pop-up is closed through its own closeCanvas, the same
						// way as the coin shop's pop-up.
						itemShopWindow.GetComponent<GuiItemShop>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().closeCanvas();
					} else {
						// hideCanvas on the item shop is called only when its pop-up is already
						// closed, which is why the pop-up takes the first press.
						itemShopWindow.GetComponent<GuiItemShop>().hideCanvas();
					}
			} else if(upgradeWindow.activeSelf == true) {
					// Upgrades close the same way, but through hideCanvasUpgrade rather than
					// hideCanvas.
					if(upgradeWindow.GetComponent<GuiUpgrade>().canvasNotEnoughCoin.activeSelf == true) {
						// The upgrade window's pop-up uses the same GuiNotEnoughCoin component as
						// the item shop's, reached through GuiUpgrade instead.
						upgradeWindow.GetComponent<GuiUpgrade>().canvasNotEnoughCoin.GetComponent<GuiNotEnoughCoin>().closeCanvas();
					} else {
						// Closing the upgrade window is the last option before the title. With all
						// three windows closed, the next press reaches goTitle.
						upgradeWindow.GetComponent<GuiUpgrade>().hideCanvasUpgrade();
					}
			} else {
				// With no window open, the back key leaves the map through goTitle, including its
				// click and its time scale reset.
				goTitle();
			}
		}
	}
}
