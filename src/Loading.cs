/*
 * Loading screen that asks the shared async loader to load Stage_22. Each frame it copies the
 * loader's smoothed full progress and draws it as a centered 500-pixel bar below a label.
 */
using UnityEngine;

public class Loading : MonoBehaviour {


	public GUISkin Skin;
	private float mProgress;

	// Use this for initialization
	void Start () {
		SingletonLoadLevelAsync.GetInstance().LoadLevelAsync("Stage_22");
	}

	// Update is called once per frame
	void Update () {
		// Read every frame so that OnGUI draws the latest value.
		mProgress  =  SingletonLoadLevelAsync.GetInstance().FullSmoothProgress;

	}

    void OnGUI()
    {
        GUI.skin = Skin; // 使用自定义样式皮肤


        // 显示进度
        GUI.HorizontalScrollbar(new Rect( (Screen.width-500)/2,
            Screen.height / 2 - 22.5f, 500, 45),
          0, mProgress, 0F, 1F);
        GUI.Label(new Rect((Screen.width - 500) / 2, (Screen.height - 140) / 2, 500, 45),
            "loading……");
       

    }
}
