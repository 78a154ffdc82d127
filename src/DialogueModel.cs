/*
 * Serializable record of one dialogue line: event key, speaker name and message.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogueModel {
	
	public string event_key = string.Empty;
	public string name = string.Empty;
	[Multiline]
	public string message = string.Empty;

	public DialogueModel() {
		
	}
}
