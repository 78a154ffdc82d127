/*
 * Writes the first-run save data under fixed ES2 keys: progress counters, per-stage star slots,
 * knight upgrade levels with their derived stats, starting item stocks, help flags and sound
 * settings. resetData is the single entry point and runs these steps in a fixed order. Knight
 * stats are computed by the sibling UpgradeStatManager component. Item abilities, item prices,
 * free-coin amounts and coin/gem shop values come from CSV tables into fixed-length float arrays.
 * Each array is then written out index by index to numbered keys.
 */
using UnityEngine;
using System.Collections;
using ES2Internal;
using System.Collections.Generic;

// 새롭게 게임 데이터를 처음 만들시 게임 진행에 필요한 데이터 값들을 로컬 디스크에 처음 저장 시키기 위한 스크립트

public class ResetData : MonoBehaviour
{

	/// <summary>
	/// Looked up on the same GameObject in OnEnable and again in the coroutine. initKnightLevel
	/// calls it for every stat, so resetData needs that component present.
	/// </summary>
	UpgradeStatManager upgradeStatManagerScript;
	/// <summary>
	/// Set to this instance by each read* method, so it holds the last ResetData that loaded the
	/// CSV tables.
	/// </summary>
	public static ResetData statDB;

	/// <summary>
	/// Filled from CSV rows by the read* methods and reallocated on every call. Index i holds row
	/// i, and row i is saved under a key ending in i+1.
	/// </summary>
	public float[] SpikeHitFactor, TrapHitFactor, BombHitFactor, TntHitFactor, HealValue, AutoHealValue;
	public float[] freecoin;
	public float[] CostTrap, CostBomb, CostTnt, CostStone, CostFrostTime, CostHeal1, CostHeal2, CostPowerUp, CostFever, CostDefense;
	public float[] CoinValue, CostGem, GemValue, CostCash;

	/// <summary>
	/// Fixed array sizes, which are also the most CSV rows each table may have. A table with more
	/// rows overruns its array, and a table with fewer rows leaves the trailing entries at 0.
	/// </summary>
	int itemAbilityLength = 4, freecoinLength = 4, costItemsLength = 1, coinGemLength = 6;

	/// <summary>
	/// The component is fetched on every enable, so the reference is ready before any external call
	/// to resetData.
	/// </summary>
	void OnEnable()
	{
		upgradeStatManagerScript = GetComponent<UpgradeStatManager>();
	}


	/// <summary>
	/// Public wrapper for callers that cannot use the bool result of resetData.
	/// </summary>
	public void callResetData()
	{
		resetData();
	}

	/// <summary>
	/// Polls UpgradeStatManager.initUpgradeState until it returns true, yielding one frame between
	/// checks.
	/// </summary>
	IEnumerator initUpgradeStateCoroutine()
	{
		upgradeStatManagerScript = GetComponent<UpgradeStatManager>();

		// The first check runs inside StartCoroutine itself, so if it succeeds at once, the whole
		// loop finishes before resetData continues.
		while (!upgradeStatManagerScript.initUpgradeState())
		{
			yield return null;
		}

		// Yields one more frame after initialisation succeeds, then the coroutine ends.
		yield return 0;
	}


