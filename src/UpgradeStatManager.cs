/*
 * Loads per-level upgrade stats for three knights from the CSV resources "knight1", "knight2" and
 * "knight3", and serves them by knight number and level. On each enable, initUpgradeState first
 * allocates twelve fresh 17-slot arrays per knight. Then the three read methods copy each
 * non-empty cell of CSV row i into slot i of the matching array. Each getter picks an array with a
 * switch on knightNum (1 to 3), indexes it with targetLevel, and stores the result in a private
 * field that it then returns. The static statDB is set to whichever instance most recently ran a
 * load.
 */
using UnityEngine;

public class UpgradeStatManager : MonoBehaviour {

	/// <summary>
	/// Static handle assigned by each read method, so it ends up pointing at the last instance that
	/// loaded. It stays null until some instance is first enabled.
	/// </summary>
	public static UpgradeStatManager statDB = null;
	
	/// <summary>
	/// Slot count for every stat array, which caps how many CSV data rows a read loop can take. An
	/// 18th row would write index 17 and throw IndexOutOfRangeException. Valid levels are the
	/// indexes 0 to 16.
	/// </summary>
	private int knightUpgradeLength = 17;
	/// <summary>
	/// The suffix 1, 2 or 3 is the knight number, and the index is the level. Unity serializes
	/// these public arrays, but any Inspector values are replaced by new arrays on every enable.
	/// </summary>
	public float[] Power1, Power2, Power3;
	public float[] MoveSpeed1, MoveSpeed2, MoveSpeed3;
	public float[] HitFactor1, HitFactor2, HitFactor3;
	public float[] AttackInterval1, AttackInterval2, AttackInterval3;
	public float[] CriticalHitProbability1, CriticalHitProbability2, CriticalHitProbability3;
	public float[] DecreaseCriticalHitDamageRatio1, DecreaseCriticalHitDamageRatio2, DecreaseCriticalHitDamageRatio3;
	public float[] Magic1Count1, Magic1Count2, Magic1Count3;
	public float[] Magic2Count1, Magic2Count2, Magic2Count3;
	public float[] Magic1SpawnTime1, Magic1SpawnTime2, Magic1SpawnTime3;
	public float[] Magic2SpawnTime1, Magic2SpawnTime2, Magic2SpawnTime3;
	public float[] Magic1HitFactor1, Magic1HitFactor2, Magic1HitFactor3;
	public float[] Magic2HitFactor1, Magic2HitFactor2, Magic2HitFactor3;

	/// <summary>
	/// Each field holds the last value its getter resolved. A getter given an unknown knightNum
	/// returns this earlier value unchanged, which is 0 if no lookup has succeeded yet.
	/// </summary>
	private float _targetPower;
	private float _targetMoveSpeed;
	private float _targetHitFactor;
	private float _targetAttackInterval;
	private float _targetCriticalHitProbability;
	private float _targetDecreaseCriticalHitDamageRatio;
	private float _targetMagic1Count;
	private float _targetMagic2Count;
	private float _targetMagic1SpawnTime;
	private float _targetMagic2SpawnTime;
	private float _targetMagic1HitFactor;
	private float _targetMagic2HitFactor;
	
	/// <summary>
	/// Unity calls this each time the component becomes enabled, so disabling and re-enabling
	/// reloads all three CSVs from scratch.
	/// </summary>
	private void OnEnable () {
		initUpgradeState();
	}
	
	/// <summary>
	/// Allocation must come first. The read methods write into these arrays and would hit null
	/// arrays otherwise, and allocating after reading would wipe the loaded values. The method
	/// returns true unconditionally.
	/// </summary>
	public bool initUpgradeState(){
		initKnightUpgradeArray();
		
		readKnightUpgrade1();
		readKnightUpgrade2();
		readKnightUpgrade3();
		return true;
	}
	
