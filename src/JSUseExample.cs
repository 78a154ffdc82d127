/*
 * Draws a Connect button that sends ConnectToPlaySertivce to this object's components, and logs
 * incoming player connect and disconnect messages.
 */
using UnityEngine;

[System.Serializable]
public class JSUseExample : MonoBehaviour
{
  public virtual void OnGUI()
  {
    if(GUI.Button(new Rect(10, 70, 200, 70), "Connect"))
      {
        // By default SendMessage requires a receiver, so Unity logs an error if no component here
        // defines ConnectToPlaySertivce.
        this.gameObject.SendMessage("ConnectToPlaySertivce");
      }
  }
  public virtual void  PlayerConnectd()
  {
    Debug.Log("Player Connected Event received");
  }
  public virtual void  PlayerDisconected()
  {
    Debug.Log("Player Disconected Event received");
  }
}