	/// <summary>
	/// Always returns true. All the values below are saved synchronously in this call, in
	/// top-to-bottom order.
	/// </summary>
	public bool resetData()
	{
		// resetData goes on as soon as StartCoroutine returns. If the first initUpgradeState check
		// fails, later checks run on following frames while the knight stats below are already
		// being computed.
		StartCoroutine(initUpgradeStateCoroutine());

// 2017 12 19 무조건 게임 실행시 리스타뷰 보여주도록. 앱스토어에서 삐져서 10.3버전부터는 무조건 1.5버전으로 업데이트 하라고
		ES2.Save(false, "_reviewState");


		// Stage progress for the three difficulties starts at 0, and _isExistedData is set to 1.
		ES2.Save(0, "_IntroState");
		ES2.Save(1, "_timeScale");
		ES2.Save(1, "_isExistedData");
		ES2.Save(0, "_normalStage");
		ES2.Save(0, "_hardStage");
		ES2.Save(0, "_extremeStage");
		ES2.Save(0, "_enterLevelNum");
		
		// The three loops each write keys with suffixes 0 to 28, for example _nstarsStage0 through
		// _nstarsStage28, and set every star count to 0.
		for (int i = 0; i <= 28; i++)	// 스테이지 0부터 시작하니까 총 29개
		{
			ES2.Save(0, "_nstarsStage" + i);
		}
		for (int i = 0; i <= 28; i++)	// 스테이지 0부터 시작하니까 총 29개
		{
			ES2.Save(0, "_hstarsStage" + i);
		}
		for (int i = 0; i <= 28; i++)	// 스테이지 0부터 시작하니까 총 29개
		{
			ES2.Save(0, "_estarsStage" + i);
		}
	
		// Both currencies start at zero. The shop values saved later by readCoinGemCost are
		// separate keys.
		ES2.Save(0, "_currentGem");
		ES2.Save(0, "_currentCoin");

		// 1~3 파라미터는 기사 번호, 아래 대응.
		// 1 : 검기사, 2 : 창기사, 3 : 궁기사
		// 4: 공격속도 향상,  5: 치명타 발생확률, 6: 치명타 공격력, 7: 공격력, 8: 첫번째 마법,
		// 9: 두번째 마법, 10: 애니메이션 속도, 11: 이동속도, 12: 강화정도
		initKnightLevel(1, 0); // 각 변수별 강화 정도는 최초 생성시에는 모두 0으로 함.
		// Each call writes 20 keys for one knight, using level 0 for every stat.
		initKnightLevel(2, 0);
		initKnightLevel(3, 0);

		// With 10, every item gets 10 except Tnt and Stone, which get 11.
		initItemCount(10);	// 초기 셋팅은 10씩.

		// These four readers are independent of each other. Each one loads its own CSV table and
		// saves its own keys.
		readCoinGemCost();
		readCostItems();		// 아이템 가격 배열을 읽어 저장함.
		readFreeCoinValue();

		readItemAbility();		// 아이템 능력치 읽어오기.
		
		// 도움말 관련 파라미터

		ES2.Save(0,	"_helpTurn");
		// All help flags start at 0.
		ES2.Save(0, "_helpSpring");
		ES2.Save(0, "_helpTrain");
		ES2.Save(0, "_helpElevator");
		ES2.Save(0, "_helpPortal");
		ES2.Save(0, "_helpSpike");
		ES2.Save(0, "_helpSmallMon");
		ES2.Save(0, "_helpMagicMon");
		ES2.Save(0, "_helpShooterMon");
		ES2.Save(0, "_helpWeakPoison");
		ES2.Save(0, "_helpStrongPoison");
		ES2.Save(0, "_helpBossSkill");

		// 사운드 설정.

		ES2.Save(1, "_musicSnd");
		// Music and effect sound both start at 1.
		ES2.Save(1, "_effectSnd");
		
		return true;
	}