	/// <summary>
	/// Fills the knight-1 arrays. For each CSV row i, every column whose text is non-empty is
	/// stored at index i, and empty cells keep the 0 from allocation. For example, a row 3 with
	/// Power1 filled and MoveSpeed1 blank sets Power1[3] and leaves MoveSpeed1[3] at 0.
	/// </summary>
	private void readKnightUpgrade1(){
		statDB = this;
		var dic = CSVReader.Read("knight1");
		for(var i=0; i<dic.Count; i++) {
			// The cell is turned into a string and compared with the empty string, so a blank cell
			// is skipped instead of cast. Column keys carry the knight suffix, so this file's
			// headers must read Power1, MoveSpeed1 and so on.
			if(dic[i]["Power1"].ToString().CompareTo(string.Empty) != 0){
				Power1[i] = (float)dic[i]["Power1"];
			}
			if(dic[i]["MoveSpeed1"].ToString().CompareTo(string.Empty) != 0){
				MoveSpeed1[i] = (float)dic[i]["MoveSpeed1"];
			}
			if(dic[i]["HitFactor1"].ToString().CompareTo(string.Empty) != 0){
				HitFactor1[i] = (float)dic[i]["HitFactor1"];
			}
			if(dic[i]["AttackInterval1"].ToString().CompareTo(string.Empty) != 0){
				AttackInterval1[i] = (float)dic[i]["AttackInterval1"];
			}
			if(dic[i]["CriticalHitProbability1"].ToString().CompareTo(string.Empty) != 0){
				CriticalHitProbability1[i] = (float)dic[i]["CriticalHitProbability1"];
			}
			if(dic[i]["DecreaseCriticalHitDamageRatio1"].ToString().CompareTo(string.Empty) != 0){
				DecreaseCriticalHitDamageRatio1[i] = (float)dic[i]["DecreaseCriticalHitDamageRatio1"];
			}
			if(dic[i]["Magic1Count1"].ToString().CompareTo(string.Empty) != 0){
				Magic1Count1[i] = (float)dic[i]["Magic1Count1"];
			}
			if(dic[i]["Magic2Count1"].ToString().CompareTo(string.Empty) != 0){
				Magic2Count1[i] = (float)dic[i]["Magic2Count1"];
			}
			if(dic[i]["Magic1SpawnTime1"].ToString().CompareTo(string.Empty) != 0){
				Magic1SpawnTime1[i] = (float)dic[i]["Magic1SpawnTime1"];
			}
			if(dic[i]["Magic2SpawnTime1"].ToString().CompareTo(string.Empty) != 0){
				Magic2SpawnTime1[i] = (float)dic[i]["Magic2SpawnTime1"];
			}
			if(dic[i]["Magic1HitFactor1"].ToString().CompareTo(string.Empty) != 0){
				Magic1HitFactor1[i] = (float)dic[i]["Magic1HitFactor1"];
			}
			if(dic[i]["Magic2HitFactor1"].ToString().CompareTo(string.Empty) != 0){
				Magic2HitFactor1[i] = (float)dic[i]["Magic2HitFactor1"];
			}
		}
	}
	
