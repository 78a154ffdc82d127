/*
 * Holds three player button references; at start it derives a width of one sixth of the screen.
 */
using UnityEngine;

public class GUIpositions : MonoBehaviour
{


    public GameObject btnPlayer1;
    public GameObject btnPlayer2;
    public GameObject btnPlayer3;


    void Start()
    {


        //20151029 버튼크기 수정.

        float btnWidth = Screen.width / 6f;

    }
}