	/// <summary>
	/// For knight 1, 2 or 3, saves incresedLevel under eight level keys. It then saves the stats
	/// UpgradeStatManager computes for that knight and level under the knight's own keys. Any other
	/// number saves nothing and only logs.
	/// </summary>
	private void initKnightLevel(int knightNum, int incresedLevel)
	{
		switch (knightNum)
		{
			// The magic key names differ per knight. Only the level, base stat and spawn-time keys
			// follow the PlayerN pattern.
			case 1 : // 1. 검기사
				ES2.Save(incresedLevel, "_levelPlayer1AttackInterval");					// 4. 공격속도
				ES2.Save(incresedLevel, "_levelPlayer1CriticalHitProbability");			// 5. 크리티컬 확률
				ES2.Save(incresedLevel, "_levelPlayer1DecreaseCriticalHitDamageRatio");	// 6. 크리티컬 피해 감소율
				ES2.Save(incresedLevel, "_levelPlayer1HitFactor");						// 7. 공격력
				ES2.Save(incresedLevel, "_levelPlayer1Magic1");							// 8. 첫번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer1Magic2");							// 9. 두번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer1MoveSpeed");						// 11. 이동속도
				ES2.Save(incresedLevel, "_levelPlayer1Power");							// 12. 파워(피격력향상)

				// These stats are saved exactly as UpgradeStatManager returns them.
				ES2.Save(upgradeStatManagerScript.getAttackInterval(1, incresedLevel), "_player1AttackInterval");
				ES2.Save(upgradeStatManagerScript.getCriticalHitProbability(1, incresedLevel), "_player1CriticalHitProbability");
				ES2.Save(upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio(1, incresedLevel), "_player1DecreaseCriticalHitDamageRatio");
				ES2.Save(upgradeStatManagerScript.getHitFactor(1, incresedLevel), "_player1HitFactor");
				ES2.Save(upgradeStatManagerScript.getMoveSpeed(1, incresedLevel), "_player1MoveSpeed");
				ES2.Save(upgradeStatManagerScript.getPower(1, incresedLevel), "_player1Power");

				// Magic counts are cast to int before saving, so a fractional value such as 2.7 is
				// stored as 2.
				ES2.Save((int)upgradeStatManagerScript.getMagic1Count(1, incresedLevel), "_mMagicFireBallCount");
				ES2.Save(upgradeStatManagerScript.getMagic1HitFactor(1, incresedLevel), "_mMagicFireBallHitFactor");
				
				ES2.Save((int)upgradeStatManagerScript.getMagic2Count(1, incresedLevel), "_mMagicMeteorFireBallCount");
				ES2.Save(upgradeStatManagerScript.getMagic2HitFactor(1, incresedLevel), "_mMagicMeteorFireBallHitFactor");

				ES2.Save(upgradeStatManagerScript.getMagic1SpawnTime(1, incresedLevel), "_mSpawnTimePlayer1Magic1");
				ES2.Save(upgradeStatManagerScript.getMagic2SpawnTime(1, incresedLevel), "_mSpawnTimePlayer1Magic2");
				break;

			case 2 : // 2. 창기사
				ES2.Save(incresedLevel, "_levelPlayer2AttackInterval");					// 4. 공격속도
				ES2.Save(incresedLevel, "_levelPlayer2CriticalHitProbability");			// 5. 크리티컬 확률
				ES2.Save(incresedLevel, "_levelPlayer2DecreaseCriticalHitDamageRatio");	// 6. 크리티컬 피해 감소율
				ES2.Save(incresedLevel, "_levelPlayer2HitFactor");						// 7. 공격력
				ES2.Save(incresedLevel, "_levelPlayer2Magic1");							// 8. 첫번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer2Magic2");							// 9. 두번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer2MoveSpeed");						// 11. 이동속도
				ES2.Save(incresedLevel, "_levelPlayer2Power");							// 12. 파워(피격력향상)

				ES2.Save(upgradeStatManagerScript.getAttackInterval(2, incresedLevel), "_player2AttackInterval");
				ES2.Save(upgradeStatManagerScript.getCriticalHitProbability(2, incresedLevel), "_player2CriticalHitProbability");
				ES2.Save(upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio(2, incresedLevel), "_player2DecreaseCriticalHitDamageRatio");
				ES2.Save(upgradeStatManagerScript.getHitFactor(2, incresedLevel), "_player2HitFactor");
				ES2.Save(upgradeStatManagerScript.getMoveSpeed(2, incresedLevel), "_player2MoveSpeed");
				ES2.Save(upgradeStatManagerScript.getPower(2, incresedLevel), "_player2Power");

				// Knight 2's first magic count goes under its own key name, not a Count key like
				// the other knights use.
				ES2.Save((int)upgradeStatManagerScript.getMagic1Count(2, incresedLevel), "_mBoltEnemyArraySize");
				ES2.Save(upgradeStatManagerScript.getMagic1HitFactor(2, incresedLevel), "_mKnight2Magic1HitFactor");
				
				ES2.Save((int)upgradeStatManagerScript.getMagic2Count(2, incresedLevel), "_mMagicThunderBoltCount");
				ES2.Save(upgradeStatManagerScript.getMagic2HitFactor(2, incresedLevel), "_mThunderBolthitFactor");

				ES2.Save(upgradeStatManagerScript.getMagic1SpawnTime(2, incresedLevel), "_mSpawnTimePlayer2Magic1");
				ES2.Save(upgradeStatManagerScript.getMagic2SpawnTime(2, incresedLevel), "_mSpawnTimePlayer2Magic2");
				break;

			case 3 : // 3. 궁기사
				ES2.Save(incresedLevel, "_levelPlayer3AttackInterval");					// 4. 공격속도
				ES2.Save(incresedLevel, "_levelPlayer3CriticalHitProbability");			// 5. 크리티컬 확률
				ES2.Save(incresedLevel, "_levelPlayer3DecreaseCriticalHitDamageRatio");	// 6. 크리티컬 피해 감소율
				ES2.Save(incresedLevel, "_levelPlayer3HitFactor");						// 7. 공격력
				ES2.Save(incresedLevel, "_levelPlayer3Magic1");							// 8. 첫번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer3Magic2");							// 9. 두번째 스킬 파워
				ES2.Save(incresedLevel, "_levelPlayer3MoveSpeed");						// 11. 이동속도
				ES2.Save(incresedLevel, "_levelPlayer3Power");							// 12. 파워(피격력향상)

				ES2.Save(upgradeStatManagerScript.getAttackInterval(3, incresedLevel), "_player3AttackInterval");
				ES2.Save(upgradeStatManagerScript.getCriticalHitProbability(3, incresedLevel), "_player3CriticalHitProbability");
				ES2.Save(upgradeStatManagerScript.getDecreaseCriticalHitDamageRatio(3, incresedLevel), "_player3DecreaseCriticalHitDamageRatio");
				ES2.Save(upgradeStatManagerScript.getHitFactor(3, incresedLevel), "_player3HitFactor");
				ES2.Save(upgradeStatManagerScript.getMoveSpeed(3, incresedLevel), "_player3MoveSpeed");
				ES2.Save(upgradeStatManagerScript.getPower(3, incresedLevel), "_player3Power");

				ES2.Save((int)upgradeStatManagerScript.getMagic1Count(3, incresedLevel), "_mMagicIceBallCount");
				ES2.Save(upgradeStatManagerScript.getMagic1HitFactor(3, incresedLevel), "_mMagicIceBallHitFactor");
				
				ES2.Save((int)upgradeStatManagerScript.getMagic2Count(3, incresedLevel), "_mMagicIceStormCount");
				ES2.Save(upgradeStatManagerScript.getMagic2HitFactor(3, incresedLevel), "_mHitFactorFreezing");

				ES2.Save(upgradeStatManagerScript.getMagic1SpawnTime(3, incresedLevel), "_mSpawnTimePlayer3Magic1");
				ES2.Save(upgradeStatManagerScript.getMagic2SpawnTime(3, incresedLevel), "_mSpawnTimePlayer3Magic2");
				break;

			// An unmatched knight number leaves all its keys unwritten.
			default :
				Debug.Log("레벨 초기화를 위해 선택된 기사가 없음.");
				break;
		}
	}