	/// <summary>
	/// Follows the same procedure as readKnightUpgrade1, reading "knight2" into the arrays suffixed
	/// 2, with column headers that also end in 2.
	/// </summary>
	private void readKnightUpgrade2(){
		statDB = this;
		var dic = CSVReader.Read("knight2");
		for(var i=0; i<dic.Count; i++) {
			if(dic[i]["Power2"].ToString().CompareTo(string.Empty) != 0){
				Power2[i] = (float)dic[i]["Power2"];
			}
			if(dic[i]["MoveSpeed2"].ToString().CompareTo(string.Empty) != 0){
				MoveSpeed2[i] = (float)dic[i]["MoveSpeed2"];
			}
			if(dic[i]["HitFactor2"].ToString().CompareTo(string.Empty) != 0){
				HitFactor2[i] = (float)dic[i]["HitFactor2"];
			}
			if(dic[i]["AttackInterval2"].ToString().CompareTo(string.Empty) != 0){
				AttackInterval2[i] = (float)dic[i]["AttackInterval2"];
			}
			if(dic[i]["CriticalHitProbability2"].ToString().CompareTo(string.Empty) != 0){
				CriticalHitProbability2[i] = (float)dic[i]["CriticalHitProbability2"];
			}
			if(dic[i]["DecreaseCriticalHitDamageRatio2"].ToString().CompareTo(string.Empty) != 0){
				DecreaseCriticalHitDamageRatio2[i] = (float)dic[i]["DecreaseCriticalHitDamageRatio2"];
			}
			if(dic[i]["Magic1Count2"].ToString().CompareTo(string.Empty) != 0){
				Magic1Count2[i] = (float)dic[i]["Magic1Count2"];
			}
			if(dic[i]["Magic2Count2"].ToString().CompareTo(string.Empty) != 0){
				Magic2Count2[i] = (float)dic[i]["Magic2Count2"];
			}
			if(dic[i]["Magic1SpawnTime2"].ToString().CompareTo(string.Empty) != 0){
				Magic1SpawnTime2[i] = (float)dic[i]["Magic1SpawnTime2"];
			}
			if(dic[i]["Magic2SpawnTime2"].ToString().CompareTo(string.Empty) != 0){
				Magic2SpawnTime2[i] = (float)dic[i]["Magic2SpawnTime2"];
			}
			if(dic[i]["Magic1HitFactor2"].ToString().CompareTo(string.Empty) != 0){
				Magic1HitFactor2[i] = (float)dic[i]["Magic1HitFactor2"];
			}
			if(dic[i]["Magic2HitFactor2"].ToString().CompareTo(string.Empty) != 0){
				Magic2HitFactor2[i] = (float)dic[i]["Magic2HitFactor2"];
			}
		}
	}
	
	/// <summary>
	/// Follows the same procedure again for "knight3": columns ending in 3 fill the arrays suffixed
	/// 3, and blank cells stay 0.
	/// </summary>
	private void readKnightUpgrade3(){
		statDB = this;
		var dic = CSVReader.Read("knight3");
		for(var i=0; i<dic.Count; i++) {
			if(dic[i]["Power3"].ToString().CompareTo(string.Empty) != 0){
				Power3[i] = (float)dic[i]["Power3"];
			}
			if(dic[i]["MoveSpeed3"].ToString().CompareTo(string.Empty) != 0){
				MoveSpeed3[i] = (float)dic[i]["MoveSpeed3"];
			}
			if(dic[i]["HitFactor3"].ToString().CompareTo(string.Empty) != 0){
				HitFactor3[i] = (float)dic[i]["HitFactor3"];
			}
			if(dic[i]["AttackInterval3"].ToString().CompareTo(string.Empty) != 0){
				AttackInterval3[i] = (float)dic[i]["AttackInterval3"];
			}
			if(dic[i]["CriticalHitProbability3"].ToString().CompareTo(string.Empty) != 0){
				CriticalHitProbability3[i] = (float)dic[i]["CriticalHitProbability3"];
			}
			if(dic[i]["DecreaseCriticalHitDamageRatio3"].ToString().CompareTo(string.Empty) != 0){
				DecreaseCriticalHitDamageRatio3[i] = (float)dic[i]["DecreaseCriticalHitDamageRatio3"];
			}
			if(dic[i]["Magic1Count3"].ToString().CompareTo(string.Empty) != 0){
				Magic1Count3[i] = (float)dic[i]["Magic1Count3"];
			}
			if(dic[i]["Magic2Count3"].ToString().CompareTo(string.Empty) != 0){
				Magic2Count3[i] = (float)dic[i]["Magic2Count3"];
			}
			if(dic[i]["Magic1SpawnTime3"].ToString().CompareTo(string.Empty) != 0){
				Magic1SpawnTime3[i] = (float)dic[i]["Magic1SpawnTime3"];
			}
			if(dic[i]["Magic2SpawnTime3"].ToString().CompareTo(string.Empty) != 0){
				Magic2SpawnTime3[i] = (float)dic[i]["Magic2SpawnTime3"];
			}
			if(dic[i]["Magic1HitFactor3"].ToString().CompareTo(string.Empty) != 0){
				Magic1HitFactor3[i] = (float)dic[i]["Magic1HitFactor3"];
			}
			if(dic[i]["Magic2HitFactor3"].ToString().CompareTo(string.Empty) != 0){
				Magic2HitFactor3[i] = (float)dic[i]["Magic2HitFactor3"];
			}
		}
	}
	
