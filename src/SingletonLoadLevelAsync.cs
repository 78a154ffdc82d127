/*
 * Lazily created singleton that loads one scene asynchronously with activation held back, and
 * reports both raw and smoothed progress. LoadLevelAsync starts the loading coroutine and sets
 * mIsLoading; while that flag is set, further calls return false. In each frame, Update raises the
 * smoothed value by SmoothFactor per second, capped at the operation's progress. Once the value
 * sits at 0.9 on a second check, Update allows the scene to activate. The Full properties divide
 * by 0.9, so a display reaches 1 at that point.
 */
using UnityEngine;
using System.Collections;

public class SingletonLoadLevelAsync : MonoBehaviour {


	private bool mIsLoading;		//是否正在加载标记
	private AsyncOperation mAsync;	//异步加载

	private float mSmoothedProgress;	//实际显示的进度0.0 ~ 1.0
	public  float SmoothFactor{			//获取/修改匀速因子值
		get{
			return mSmoothFactor;
		}
		set{
			mSmoothFactor = value;
		}
	}
	
	#region 一些以属性模式提供的可读信息
	public  bool IsLoading{		//是否正在加载
		get{
			return mIsLoading;
		}
	}
	
	public  bool IsDone{	//加载是否已结束
		get{
			if(null != mAsync ){
				return mAsync.isDone;
			}else{
				return false;
			}
		}
	}
	
	public  float RawProgress{			//原始进度
		get{
			if( null != mAsync ){
				return mAsync.progress;
			}else{
				return 0.0f;
			}
		}
	}
	
	public  float SmoothProgress{		//匀速化进度
		get{
			return mSmoothedProgress;
		}
	}
	
	public  float FullRawProgress{		//90%后的进度(原始完整进度)   
		get{
			if (null != mAsync) {
				// For example, a raw value of 0.45 reads as 0.5, and the 0.9 hold reads as 1.
				return mAsync.progress / 0.9f;
			}
			else {
				return 0.0f;
			}
		}
	}
	
	public  float FullSmoothProgress{	//90%后的进度(匀速化进度)
		get{
			return mSmoothedProgress / 0.9f;
		}
	}
	#endregion

	/*
	 * 通过将匀速化因子设置得越大，使得displayProgress在变化时不连续，更有卡顿感
	 * 而不设置匀速化，进度显示会忽喜忽悲，使体验不好
	 */
	private float mSmoothFactor = 1.50f;

	/*
	 * 解决真正的进度会欺骗(进度只达到90%)但我们的需求是进度需要补一下显示100%
	 */
	private bool	mIsFirstSmoothProgressEnd = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(null != mAsync ){
			// At factor 1.5 with 20 ms frames this adds 0.03 per frame, but the cap below keeps it
			// from passing the real progress.
			mSmoothedProgress += mSmoothFactor * Time.deltaTime;		//匀速增加的smoothProgress
			if( mSmoothedProgress > mAsync.progress){
				mSmoothedProgress = mAsync.progress;
			}
		}		

		//最后匀速增长阶段，很快显示100%
		if( Mathf.Approximately( mSmoothedProgress , 0.9f) ){
			// The first frame at 0.9 only clears this flag, so activation comes no earlier than
			// the next frame that is still at 0.9.
			if( mIsFirstSmoothProgressEnd ){
				mIsFirstSmoothProgressEnd = false;
			}else{
				// mAsync is non-null here, because mSmoothedProgress only rises while mAsync is
				// set.
				mAsync.allowSceneActivation = true;
			}
		}
	}

	private static SingletonLoadLevelAsync Instance;
	private static GameObject Container;
	/// <summary>
	/// The first call creates a host GameObject and keeps the component in a static field; later
	/// calls return that same instance.
	/// </summary>
	public static SingletonLoadLevelAsync GetInstance(){
		if( null == Instance ){
			Container = new GameObject("SingletonLoadLevelAsync");			
			Instance = Container.AddComponent(typeof(SingletonLoadLevelAsync)) as SingletonLoadLevelAsync;
		}

		return Instance;
	}

	public  bool LoadLevelAsync( int index ){
		if( mIsLoading ){
			return false;
		}
		
		mIsLoading = true;
		StartCoroutine( loadLevelAsync( index ) );
		
		return true;
	}
	
	public  bool LoadLevelAsync( string levelName ){
		if( mIsLoading ){
			return false;
		}
		
		mIsLoading = true;
		StartCoroutine( loadLevelAsync( levelName ) );
		
		return true;
	}
	
	private IEnumerator loadLevelAsync( int index ){
		mAsync = Application.LoadLevelAsync( index );
		// Held back so the operation stops at 0.9 progress until Update allows activation.
		mAsync.allowSceneActivation = false;
		yield return mAsync;
	}
	
	private IEnumerator loadLevelAsync( string levelName ){
		mAsync = Application.LoadLevelAsync( levelName );
		mAsync.allowSceneActivation = false;
		yield return mAsync;
	}
}