	/// <summary>
	/// Saves the starting stock for the ten items. Tnt and Stone each get one more than itemNum.
	/// </summary>
	private void initItemCount(int itemNum)
	{
		ES2.Save(itemNum, "_itemTrap");
		ES2.Save(itemNum, "_itemBomb");
		// With itemNum 10, these two are stored as 11.
		ES2.Save(itemNum + 1, "_itemTnt");
		ES2.Save(itemNum + 1, "_itemStone");
		ES2.Save(itemNum, "_itemFrostTime");
		ES2.Save(itemNum, "_itemHeal1");
		ES2.Save(itemNum, "_itemHeal2");
		ES2.Save(itemNum, "_itemPowerUp");
		ES2.Save(itemNum, "_itemFever");
		ES2.Save(itemNum, "_itemDefense");
	}

	/// <summary>
	/// Allocates the six ability arrays and fills them from the item_ability table. It then saves
	/// all 24 values through setItemAbility.
	/// </summary>
	void readItemAbility()
	{
		initItemAbilityArray();
		// Each reader reassigns the static reference to this instance.
		statDB = this;
		
		// Each row is a dictionary from column header to cell value. Row order sets the array
		// index.
		List<Dictionary<string, object>> data = CSVReader.Read("item_ability");
			
		// data.Count must not be above itemAbilityLength (4), or the index assignment fails.
		for(int i = 0; i < data.Count; i++)
		{
			// A blank cell leaves that entry at its freshly allocated 0. A non-blank cell is
			// unboxed with a float cast, so its object must be a boxed float, or the cast throws.
			if(data[i]["SpikeHitFactor"].ToString() != string.Empty)
				SpikeHitFactor[i] = (float)data[i]["SpikeHitFactor"];

			if(data[i]["TrapHitFactor"].ToString() != string.Empty)
				TrapHitFactor[i] = (float)data[i]["TrapHitFactor"];

			if(data[i]["BombHitFactor"].ToString() != string.Empty)
				BombHitFactor[i] = (float)data[i]["BombHitFactor"];

			if(data[i]["TntHitFactor"].ToString() != string.Empty)
				TntHitFactor[i] = (float)data[i]["TntHitFactor"];
			
			if(data[i]["HealValue"].ToString() != string.Empty)
				HealValue[i] = (float)data[i]["HealValue"];
			
			if(data[i]["AutoHealValue"].ToString() != string.Empty)
				AutoHealValue[i] = (float)data[i]["AutoHealValue"];
		}
		// Saves only after the whole table is read, so all four indices get saved even when rows
		// are missing.
		setItemAbility();
	}

