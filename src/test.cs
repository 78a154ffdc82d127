/*
 * Reads the monsters CSV and logs the first row's HeroDamage value as _exp.
 */
using UnityEngine;

public class test : MonoBehaviour {

	public int _exp;

	// Use this for initialization
	void Start () {


		var values=CSVReader.Read("monsters");


		this._exp = (int)values[0]["HeroDamage"];


		Debug.Log(_exp);
	
	}
}