	/// <summary>
	/// Replaces all 36 stat arrays (12 stats times 3 knights) with new zeroed arrays of
	/// knightUpgradeLength. Values from a previous load or the Inspector are discarded.
	/// </summary>
	private void initKnightUpgradeArray(){
		Power1 = new float[knightUpgradeLength]; Power2 = new float[knightUpgradeLength]; Power3 = new float[knightUpgradeLength];
		MoveSpeed1 = new float[knightUpgradeLength]; MoveSpeed2 = new float[knightUpgradeLength]; MoveSpeed3 = new float[knightUpgradeLength];
		HitFactor1 = new float[knightUpgradeLength]; HitFactor2 = new float[knightUpgradeLength]; HitFactor3 = new float[knightUpgradeLength];
		AttackInterval1 = new float[knightUpgradeLength]; AttackInterval2 = new float[knightUpgradeLength]; AttackInterval3 = new float[knightUpgradeLength];
		CriticalHitProbability1 = new float[knightUpgradeLength]; CriticalHitProbability2 = new float[knightUpgradeLength]; CriticalHitProbability3 = new float[knightUpgradeLength];
   	 	DecreaseCriticalHitDamageRatio1 = new float[knightUpgradeLength]; DecreaseCriticalHitDamageRatio2 = new float[knightUpgradeLength]; DecreaseCriticalHitDamageRatio3 = new float[knightUpgradeLength];
		Magic1Count1 = new float[knightUpgradeLength]; Magic1Count2 = new float[knightUpgradeLength]; Magic1Count3 = new float[knightUpgradeLength];
		Magic2Count1 = new float[knightUpgradeLength]; Magic2Count2 = new float[knightUpgradeLength]; Magic2Count3 = new float[knightUpgradeLength];
		Magic1SpawnTime1 = new float[knightUpgradeLength]; Magic1SpawnTime2 = new float[knightUpgradeLength]; Magic1SpawnTime3 = new float[knightUpgradeLength];
		Magic2SpawnTime1 = new float[knightUpgradeLength]; Magic2SpawnTime2 = new float[knightUpgradeLength]; Magic2SpawnTime3 = new float[knightUpgradeLength];
		Magic1HitFactor1 = new float[knightUpgradeLength]; Magic1HitFactor2 = new float[knightUpgradeLength]; Magic1HitFactor3 = new float[knightUpgradeLength];
		Magic2HitFactor1 = new float[knightUpgradeLength]; Magic2HitFactor2 = new float[knightUpgradeLength]; Magic2HitFactor3 = new float[knightUpgradeLength];
	}

