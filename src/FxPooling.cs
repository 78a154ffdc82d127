using UnityEngine;

public class FxPooling : MonoBehaviour 
{    
    public bool IsStun;
    public GameObject ownerMonster;
	public GameManager Game;
    public int gridX;
    public int gridY;


    public float destroyTime = 3.0f; // 타이머



    void OnEnable() // 자신이 활성화되면
    {
        Game = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        // Each enable schedules a fresh timeout; OnDisable cancels it so early deactivation cannot
        // fire a stale one.
        Invoke("Destroy", destroyTime); // Destroy 라는 메소드를 destroyTime 초 뒤에 실행해라..
    }

    public void Destroy()  // 타이머가 다 되면
    {
		// Frees the grid cell this effect occupied; gridX and gridY must be set before enabling.
		Game.grid [gridX, gridY].IsStone = false;
        if (IsStun)
        {
            // Stun effects are reparented back under PoolingObjects so the pool can find them
            // again.
            gameObject.transform.parent = GameObject.Find("PoolingObjects").gameObject.transform;
        }
        else
        {
            gameObject.transform.parent = transform.root;
        }
        gameObject.SetActive(false); // 비활성화
    }

    void OnDisable() // 자신이 비활성화되면
    {
        CancelInvoke("Destroy"); // Destroy 메소드의 Invoke를 취소해
    }

}
