using UnityEngine;

/// <summary>
/// Serializable, so its fields show and are saved in the owning component's Inspector.
/// </summary>
[System.Serializable]
public class SpawnManager {
	public float spawnWaitTimeWaveList; //this is the creation time between mobs and wave
	public float spawnEndPercent; //if my mob is dead without spwaning all, then i calculate the proportion so that the player will have a less boring battle(Will replace tag : spwanEndEnemyNumber and number add to Wavecount)

	public SpwanMobManager[] spawnMobList = null;	
}