	/// <summary>
	/// Fresh arrays each time, so values from an earlier call never carry over.
	/// </summary>
	void initItemAbilityArray()
	{
		SpikeHitFactor = new float[itemAbilityLength];
		TrapHitFactor = new float[itemAbilityLength];
		BombHitFactor = new float[itemAbilityLength];
		TntHitFactor = new float[itemAbilityLength];
		HealValue = new float[itemAbilityLength];
		AutoHealValue = new float[itemAbilityLength];
	}

	/// <summary>
	/// Array index 0 to 3 maps to key suffix 1 to 4, for example SpikeHitFactor[2] is saved as
	/// _SpikeHitFactor3. The arrays must have at least 4 entries.
	/// </summary>
	void setItemAbility()
	{
		ES2.Save(SpikeHitFactor[0], "_SpikeHitFactor1");
		ES2.Save(SpikeHitFactor[1], "_SpikeHitFactor2");
		ES2.Save(SpikeHitFactor[2], "_SpikeHitFactor3");
		ES2.Save(SpikeHitFactor[3], "_SpikeHitFactor4");

		ES2.Save(TrapHitFactor[0], "_TrapHitFactor1");
		ES2.Save(TrapHitFactor[1], "_TrapHitFactor2");
		ES2.Save(TrapHitFactor[2], "_TrapHitFactor3");
		ES2.Save(TrapHitFactor[3], "_TrapHitFactor4");

		ES2.Save(BombHitFactor[0], "_BombHitFactor1");
		ES2.Save(BombHitFactor[1], "_BombHitFactor2");
		ES2.Save(BombHitFactor[2], "_BombHitFactor3");
		ES2.Save(BombHitFactor[3], "_BombHitFactor4");

		ES2.Save(TntHitFactor[0], "_TntHitFactor1");
		ES2.Save(TntHitFactor[1], "_TntHitFactor2");
		ES2.Save(TntHitFactor[2], "_TntHitFactor3");
		ES2.Save(TntHitFactor[3], "_TntHitFactor4");

		ES2.Save(HealValue[0], "_HealValue1");
		ES2.Save(HealValue[1], "_HealValue2");
		ES2.Save(HealValue[2], "_HealValue3");
		ES2.Save(HealValue[3], "_HealValue4");

		ES2.Save(AutoHealValue[0], "_AutoHealValue1");
		ES2.Save(AutoHealValue[1], "_AutoHealValue2");
		ES2.Save(AutoHealValue[2], "_AutoHealValue3");
		ES2.Save(AutoHealValue[3], "_AutoHealValue4");
	}

