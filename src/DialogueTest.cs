/*
 * Runs a dialogue scene. On enable it subscribes to the Dialogue component's start, end, event and
 * line-change notifications, and then starts it. Each new line's speaker name decides which avatar
 * objects on the SceneManager are shown. When the dialogue ends, or Escape is pressed, the level
 * number saved under _enterLevelNum decides where to go next: a stage, the world map or the
 * ending. The stage and world-map exits save a new encoded level number and then load the
 * PreLoading scene.
 */
using UnityEngine;

public class DialogueTest : MonoBehaviour {
	
	/// <summary>
	/// Taken from this object on enable. DialogueNextScript reaches it through the object tagged
	/// dialogue to advance lines.
	/// </summary>
	public Dialogue myDialogue;
	SceneManager SceneManager;
	/// <summary>
	/// Set to false when the dialogue starts and to true when it ends.
	/// </summary>
	bool _canplay = true;
	
	void Update()
	{
		// Escape skips the dialogue and takes the same exit as the end-of-dialogue handler, using
		// the same level table.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			// Reads the saved level number again on each press, so any value saved in the meantime
			// is used.
			int levelNum = ES2.Load<int> ("_enterLevelNum");
			// Levels 0, 7, 14, 21 and 28 go to moveScene with the same number, 8, 15 and 22 go to
			// the world map, and 29 goes to the ending. Any other value makes Escape do nothing.
			switch(levelNum)
			{
			case 0: moveScene(0); break;
			case 7: moveScene(7); break;
			case 8: moveWorldMap(); break;
			case 14: moveScene(14); break;
			case 15: moveWorldMap(); break;
			case 21: moveScene(21); break;
			case 22: moveWorldMap(); break;
			case 28: moveScene(28); break;
			case 29: moveEndig(); break;
			default: break;
			}
		}
	}
	
	void OnEnable()
	{
		// Finds the scene object named SceneManager. Its avatar and button fields are used by the
		// line-change handler below.
		this.SceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager> ();

		myDialogue = GetComponent<Dialogue>();
		myDialogue.OnStart += delegate()
		{
			_canplay = false;
		};
		
		// Repeats the level table used for Escape in Update, so a change to one table has to be
		// made in the other too.
		myDialogue.OnEnd += delegate()
		{
			_canplay = true;

			int levelNum = ES2.Load<int> ("_enterLevelNum");
			switch(levelNum)
			{
			case 0: moveScene(0); break;
			case 7: moveScene(7); break;
			case 8: moveWorldMap(); break;
			case 14: moveScene(14); break;
			case 15: moveWorldMap(); break;
			case 21: moveScene(21); break;
			case 22: moveWorldMap(); break;
			case 28: moveScene(28); break;
			case 29: moveEndig(); break;
			default: break;
			}
		};
		
		myDialogue.OnEvent += delegate(string EventName)
		{
			if( EventName == "ShakeScreen" )
			{
			}
		};
		
		// Called for each new dialogue line. The arrow and next-button objects are hidden first.
		// Each block below compares the speaker name for exact string equality against one
		// spelling per language and, on a match, sets the active state of all eight avatars. A
		// name that matches no block leaves the avatars as they were.
		myDialogue.OnDialogueChanged += delegate(DialogueModel DialogueItem)
		{
			this.SceneManager.arrowObj.SetActive( false );
			this.SceneManager.nextBtnObj.SetActive( false );

			// Blocks for a single speaker show only the matching avatar and hide the other seven.
			if( DialogueItem.name == "레오" || DialogueItem.name == "Leo" || DialogueItem.name == "レオ" || DialogueItem.name == "里奥" || DialogueItem.name == "裏奧" )
			{
				this.SceneManager.avatarLeo.SetActive( true );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "루시" || DialogueItem.name == "Lucy" || DialogueItem.name == "ルーシ" || DialogueItem.name == "露西" || DialogueItem.name == "露西" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( true );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "로이드" || DialogueItem.name == "Lloyd" || DialogueItem.name == "ロイード" || DialogueItem.name == "劳埃德" || DialogueItem.name == "勞埃德" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( true );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "숲속의 오우거" || DialogueItem.name == "Ogre in the Woods" || DialogueItem.name == "森の中のオーが" || DialogueItem.name == "树林中的钻木怪兽" || DialogueItem.name == "樹林中的鑽木怪獸" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( true );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "해적왕" || DialogueItem.name == "King of Pirates" || DialogueItem.name == "海賊王" || DialogueItem.name == "海盗王" || DialogueItem.name == "海盜王" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( true );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "오크 왕" || DialogueItem.name == "Orc King" || DialogueItem.name == "オルカ王" || DialogueItem.name == "奥克 王" || DialogueItem.name == "奧克 王" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( true );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "매드 킹" || DialogueItem.name == "Mad King" || DialogueItem.name == "メッドキング" || DialogueItem.name == "魔王之城" || DialogueItem.name == "魔王之城" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( true );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			if( DialogueItem.name == "의문의 사나이" || DialogueItem.name == "Mysterious Man" || DialogueItem.name == "疑問の男" || DialogueItem.name == "可疑的男子" || DialogueItem.name == "可疑的男子" )
			{
				this.SceneManager.avatarLeo.SetActive( false );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( false );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( true );
			}
			
			// A combined two-speaker name shows both of those avatars together and hides the
			// remaining six.
			if( DialogueItem.name == "레오, 로이드" || DialogueItem.name == "Leo, Lloyd" || DialogueItem.name == "レオ, ロイード" || DialogueItem.name == "里奥, 劳埃德" || DialogueItem.name == "裏奧, 勞埃德" )
			{
				this.SceneManager.avatarLeo.SetActive( true );
				this.SceneManager.avatarLucy.SetActive( false );
				this.SceneManager.avatarLloyd.SetActive( true );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
			
			// A combined three-speaker name shows those three avatars and hides the other five.
			if( DialogueItem.name == "레오, 루시, 로이드" || DialogueItem.name == "Leo, Lucy, Lloyd" || DialogueItem.name == "レオ, ルーシ, ロイード" || DialogueItem.name == "里奥, 露西, 劳埃德" || DialogueItem.name == "裏奧, 露西, 勞埃德" )
			{
				this.SceneManager.avatarLeo.SetActive( true );
				this.SceneManager.avatarLucy.SetActive( true );
				this.SceneManager.avatarLloyd.SetActive( true );
				this.SceneManager.avatarOgreInTheWoods.SetActive( false );
				this.SceneManager.avatarKingOfPirates.SetActive( false );
				this.SceneManager.avatarOrcKing.SetActive( false );
				this.SceneManager.avatarMadKing.SetActive( false );
				this.SceneManager.avatarMysteriousMan.SetActive( false );
			}
		};
		
		// Playback starts only after all the handlers above are attached.
		myDialogue.Play();
	}
	
	/// <summary>
	/// Encodes a return to the world map by saving the level number plus one, multiplied by -1000.
	/// For example, level 8 becomes (8+1)*-1000 = -9000 before PreLoading is loaded.
	/// </summary>
	public void moveWorldMap()
	{
		int levelNum = ES2.Load<int> ("_enterLevelNum");
		levelNum += 1; levelNum *= -1000;
		ES2.Save(levelNum, "_enterLevelNum");
		Application.LoadLevel("PreLoading");
	}
	
	/// <summary>
	/// Saves the negated stage number and loads PreLoading. For example, moveScene(7) saves -7.
	/// </summary>
	public void moveScene(int stageNum)
	{
		stageNum *= -1;
		// Zero stays zero after negation, so stage 0 is saved as -1 instead.
		if( stageNum == 0 ) stageNum = -1;
		// Applies the world-map encoding when the negated value is 8, 15, 22 or 29. For example,
		// an input of -15 becomes 15 and is then saved as (15+1)*-1000 = -16000.
		if( stageNum == 8 || stageNum == 15 || stageNum == 22 || stageNum == 29 ) { stageNum += 1; stageNum *= -1000; }
		ES2.Save(stageNum, "_enterLevelNum");
		Application.LoadLevel("PreLoading");
	}
	
	/// <summary>
	/// Loads the Ending scene directly and leaves the saved level number unchanged.
	/// </summary>
	public void moveEndig()
	{
		Application.LoadLevel("Ending");
	}
}
