using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays an ordered list of dialogue lines, one per Next(). Play raises OnStart and shows the
/// first line; each shown line raises OnDialogueChanged, then OnEvent with its event_key when it
/// has one. Next past the last line raises OnEnd once.
/// </summary>
public class Dialogue : MonoBehaviour {

	public List<DialogueModel> dialogues = new List<DialogueModel>();

	// Optional: where the speaker and the message are written.
	public Text nameText;
	public Text messageText;
	// Optional: shown again once a line is on screen (DialogueTest hides its arrow and next
	// button on every change), so that the player can go on.
	public GameObject nextArrow;
	public GameObject nextButton;

	public event Action OnStart;
	public event Action OnEnd;
	public event Action<string> OnEvent;
	public event Action<DialogueModel> OnDialogueChanged;

	int index = -1;
	bool playing = false;

	public void Play()
	{
		playing = true;
		index = -1;
		if( OnStart != null ) OnStart();
		Next();
	}

	public void Next()
	{
		if( !playing ) return;

		index++;
		if( index >= dialogues.Count )
		{
			playing = false;
			if( OnEnd != null ) OnEnd();
			return;
		}

		DialogueModel line = dialogues[index];
		if( nameText != null ) nameText.text = line.name;
		if( messageText != null ) messageText.text = line.message;
		if( OnDialogueChanged != null ) OnDialogueChanged( line );
		if( !string.IsNullOrEmpty( line.event_key ) && OnEvent != null ) OnEvent( line.event_key );
		if( nextArrow != null ) nextArrow.SetActive( true );
		if( nextButton != null ) nextButton.SetActive( true );
	}
}