	/// <summary>
	/// Same read-then-save pattern, using the freecoin table and its single freecoin column.
	/// </summary>
	void readFreeCoinValue()
	{
		initFreecoinArray();
		statDB = this;
		
		List<Dictionary<string, object>> data = CSVReader.Read("freecoin");
			
		for(int i = 0; i < data.Count; i++)
		{
			// A blank cell in a row keeps that slot at 0, and 0 is what gets saved for it.
			if(data[i]["freecoin"].ToString() != string.Empty)
				freecoin[i] = (float)data[i]["freecoin"];
		}
		setFreeCoin();
	}

	void initFreecoinArray()
	{
		freecoin = new float[freecoinLength];
	}

	/// <summary>
	/// Values are truncated to int, so 149.9 is stored as 149.
	/// </summary>
	void setFreeCoin()
	{
		ES2.Save((int)freecoin[0], "_freecoin1");
		ES2.Save((int)freecoin[1], "_freecoin2");
		ES2.Save((int)freecoin[2], "_freecoin3");
		ES2.Save((int)freecoin[3], "_freecoin4");
	}

	/// <summary>
	/// Reads the cost_items table. Because costItemsLength is 1, only one data row fits, and a
	/// second row would overrun every array.
	/// </summary>
	void readCostItems()
	{
		initCostItemsArray();
		statDB = this;
		
		List<Dictionary<string, object>> data = CSVReader.Read("cost_items");
			
		for(int i = 0; i < data.Count; i++)
		{
			if(data[i]["CostTrap"].ToString() != string.Empty)
				CostTrap[i] = (float)data[i]["CostTrap"];

			if(data[i]["CostBomb"].ToString() != string.Empty)
				CostBomb[i] = (float)data[i]["CostBomb"];

			if(data[i]["CostTnt"].ToString() != string.Empty)
				CostTnt[i] = (float)data[i]["CostTnt"];

			if(data[i]["CostStone"].ToString() != string.Empty)
				CostStone[i] = (float)data[i]["CostStone"];
			
			if(data[i]["CostFrostTime"].ToString() != string.Empty)
				CostFrostTime[i] = (float)data[i]["CostFrostTime"];
			
			if(data[i]["CostHeal1"].ToString() != string.Empty)
				CostHeal1[i] = (float)data[i]["CostHeal1"];

			if(data[i]["CostHeal2"].ToString() != string.Empty)
				CostHeal2[i] = (float)data[i]["CostHeal2"];

			if(data[i]["CostPowerUp"].ToString() != string.Empty)
				CostPowerUp[i] = (float)data[i]["CostPowerUp"];
			
			if(data[i]["CostFever"].ToString() != string.Empty)
				CostFever[i] = (float)data[i]["CostFever"];
			
			if(data[i]["CostDefense"].ToString() != string.Empty)
				CostDefense[i] = (float)data[i]["CostDefense"];
		}
		// setCostItems saves only index 0 of each array.
		setCostItems();
	}

	/// <summary>
	/// Each price array holds a single entry.
	/// </summary>
	void initCostItemsArray()
	{
		CostTrap = new float[costItemsLength];
		CostBomb = new float[costItemsLength];
		CostTnt = new float[costItemsLength];
		CostStone = new float[costItemsLength];
		CostFrostTime = new float[costItemsLength];
		CostHeal1 = new float[costItemsLength];
		CostHeal2 = new float[costItemsLength];
		CostPowerUp = new float[costItemsLength];
		CostFever = new float[costItemsLength];
		CostDefense = new float[costItemsLength];
	}