	/// <summary>
	/// Returns the power for knight 1, 2 or 3 at level index targetLevel. For example, getPower(2,
	/// 5) reads Power2[5], the sixth data row of "knight2". A targetLevel outside 0 to 16 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public float getPower(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetPower = Power1[targetLevel]; break;
			case 2:
			_targetPower = Power2[targetLevel]; break;
			case 3:
			_targetPower = Power3[targetLevel]; break;
			// Any other knightNum only logs a message and falls through, so the method returns
			// _targetPower as the previous call left it.
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetPower;
	}
	
	/// <summary>
	/// Uses the same lookup as getPower, here for move speed. Every getter below follows this
	/// pattern with its own three arrays and its own cache field.
	/// </summary>
	public float getMoveSpeed(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMoveSpeed = MoveSpeed1[targetLevel]; break;
			case 2:
			_targetMoveSpeed = MoveSpeed2[targetLevel]; break;
			case 3:
			_targetMoveSpeed = MoveSpeed3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMoveSpeed;
	}
	
	public float getHitFactor(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetHitFactor = HitFactor1[targetLevel]; break;
			case 2:
			_targetHitFactor = HitFactor2[targetLevel]; break;
			case 3:
			_targetHitFactor = HitFactor3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetHitFactor;
	}
	
	/// <summary>
	/// An unknown knightNum returns the last attack interval looked up, not 0.
	/// </summary>
	public float getAttackInterval(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetAttackInterval = AttackInterval1[targetLevel]; break;
			case 2:
			_targetAttackInterval = AttackInterval2[targetLevel]; break;
			case 3:
			_targetAttackInterval = AttackInterval3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetAttackInterval;
	}
	
	public float getCriticalHitProbability(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetCriticalHitProbability = CriticalHitProbability1[targetLevel]; break;
			case 2:
			_targetCriticalHitProbability = CriticalHitProbability2[targetLevel]; break;
			case 3:
			_targetCriticalHitProbability = CriticalHitProbability3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetCriticalHitProbability;
	}
	
	public float getDecreaseCriticalHitDamageRatio(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetDecreaseCriticalHitDamageRatio = DecreaseCriticalHitDamageRatio1[targetLevel]; break;
			case 2:
			_targetDecreaseCriticalHitDamageRatio = DecreaseCriticalHitDamageRatio2[targetLevel]; break;
			case 3:
			_targetDecreaseCriticalHitDamageRatio = DecreaseCriticalHitDamageRatio3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetDecreaseCriticalHitDamageRatio;
	}
	
	/// <summary>
	/// Counts are stored as float like every other stat, so callers that need whole numbers must
	/// convert them.
	/// </summary>
	public float getMagic1Count(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic1Count = Magic1Count1[targetLevel]; break;
			case 2:
			_targetMagic1Count = Magic1Count2[targetLevel]; break;
			case 3:
			_targetMagic1Count = Magic1Count3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic1Count;
	}
	
	public float getMagic2Count(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic2Count = Magic2Count1[targetLevel]; break;
			case 2:
			_targetMagic2Count = Magic2Count2[targetLevel]; break;
			case 3:
			_targetMagic2Count = Magic2Count3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic2Count;
	}
	
	public float getMagic1SpawnTime(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic1SpawnTime = Magic1SpawnTime1[targetLevel]; break;
			case 2:
			_targetMagic1SpawnTime = Magic1SpawnTime2[targetLevel]; break;
			case 3:
			_targetMagic1SpawnTime = Magic1SpawnTime3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic1SpawnTime;
	}
    
	public float getMagic2SpawnTime(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic2SpawnTime = Magic2SpawnTime1[targetLevel]; break;
			case 2:
			_targetMagic2SpawnTime = Magic2SpawnTime2[targetLevel]; break;
			case 3:
			_targetMagic2SpawnTime = Magic2SpawnTime3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic2SpawnTime;
	}
	
	public float getMagic1HitFactor(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic1HitFactor = Magic1HitFactor1[targetLevel]; break;
			case 2:
			_targetMagic1HitFactor = Magic1HitFactor2[targetLevel]; break;
			case 3:
			_targetMagic1HitFactor = Magic1HitFactor3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic1HitFactor;
	}
    
	/// <summary>
	/// Like the other getters, this depends on initUpgradeState having run, or the arrays are null
	/// and indexing throws.
	/// </summary>
	public float getMagic2HitFactor(int knightNum, int targetLevel){
		switch(knightNum){
			case 1:
			_targetMagic2HitFactor = Magic2HitFactor1[targetLevel]; break;
			case 2:
			_targetMagic2HitFactor = Magic2HitFactor2[targetLevel]; break;
			case 3:
			_targetMagic2HitFactor = Magic2HitFactor3[targetLevel]; break;
			default:
			Debug.Log("증가를 위해 선택된 기사가 없음."); break;
		}
		return _targetMagic2HitFactor;
	}
}
