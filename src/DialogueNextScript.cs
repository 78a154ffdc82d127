/*
 * Button handler that plays a click through the SceneManager object's AudioSource and advances the
 * dialogue on the object tagged dialogue.
 */
using UnityEngine;

public class DialogueNextScript : MonoBehaviour
{
	AudioSource audio;
	public AudioClip _buttonSnd;
	
	private void Start()
	{
		audio = GameObject.Find( "SceneManager" ).GetComponent<AudioSource>();
	}
	
	public void nextDialogue()
	{
		audio.PlayOneShot( _buttonSnd, 0.3F );
		GameObject.FindGameObjectWithTag("dialogue").GetComponent<DialogueTest> ().myDialogue.Next ();
	}
}
