/*
 * Loads per-monster stats and upgrade costs from two CSV tables into float arrays in Awake and
 * exposes itself through the static statDB field. Row i of each table fills index i of every
 * array, and blank cells leave the default 0. The arrays are reallocated first, so any inspector
 * values are replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatManagerScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake is kept.
	/// </summary>
	public static StatManagerScript statDB;
	/// <summary>
	/// Length of the monster arrays; a table with more rows than this throws an
	/// IndexOutOfRangeException while filling.
	/// </summary>
	public int monstersLength = 78;
    /// <summary>
    /// Also the row limit for the cost table.
    /// </summary>
    public int abilityIncrementSteps = 16; // 능력치(전투력, 히트팩터 등) 단계별 증가 길이
	public float[] CoinGemsCount;
	public float[] Gold;
	public float[] Power;
    public float[] MoveSpeed;
	public float[] HitFactor;
	public float[] AttackInterval;
	public float[] CriticalHitProbability;
	public float[] DecreaseCriticalHitDamageRatio;
	//능력치 상승에 필요한 코스트
	public float[] costPower;
    public float[] costMoveSpeed;
    public float[] costHitFactor;
    public float[] costAttackInterval;
    public float[] costCriticalHitProbability;
    public float[] costDecreaseCriticalHitDamageRatio;
	
	public float[] costMagic1;
	public float[] costMagic2;
	
	void Awake ()
	{
		// Allocation has to come before the loop, which writes into these arrays by row index.
		initMonstersArray(); 
		statDB = this;
		List<Dictionary<string,object>> MonsterStat = CSVReader.Read("monsters");

		for(int i=0; i<MonsterStat.Count; i++) 
		{
			// ToString filters out blank cells; the (float) cast then unboxes, so a filled cell
			// must hold a boxed float and not another numeric type.
			if (MonsterStat[i]["CoinGemsCount"].ToString() !=string.Empty) 
			{ 
				CoinGemsCount[i] = (float)MonsterStat[i]["CoinGemsCount"];
			} 
			
			if (MonsterStat[i]["Gold"].ToString() !=string.Empty) 
			{ 
				Gold[i] = (float)MonsterStat[i]["Gold"];
			} 
			
			if (MonsterStat[i]["Power"].ToString() !=string.Empty) 
			{ 
				Power[i] = (float)MonsterStat[i]["Power"];
			}	

            if (MonsterStat[i]["MoveSpeed"].ToString() != string.Empty)
            {
                MoveSpeed[i] = (float)MonsterStat[i]["MoveSpeed"];
            }

			if (MonsterStat[i]["HitFactor"].ToString() !=string.Empty) 
			{ 
				HitFactor[i] = (float)MonsterStat[i]["HitFactor"];
			} 

        	if (MonsterStat[i]["AttackInterval"].ToString() !=string.Empty) 
			{ 
				AttackInterval[i] = (float)MonsterStat[i]["AttackInterval"];
			} 
			
			if (MonsterStat[i]["CriticalHitProbability"].ToString() !=string.Empty) 
			{ 
				CriticalHitProbability[i] = (float)MonsterStat[i]["CriticalHitProbability"];
			} 
			
			if (MonsterStat[i]["DecreaseCriticalHitDamageRatio"].ToString() !=string.Empty) 
			{ 
				DecreaseCriticalHitDamageRatio[i] = (float)MonsterStat[i]["DecreaseCriticalHitDamageRatio"];
			} 			
			
		} 
		
		initCostArray();
		// Costs come from the cost_knight table, with the same row-to-index rule as the monster
		// table.
		List<Dictionary<string,object>> costStat = CSVReader.Read("cost_knight");

		for(int i=0; i<costStat.Count; i++) 
		{			
			if (costStat[i]["Power"].ToString() != string.Empty) 
			{ 
				costPower[i] = (float)costStat[i]["Power"];
			} 

            if (costStat[i]["MoveSpeed"].ToString() != string.Empty)
            {
                costMoveSpeed[i] = (float)costStat[i]["MoveSpeed"];
            }

            if (costStat[i]["HitFactor"].ToString() != string.Empty)
            {
                costHitFactor[i] = (float)costStat[i]["HitFactor"];
            }

        	if (costStat[i]["AttackInterval"].ToString() != string.Empty) 
			{ 
				costAttackInterval[i] = (float)costStat[i]["AttackInterval"];
			} 
			
			if (costStat[i]["CriticalHitProbability"].ToString() != string.Empty) 
			{ 
				costCriticalHitProbability[i] = (float)costStat[i]["CriticalHitProbability"];
			} 
			
			if (costStat[i]["DecreaseCriticalHitDamageRatio"].ToString() != string.Empty) 
			{ 
				costDecreaseCriticalHitDamageRatio[i] = (float)costStat[i]["DecreaseCriticalHitDamageRatio"];
			} 			
			
			// Magic1 and Magic2 use the cost table's row index, so their length is also
			// abilityIncrementSteps.
			if (costStat[i]["Magic1"].ToString() != string.Empty) 
			{ 
				costMagic1[i] = (float)costStat[i]["Magic1"];
			} 

			if (costStat[i]["Magic2"].ToString() != string.Empty) 
			{ 
				costMagic2[i] = (float)costStat[i]["Magic2"];
			} 				
		} 
	}
	
	void initMonstersArray()
	{
		CoinGemsCount = 	new float[monstersLength];
		Gold = 				new float[monstersLength];
		Power = 			new float[monstersLength];
        MoveSpeed = 		new float[monstersLength];
		HitFactor = 		new float[monstersLength];
		AttackInterval  =	new float[monstersLength];
		CriticalHitProbability = 			new float[monstersLength];
		DecreaseCriticalHitDamageRatio =	new float[monstersLength];
	}
	
	void initCostArray()
	{
		costPower = 				new float[abilityIncrementSteps];
        costMoveSpeed =             new float[abilityIncrementSteps];
		costHitFactor = 			new float[abilityIncrementSteps];
		costAttackInterval  = 		new float[abilityIncrementSteps];
		costCriticalHitProbability =	new float[abilityIncrementSteps];
		costDecreaseCriticalHitDamageRatio = 	new float[abilityIncrementSteps];
		costMagic1 = 				new float[abilityIncrementSteps];
		costMagic2 = 				new float[abilityIncrementSteps];
	}

}