	/// <summary>
	/// Each item price is truncated to int under its _cost key.
	/// </summary>
	void setCostItems()
	{
		ES2.Save((int)CostTrap[0], "_costTrap");
		ES2.Save((int)CostBomb[0], "_costBomb");
		ES2.Save((int)CostTnt[0], "_costTnt");
		ES2.Save((int)CostStone[0], "_costStone");
		ES2.Save((int)CostFrostTime[0], "_costFrostTime");
		ES2.Save((int)CostHeal1[0], "_costHeal1");
		ES2.Save((int)CostHeal2[0], "_costHeal2");
		ES2.Save((int)CostPowerUp[0], "_costPowerUp");
		ES2.Save((int)CostFever[0], "_costFever");
		ES2.Save((int)CostDefense[0], "_costDefense");
	}


	/// <summary>
	/// Reads the coin_gem table into four arrays of six entries. Row i gives the ith coin pack and
	/// the ith gem pack.
	/// </summary>
	void readCoinGemCost()
	{
		initCoinGemArray();
		statDB = this;
		
		List<Dictionary<string, object>> data = CSVReader.Read("coin_gem");
			
		for(int i = 0; i < data.Count; i++)
		{
			if(data[i]["CoinValue"].ToString() != string.Empty)
				CoinValue[i] = (float)data[i]["CoinValue"];

			if(data[i]["CostGem"].ToString() != string.Empty)
				CostGem[i] = (float)data[i]["CostGem"];

			if(data[i]["GemValue"].ToString() != string.Empty)
				GemValue[i] = (float)data[i]["GemValue"];

			if(data[i]["CostCash"].ToString() != string.Empty)
				CostCash[i] = (float)data[i]["CostCash"];
		}
		setCoinGemCost();
	}

	void initCoinGemArray()
	{
		CoinValue = new float[coinGemLength];
		CostGem = new float[coinGemLength];
		GemValue = new float[coinGemLength];
		CostCash = new float[coinGemLength];
	}

	/// <summary>
	/// Saves the six coin packs and the six gem packs. Array index 0 to 5 maps to key suffix 1 to
	/// 6.
	/// </summary>
	void setCoinGemCost()
	{
		// CoinValue, CostGem and GemValue are truncated to int when saved.
		ES2.Save((int)CoinValue[0], "_goldItem1");
		ES2.Save((int)CoinValue[1], "_goldItem2");
		ES2.Save((int)CoinValue[2], "_goldItem3");
		ES2.Save((int)CoinValue[3], "_goldItem4");
		ES2.Save((int)CoinValue[4], "_goldItem5");
		ES2.Save((int)CoinValue[5], "_goldItem6");

		ES2.Save((int)CostGem[0], "_goldItemCost1");
		ES2.Save((int)CostGem[1], "_goldItemCost2");
		ES2.Save((int)CostGem[2], "_goldItemCost3");
		ES2.Save((int)CostGem[3], "_goldItemCost4");
		ES2.Save((int)CostGem[4], "_goldItemCost5");
		ES2.Save((int)CostGem[5], "_goldItemCost6");
		
		ES2.Save((int)GemValue[0], "_gemItem1");
		ES2.Save((int)GemValue[1], "_gemItem2");
		ES2.Save((int)GemValue[2], "_gemItem3");
		ES2.Save((int)GemValue[3], "_gemItem4");
		ES2.Save((int)GemValue[4], "_gemItem5");
		ES2.Save((int)GemValue[5], "_gemItem6");

		// CostCash is the only shop value saved as a float, so fractional amounts keep their
		// decimals.
		ES2.Save(CostCash[0], "_gemItemCost1");
		ES2.Save(CostCash[1], "_gemItemCost2");
		ES2.Save(CostCash[2], "_gemItemCost3");
		ES2.Save(CostCash[3], "_gemItemCost4");
		ES2.Save(CostCash[4], "_gemItemCost5");
		ES2.Save(CostCash[5], "_gemItemCost6");
	}
}
