/*
 * Keeps a persistent object that compares the build's newVersion with the number stored in ES2
 * under "_currentVersion". When they differ, it runs a one-time data migration and then stores the
 * new number. Depending on the exact target version, the migration reloads item abilities from the
 * "item_ability" CSV into ES2 keys, resets saved stage stars, or writes fixed coin and TNT values.
 * A first launch only records the version.
 */
using UnityEngine;

public class VersionManagerScript : MonoBehaviour {
	public float newVersion;//내가 코드를 치면서 업데이트하는 변수임. 버전 번호.
	
	/// <summary>
	/// Row capacity for item_ability, matching the four ES2 keys per ability (suffixes 1 to 4) that
	/// setItemAbility writes.
	/// </summary>
	private int itemAbilityLength = 4;
	/// <summary>
	/// Index i holds CSV row i and is saved under the key suffix i+1.
	/// </summary>
	public float[] SpikeHitFactor;
	public float[] TrapHitFactor;
	public float[] BombHitFactor;
	public float[] TntHitFactor;
	public float[] HealValue;
	public float[] AutoHealValue;
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object across scene loads, and the version check runs once here
	/// in Awake.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
		
		// No stored version means a fresh install. The current number is saved and no migration
		// runs, so migrations only ever touch data from an earlier version.
		if(!ES2.Exists("_currentVersion")){
			ES2.Save<float>(newVersion, "_currentVersion");
		} else {
			Debug.Log("newVersion : "+newVersion);

			//버전이 달라진 경우 업데이트 함수를 실행함.
			if(newVersion != ES2.Load<float>("_currentVersion")){
				versionUpdate(newVersion);
			}
		}
	}
	
	/// <summary>
	/// Each block is a separate exact float comparison, so at most one matches per call, and a
	/// version with no block only updates the stored number. Migrations do not chain: skipping
	/// several versions runs only the target version's block.
	/// </summary>
	private void versionUpdate(float newVersion){
		// For this version, stars are reset first and then item abilities are reloaded and saved.
		if(newVersion == 1.06f){
			resetStars();
			readItemAbility();
		}
		if(newVersion == 1.04f){
			readItemAbility();
		}
		if(newVersion == 0.3999998f){
			ES2.Save<int>(800, "_freecoin1");
			ES2.Save<int>(2000, "_freecoin2");
			ES2.Save<int>(2800, "_freecoin3");
			ES2.Save<int>(4800, "_freecoin4");
		}
		if(newVersion == 0.3999993f){
			ES2.Save<float>(50.0f, "_TntHitFactor1");
			ES2.Save<float>(200.0f, "_TntHitFactor2");
			ES2.Save<float>(450.0f, "_TntHitFactor3");
			ES2.Save<float>(800.0f, "_TntHitFactor4");
		}
		// The version is saved last, so if a migration step throws, the old number stays stored
		// and the migration runs again on the next launch.
		ES2.Save<float>(newVersion, "_currentVersion");
	}
	
	/// <summary>
	/// Allocates fresh arrays, copies the non-empty cells of each CSV row into them, then writes
	/// all 24 values to ES2. Empty cells are saved as 0, and more than four rows would throw
	/// IndexOutOfRangeException.
	/// </summary>
	private void readItemAbility(){
		initItemAbilityArray();
		var dic = CSVReader.Read("item_ability");
		for(var i=0; i<dic.Count; i++) {
			if(dic[i]["SpikeHitFactor"].ToString().CompareTo(string.Empty) != 0){
				SpikeHitFactor[i] = (float)dic[i]["SpikeHitFactor"];
			}
			if(dic[i]["TrapHitFactor"].ToString().CompareTo(string.Empty) != 0){
				TrapHitFactor[i] = (float)dic[i]["TrapHitFactor"];
			}
			if(dic[i]["BombHitFactor"].ToString().CompareTo(string.Empty) != 0){
				BombHitFactor[i] = (float)dic[i]["BombHitFactor"];
			}
			if(dic[i]["TntHitFactor"].ToString().CompareTo(string.Empty) != 0){
				TntHitFactor[i] = (float)dic[i]["TntHitFactor"];
			}
			if(dic[i]["HealValue"].ToString().CompareTo(string.Empty) != 0){
				HealValue[i] = (float)dic[i]["HealValue"];
			}
			if(dic[i]["AutoHealValue"].ToString().CompareTo(string.Empty) != 0){
				AutoHealValue[i] = (float)dic[i]["AutoHealValue"];
			}
		}
		setItemAbility();
	}
	
	/// <summary>
	/// Always four zeroed slots per ability, so rows missing from the CSV are saved as 0.
	/// </summary>
	private void initItemAbilityArray(){
		SpikeHitFactor = new float[itemAbilityLength];
		TrapHitFactor = new float[itemAbilityLength];
		BombHitFactor = new float[itemAbilityLength];
		TntHitFactor = new float[itemAbilityLength];
		HealValue = new float[itemAbilityLength];
		AutoHealValue = new float[itemAbilityLength];
	}
	
	/// <summary>
	/// The key suffix is the array index plus one. For example, TntHitFactor[2] is stored as
	/// "_TntHitFactor3".
	/// </summary>
	private void setItemAbility(){
		ES2.Save<float>(SpikeHitFactor[0], "_SpikeHitFactor1");
		ES2.Save<float>(SpikeHitFactor[1], "_SpikeHitFactor2");
		ES2.Save<float>(SpikeHitFactor[2], "_SpikeHitFactor3");
		ES2.Save<float>(SpikeHitFactor[3], "_SpikeHitFactor4");

		ES2.Save<float>(TrapHitFactor[0], "_TrapHitFactor1");
		ES2.Save<float>(TrapHitFactor[1], "_TrapHitFactor2");
		ES2.Save<float>(TrapHitFactor[2], "_TrapHitFactor3");
		ES2.Save<float>(TrapHitFactor[3], "_TrapHitFactor4");
		
		ES2.Save<float>(BombHitFactor[0], "_BombHitFactor1");
		ES2.Save<float>(BombHitFactor[1], "_BombHitFactor2");
		ES2.Save<float>(BombHitFactor[2], "_BombHitFactor3");
		ES2.Save<float>(BombHitFactor[3], "_BombHitFactor4");
		
		ES2.Save<float>(TntHitFactor[0], "_TntHitFactor1");
		ES2.Save<float>(TntHitFactor[1], "_TntHitFactor2");
		ES2.Save<float>(TntHitFactor[2], "_TntHitFactor3");
		ES2.Save<float>(TntHitFactor[3], "_TntHitFactor4");
		
		ES2.Save<float>(HealValue[0], "_HealValue1");
		ES2.Save<float>(HealValue[1], "_HealValue2");
		ES2.Save<float>(HealValue[2], "_HealValue3");
		ES2.Save<float>(HealValue[3], "_HealValue4");
		
		ES2.Save<float>(AutoHealValue[0], "_AutoHealValue1");
		ES2.Save<float>(AutoHealValue[1], "_AutoHealValue2");
		ES2.Save<float>(AutoHealValue[2], "_AutoHealValue3");
		ES2.Save<float>(AutoHealValue[3], "_AutoHealValue4");
	}
	
	/// <summary>
	/// Writes 0 to stage keys 0 through 28 for both the "_hstarsStage" and "_estarsStage" prefixes,
	/// 58 keys in all.
	/// </summary>
	private void resetStars()
	{
		ES2.Save<int>(0, "_hstarsStage0");
		ES2.Save<int>(0, "_hstarsStage1");
		ES2.Save<int>(0, "_hstarsStage2");
		ES2.Save<int>(0, "_hstarsStage3");
		ES2.Save<int>(0, "_hstarsStage4");
		ES2.Save<int>(0, "_hstarsStage5");
		ES2.Save<int>(0, "_hstarsStage6");
		ES2.Save<int>(0, "_hstarsStage7");
		ES2.Save<int>(0, "_hstarsStage8");
		ES2.Save<int>(0, "_hstarsStage9");
		ES2.Save<int>(0, "_hstarsStage10");
		ES2.Save<int>(0, "_hstarsStage11");
		ES2.Save<int>(0, "_hstarsStage12");
		ES2.Save<int>(0, "_hstarsStage13");
		ES2.Save<int>(0, "_hstarsStage14");
		ES2.Save<int>(0, "_hstarsStage15");
		ES2.Save<int>(0, "_hstarsStage16");
		ES2.Save<int>(0, "_hstarsStage17");
		ES2.Save<int>(0, "_hstarsStage18");
		ES2.Save<int>(0, "_hstarsStage19");
		ES2.Save<int>(0, "_hstarsStage20");
		ES2.Save<int>(0, "_hstarsStage21");
		ES2.Save<int>(0, "_hstarsStage22");
		ES2.Save<int>(0, "_hstarsStage23");
		ES2.Save<int>(0, "_hstarsStage24");
		ES2.Save<int>(0, "_hstarsStage25");
		ES2.Save<int>(0, "_hstarsStage26");
		ES2.Save<int>(0, "_hstarsStage27");
		ES2.Save<int>(0, "_hstarsStage28");
		
		ES2.Save<int>(0, "_estarsStage0");
		ES2.Save<int>(0, "_estarsStage1");
		ES2.Save<int>(0, "_estarsStage2");
		ES2.Save<int>(0, "_estarsStage3");
		ES2.Save<int>(0, "_estarsStage4");
		ES2.Save<int>(0, "_estarsStage5");
		ES2.Save<int>(0, "_estarsStage6");
		ES2.Save<int>(0, "_estarsStage7");
		ES2.Save<int>(0, "_estarsStage8");
		ES2.Save<int>(0, "_estarsStage9");
		ES2.Save<int>(0, "_estarsStage10");
		ES2.Save<int>(0, "_estarsStage11");
		ES2.Save<int>(0, "_estarsStage12");
		ES2.Save<int>(0, "_estarsStage13");
		ES2.Save<int>(0, "_estarsStage14");
		ES2.Save<int>(0, "_estarsStage15");
		ES2.Save<int>(0, "_estarsStage16");
		ES2.Save<int>(0, "_estarsStage17");
		ES2.Save<int>(0, "_estarsStage18");
		ES2.Save<int>(0, "_estarsStage19");
		ES2.Save<int>(0, "_estarsStage20");
		ES2.Save<int>(0, "_estarsStage21");
		ES2.Save<int>(0, "_estarsStage22");
		ES2.Save<int>(0, "_estarsStage23");
		ES2.Save<int>(0, "_estarsStage24");
		ES2.Save<int>(0, "_estarsStage25");
		ES2.Save<int>(0, "_estarsStage26");
		ES2.Save<int>(0, "_estarsStage27");
		ES2.Save<int>(0, "_estarsStage28");
	}
}
