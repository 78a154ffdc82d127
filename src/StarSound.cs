/*
 * Plays the GameManager's recover sound, volume scale 2, on each enable.
 */
using UnityEngine;

public class StarSound : MonoBehaviour 
{	
	AudioSource audio;
	public GameManager Game;
	
	void OnEnable () 
	{
		audio = Game.GetComponent<AudioSource>();
		audio.PlayOneShot(Game._recoverMagic,2);
	}
}
