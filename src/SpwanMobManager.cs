/*
 * Serializable holder pairing a prefab with count, interval and gate values.
 */
using UnityEngine;

[System.Serializable]
public class SpwanMobManager{
	public GameObject mobObject;
	public int mobCount;
	public int mobInterval;
	public int mobgateNum;
}
