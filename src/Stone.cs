/*
 * Expires a stone placed on a grid cell: after lifeTime seconds it clears the cell's IsStone flag,
 * plays one of two smoke effects on the cell object named "x,y" and destroys itself.
 */
using UnityEngine;

public class Stone : MonoBehaviour 
{
	public GameManager Game;
	public float t;
	public float lifeTime = 5;

	void FixedUpdate()
	{
		t = t + Time.deltaTime;
		
		if(t >= lifeTime)
		{
        	string[] name = this.gameObject.name.Split(',');
        	int x = int.Parse(name[1]);
        	int y = int.Parse(name[2]);
			Game.grid[x,y].IsStone = false;		
	
      		string grid = string.Format("{0:G},{1:G}",x,y);
		    // Random.Range with ints excludes the upper bound, so 0 and 1 are equally likely.
		    if(Random.Range(0,2) == 0)
		    {
		    	GameObject.Find(grid).transform.FindChild("CFXM_SmokePuffsAlt").gameObject.SetActive(true);
				GameObject.Find(grid).GetComponent<TurnToWall>().stoneFX.Play();
			}
		    else
		    {
		    	GameObject.Find(grid).transform.FindChild("CFXM_SmokePuffsAlt+Text").gameObject.SetActive(true);
				GameObject.Find(grid).GetComponent<TurnToWall>().stoneTextFX.Play();
			}

			Destroy (this.gameObject);
		}
	}
}
