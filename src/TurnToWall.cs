/*
 * Handles clicks on a board tile whose GameObject is named "x,y". It turns that name into grid
 * coordinates and moves the target below any stack of walls. It then either sets a knight's
 * destination and reruns its pathfinding, or places a trap, bomb, TNT or stone item there. All
 * state lives in the shared GameManager: its grid flags decide what is allowed, player end
 * positions and the selected item are written back to it, and its AudioSource and clips supply
 * every sound. Start must run before any method that plays a sound, since each uses the cached
 * AudioSource.
 */
using UnityEngine;

public class TurnToWall : MonoBehaviour
{
		/// <summary>
		/// Cached from the GameManager object in Start, so every tile plays its sounds through that
		/// one AudioSource.
		/// </summary>
		private AudioSource audio;

		/// <summary>
		/// Played on the tile that ends up as a knight's destination, which is looked up by name
		/// and can differ from the clicked tile.
		/// </summary>
		public ParticleSystem clickedFX;
		public ParticleSystem portalFX;
		/// <summary>
		/// Played on the tile where an item is placed, again looked up by the resolved coordinates
		/// rather than taken from this tile.
		/// </summary>
		public ParticleSystem createFX;
		public ParticleSystem explosionFX;
		public ParticleSystem explosionTextFX;
		public ParticleSystem stoneFX;
		public ParticleSystem stoneTextFX;
		public ParticleSystem springFX;
		public ParticleSystem springEndFX;

		/// <summary>
		/// Shared board state: grid cell flags, player end positions, the selected item, sound
		/// clips, and the grid origin and spacing.
		/// </summary>
		public GameManager Game;

		public GameObject tower;
		private GameObject myTower;

		public bool isWall;
		public bool isSpringUp;
		public bool IsSpikeUp;
		public bool IsSpikeDown;
		public bool IsTrain;

		void Start ()
		{
				audio = Game.GetComponent<AudioSource> ();
		}
	
	public void ResetKnightEndPosition (GameObject selectedKnight)
		{

				// The tile name must be "x,y" with integer parts, because int.Parse throws on
				// anything else; parts after a second comma are ignored.
				string[] coords = gameObject.name.Split (',');

				int x = int.Parse (coords [0]);
				int y = int.Parse (coords [1]);

				// Keeps the clicked row so the final row can be rebuilt as normalY plus the
				// negative offset.
				int normalY = y;

				int falsePointAdd = 0;

				// if the clicked tile is covered by a wall, move down past the walls
				if (Game.grid [x, y].IsCheckWall) {
						// Starts one row below the clicked tile and keeps stepping down while the
						// cell is a wall. The offset moves with y, so normalY + falsePointAdd is
						// the first non-wall row. Example: click (3,5) where (3,4) is a wall and
						// (3,3) is not; y goes 4 then 3, the offset ends at -2, and the
						// destination is (3,3).
						falsePointAdd = -1;
						y--;
						while (Game.grid [x, y].IsWall) {
								falsePointAdd--;
								y--;
						}
						resetPosition (selectedKnight, x, normalY + falsePointAdd);
				} else if (!Game.grid [x, y].IsWall) {
						// Reached only when the clicked cell is neither a wall-check cell nor a
						// wall. A wall cell without IsCheckWall leaves the destination unchanged
						// and plays nothing.
						resetPosition (selectedKnight, x, y);
				}

		}

		/// <summary>
		/// Resolves the destination tile by its "x,y" name, so a GameObject with exactly that name
		/// and a TurnToWall component must exist. Otherwise GameObject.Find returns null and the
		/// next lines throw.
		/// </summary>
		public void resetPosition (GameObject selectedKnight, int posX, int posY)
		{
				// "{0:G}" on ints writes plain decimal digits, matching the tile names parsed
				// above.
				string name = string.Format ("{0:G},{1:G}", posX, posY);
				// The tile is found twice, and each call searches the scene.
				GameObject.Find (name).transform.FindChild ("CFXM3_Hit_Misc_C").gameObject.SetActive (true);
				GameObject.Find (name).GetComponent<TurnToWall> ().clickedFX.Play ();
				// Tags other than player1 to player3 leave every end position unchanged but still
				// trigger a path search and a voice line.
				if (selectedKnight.tag == "player1") {
						Game.player1EndPosition = new Vector2 (posX, posY);
				} else if (selectedKnight.tag == "player2") {
						Game.player2EndPosition = new Vector2 (posX, posY);
				} else if (selectedKnight.tag == "player3") {
						Game.player3EndPosition = new Vector2 (posX, posY);
				}
		
				// Pathfinding reruns only after the end position is stored, so the search uses the
				// target just written.
				selectedKnight.GetComponent<PlayerAStar> ().researchPath ();
		

				if (selectedKnight.gameObject.tag == "player2") {
						// Random.Range with int bounds excludes the maximum, so this picks 1 to
						// 32. Each of the 32 clips has equal odds and the default branch is never
						// taken.
						int selectTalkingSound = Random.Range (1, 33);
						// Volume scale for these clips; clip 15 gets 1.0 more, for 2.6 in total.
						float volDup = 1.6f;
			
						switch (selectTalkingSound) {
						case 1:
								audio.PlayOneShot (Game._femaleVoiceSnd1, volDup);
								break;
			
						case 2:
								audio.PlayOneShot (Game._femaleVoiceSnd2, volDup);
								break;
			
						case 3:
								audio.PlayOneShot (Game._femaleVoiceSnd3, volDup);
								break;
			
						case 4:
								audio.PlayOneShot (Game._femaleVoiceSnd4, volDup);
								break;
			
						case 5:
								audio.PlayOneShot (Game._femaleVoiceSnd5, volDup);
								break;
						case 6:
								audio.PlayOneShot (Game._femaleVoiceSnd6, volDup);
								break;
						case 7:
								audio.PlayOneShot (Game._femaleVoiceSnd7, volDup);
								break;
						case 8:
								audio.PlayOneShot (Game._femaleVoiceSnd8, volDup);
								break;
						case 9:
								audio.PlayOneShot (Game._femaleVoiceSnd9, volDup);
								break;
						case 10:
								audio.PlayOneShot (Game._femaleVoiceSnd10, volDup);
								break;
						case 11:
								audio.PlayOneShot (Game._femaleVoiceSnd11, volDup);
								break;
						case 12:
								audio.PlayOneShot (Game._femaleVoiceSnd12, volDup);
								break;
						case 13:
								audio.PlayOneShot (Game._femaleVoiceSnd13, volDup);
								break;
						case 14:
								audio.PlayOneShot (Game._femaleVoiceSnd14, volDup);
								break;
						case 15:
								audio.PlayOneShot (Game._femaleVoiceSnd15, volDup + 1.0f);
								break;
						case 16:
								audio.PlayOneShot (Game._femaleVoiceSnd16, volDup);
								break;
						case 17:
								audio.PlayOneShot (Game._femaleVoiceSnd17, volDup);
								break;
						case 18:
								audio.PlayOneShot (Game._femaleVoiceSnd18, volDup);
								break;
						case 19:
								audio.PlayOneShot (Game._femaleVoiceSnd19, volDup);
								break;
						case 20:
								audio.PlayOneShot (Game._femaleVoiceSnd20, volDup);
								break;
						case 21:
								audio.PlayOneShot (Game._femaleVoiceSnd21, volDup);
								break;
						case 22:
								audio.PlayOneShot (Game._femaleVoiceSnd22, volDup);
								break;
						case 23:
								audio.PlayOneShot (Game._femaleVoiceSnd23, volDup);
								break;
						case 24:
								audio.PlayOneShot (Game._femaleVoiceSnd24, volDup);
								break;
						case 25:
								audio.PlayOneShot (Game._femaleVoiceSnd25, volDup);
								break;
						case 26:
								audio.PlayOneShot (Game._femaleVoiceSnd26, volDup);
								break;
						case 27:
								audio.PlayOneShot (Game._femaleVoiceSnd27, volDup);
								break;
						case 28:
								audio.PlayOneShot (Game._femaleVoiceSnd28, volDup);
								break;
						case 29:
								audio.PlayOneShot (Game._femaleVoiceSnd29, volDup);
								break;
						case 30:
								audio.PlayOneShot (Game._femaleVoiceSnd30, volDup);
								break;
						case 31:
								audio.PlayOneShot (Game._femaleVoiceSnd31, volDup);
								break;
						case 32:
								audio.PlayOneShot (Game._femaleVoiceSnd32, volDup);
								break;
						default:
								break;
						}
				} else {
						// The maximum is excluded here as well, giving 1 to 31, one value per
						// human clip; these play at scale 1.
						int selectTalkingSound = Random.Range (1, 32);
			
						switch (selectTalkingSound) {
						case 1:
								audio.PlayOneShot (Game._humanVoiceSnd1, 1f);
								break;
			
						case 2:
								audio.PlayOneShot (Game._humanVoiceSnd2, 1f);
								break;
			
						case 3:
								audio.PlayOneShot (Game._humanVoiceSnd3, 1f);
								break;
			
						case 4:
								audio.PlayOneShot (Game._humanVoiceSnd4, 1f);
								break;
			
						case 5:
								audio.PlayOneShot (Game._humanVoiceSnd5, 1f);
								break;
						case 6:
								audio.PlayOneShot (Game._humanVoiceSnd6, 1f);
								break;
						case 7:
								audio.PlayOneShot (Game._humanVoiceSnd7, 1f);
								break;
						case 8:
								audio.PlayOneShot (Game._humanVoiceSnd8, 1f);
								break;
						case 9:
								audio.PlayOneShot (Game._humanVoiceSnd9, 1f);
								break;
						case 10:
								audio.PlayOneShot (Game._humanVoiceSnd10, 1f);
								break;
						case 11:
								audio.PlayOneShot (Game._humanVoiceSnd11, 1f);
								break;
						case 12:
								audio.PlayOneShot (Game._humanVoiceSnd12, 1f);
								break;
						case 13:
								audio.PlayOneShot (Game._humanVoiceSnd13, 1f);
								break;
						case 14:
								audio.PlayOneShot (Game._humanVoiceSnd14, 1f);
								break;
						case 15:
								audio.PlayOneShot (Game._humanVoiceSnd15, 1f);
								break;
						case 16:
								audio.PlayOneShot (Game._humanVoiceSnd16, 1f);
								break;
						case 17:
								audio.PlayOneShot (Game._humanVoiceSnd17, 1f);
								break;
						case 18:
								audio.PlayOneShot (Game._humanVoiceSnd18, 1f);
								break;
						case 19:
								audio.PlayOneShot (Game._humanVoiceSnd19, 1f);
								break;
						case 20:
								audio.PlayOneShot (Game._humanVoiceSnd20, 1f);
								break;
						case 21:
								audio.PlayOneShot (Game._humanVoiceSnd21, 1f);
								break;
						case 22:
								audio.PlayOneShot (Game._humanVoiceSnd22, 1f);
								break;
						case 23:
								audio.PlayOneShot (Game._humanVoiceSnd23, 1f);
								break;
						case 24:
								audio.PlayOneShot (Game._humanVoiceSnd24, 1f);
								break;
						case 25:
								audio.PlayOneShot (Game._humanVoiceSnd25, 1f);
								break;
						case 26:
								audio.PlayOneShot (Game._humanVoiceSnd26, 1f);
								break;
						case 27:
								audio.PlayOneShot (Game._humanVoiceSnd27, 1f);
								break;
						case 28:
								audio.PlayOneShot (Game._humanVoiceSnd28, 1f);
								break;
						case 29:
								audio.PlayOneShot (Game._humanVoiceSnd29, 1f);
								break;
						case 30:
								audio.PlayOneShot (Game._humanVoiceSnd30, 1f);
								break;
						case 31:
								audio.PlayOneShot (Game._humanVoiceSnd31, 1f);
								break;
						default:
								break;
						}
				}
		}

		/// <summary>
		/// Places a trap on the resolved tile. createBomb, createTnt and createStone repeat the
		/// same steps and differ only in the grid flag they set and the name prefix.
		/// </summary>
		public void createTrap (GameObject selectedItem)
		{

				// Plays before validation, so a rejected placement still makes this sound.
				audio.PlayOneShot (Game._setUpItemSnd, 2.5f);

				string[] coords = gameObject.name.Split (',');

				int x = int.Parse (coords [0]);
				int y = int.Parse (coords [1]);

				int normalY = y;

				int falsePointAdd = 0;

				// if the clicked tile is covered by a wall, move down past the walls
				if (Game.grid [x, y].IsCheckWall) {
						// Uses the same wall skip as ResetKnightEndPosition, but here y itself is
						// rewritten, so the checks and placement below use the cell beneath the
						// walls.
						falsePointAdd = -1;
						y--;
						while (Game.grid [x, y].IsWall) {
								falsePointAdd--;
								y--;
						}
						y = normalY + falsePointAdd;
				}
		
				int posX = x; 
				int posY = y;

				// A cell holds at most one item of the four kinds, so an occupied cell refuses any
				// kind. A wall cell reached without IsCheckWall is also rejected here.
				if (!Game.grid [posX, posY].IsTrap &&
						!Game.grid [posX, posY].IsBomb &&
						!Game.grid [posX, posY].IsTnt &&
						!Game.grid [posX, posY].IsStone &&
						!Game.grid [x, y].IsWall) {
						string name = string.Format ("{0:G},{1:G}", posX, posY);
						GameObject.Find (name).transform.FindChild ("CFXM3_LightGlow_B_Air (Blue)").gameObject.SetActive (true);
						GameObject.Find (name).GetComponent<TurnToWall> ().createFX.Play ();
						// The flag is set on the grid cell, so later placement checks on this cell
						// fail.
						Game.grid [posX, posY].IsTrap = true;
						GameObject tempObject = Instantiate (selectedItem);
						// World position is the grid origin plus gridSize per column and a fixed
						// 0.87 per row. Example: with the origin at (0,0), gridSize 1 and tile
						// (2,3), the item lands at (2, 2.61).
						tempObject.transform.position = new Vector2 (Game.gridBox.transform.position.x + Game.gridSize * posX, Game.gridBox.transform.position.y + 0.87f * posY);
						// The name carries the kind and the cell, for example trapItem,2,3 for
						// tile (2,3).
						tempObject.name = "trapItem," + posX + "," + posY;
						// Parented beside the gridBox, under its parent, rather than under the
						// gridBox itself.
						tempObject.gameObject.transform.parent = Game.gridBox.transform.parent;
						tempObject.SetActive (true);
						// Counts down the GameManager's current selection, not the prefab passed
						// in. It then clears the selection and restores the item icon.
						Game.reduceCountItem (Game.selectedItem);
						Game.selectedItem = null;
						Game.recoverItemIcon ();
				} else {
						// A failed check only reports the refusal; grid flags and item counts stay
						// unchanged.
						Game.cannotBuid ();
				}
		}

		/// <summary>
		/// Same flow as createTrap, but marks the cell with IsBomb and names the copy with a
		/// bombItem prefix.
		/// </summary>
		public void createBomb (GameObject selectedItem)
		{

				audio.PlayOneShot (Game._setUpItemSnd, 2.5f);

				string[] coords = gameObject.name.Split (',');

				int x = int.Parse (coords [0]);
				int y = int.Parse (coords [1]);

				int normalY = y;

				int falsePointAdd = 0;

				// if the clicked tile is covered by a wall, move down past the walls
				if (Game.grid [x, y].IsCheckWall) {
						// Same wall skip: after the loop, y is the first non-wall row below the
						// clicked tile.
						falsePointAdd = -1;
						y--;
					
						while (Game.grid [x, y].IsWall) {
								falsePointAdd--;
								y--;
						}
						y = normalY + falsePointAdd;
				}
			
				int posX = x;
				int posY = y;
			
				if (!Game.grid [posX, posY].IsTrap
						&& !Game.grid [posX, posY].IsBomb
						&& !Game.grid [posX, posY].IsTnt
						&& !Game.grid [posX, posY].IsStone
						&& !Game.grid [x, y].IsWall) {
						string name = string.Format ("{0:G},{1:G}", posX, posY);
						GameObject.Find (name).transform.FindChild ("CFXM3_LightGlow_B_Air (Blue)").gameObject.SetActive (true);
						GameObject.Find (name).GetComponent<TurnToWall> ().createFX.Play ();
						// Setting IsBomb makes this cell fail all four occupancy checks in later
						// placements.
						Game.grid [posX, posY].IsBomb = true;
						GameObject tempObject = Instantiate (selectedItem);
						tempObject.transform.position = new Vector2 (Game.gridBox.transform.position.x + Game.gridSize * posX, Game.gridBox.transform.position.y + 0.87f * posY);
						tempObject.name = "bombItem," + posX + "," + posY;
						tempObject.gameObject.transform.parent = Game.gridBox.transform.parent;
						tempObject.SetActive (true);
						Game.reduceCountItem (Game.selectedItem);
						Game.selectedItem = null;
						Game.recoverItemIcon ();
				} else {
						Game.cannotBuid ();
				}
		}

		/// <summary>
		/// Same flow as createTrap, but marks the cell with IsTnt and names the copy with a tntItem
		/// prefix.
		/// </summary>
		public void createTnt (GameObject selectedItem)
		{

				audio.PlayOneShot (Game._setUpItemSnd, 2.5f);

				string[] coords = gameObject.name.Split (',');

				int x = int.Parse (coords [0]);
				int y = int.Parse (coords [1]);

				int normalY = y;

				int falsePointAdd = 0;

				// if the clicked tile is covered by a wall, move down past the walls
				if (Game.grid [x, y].IsCheckWall) {
						// Same wall skip: the offset and y fall together, so the rebuilt row
						// equals the y where the loop stopped.
						falsePointAdd = -1;
						y--;
				while (Game.grid [x, y].IsWall) {
								falsePointAdd--;
								y--;
				}
						y = normalY + falsePointAdd;
				}
			
				int posX = x;
				int posY = y;
			
				if (!Game.grid [posX, posY].IsTrap
						&& !Game.grid [posX, posY].IsBomb
						&& !Game.grid [posX, posY].IsTnt
						&& !Game.grid [posX, posY].IsStone
						&& !Game.grid [x, y].IsWall) {
						string name = string.Format ("{0:G},{1:G}", posX, posY);
						GameObject.Find (name).transform.FindChild ("CFXM3_LightGlow_B_Air (Blue)").gameObject.SetActive (true);
						GameObject.Find (name).GetComponent<TurnToWall> ().createFX.Play ();
						// Setting IsTnt blocks any further item on this cell.
						Game.grid [posX, posY].IsTnt = true;
						GameObject tempObject = Instantiate (selectedItem);
						tempObject.transform.position = new Vector2 (Game.gridBox.transform.position.x + Game.gridSize * posX, Game.gridBox.transform.position.y + 0.87f * posY);
						tempObject.name = "tntItem," + posX + "," + posY;
						tempObject.gameObject.transform.parent = Game.gridBox.transform.parent;
						tempObject.SetActive (true);
						Game.reduceCountItem (Game.selectedItem);
						Game.selectedItem = null;
						Game.recoverItemIcon ();
				} else {
						Game.cannotBuid ();
				}
		}

		/// <summary>
		/// Same flow as createTrap, but marks the cell with IsStone and names the copy with a
		/// stoneItem prefix.
		/// </summary>
		public void createStone (GameObject selectedItem)
		{

				audio.PlayOneShot (Game._setUpItemSnd, 2.5f);

				string[] coords = gameObject.name.Split (',');

				int x = int.Parse (coords [0]);
				int y = int.Parse (coords [1]);

				int normalY = y;

				int falsePointAdd = 0;

				// if the clicked tile is covered by a wall, move down past the walls
				if (Game.grid [x, y].IsCheckWall) {
						// Same wall skip as the other placement methods.
						falsePointAdd = -1;
						y--;
						while (Game.grid [x, y].IsWall) {
								falsePointAdd--;
								y--;
						}
						y = normalY + falsePointAdd;
				}
			
				int posX = x;
				int posY = y;
			
				if (!Game.grid [posX, posY].IsTrap
						&& !Game.grid [posX, posY].IsBomb
						&& !Game.grid [posX, posY].IsTnt
						&& !Game.grid [posX, posY].IsStone
						&& !Game.grid [x, y].IsWall) {
						string name = string.Format ("{0:G},{1:G}", posX, posY);
						GameObject.Find (name).transform.FindChild ("CFXM3_LightGlow_B_Air (Blue)").gameObject.SetActive (true);
						GameObject.Find (name).GetComponent<TurnToWall> ().createFX.Play ();
						// Setting IsStone blocks any further item on this cell.
						Game.grid [posX, posY].IsStone = true;
						GameObject tempObject = Instantiate (selectedItem);
						tempObject.transform.position = new Vector2 (Game.gridBox.transform.position.x + Game.gridSize * posX, Game.gridBox.transform.position.y + 0.87f * posY);
						// Example: a stone on tile (4,1) is named stoneItem,4,1.
						tempObject.name = "stoneItem," + posX + "," + posY;
						tempObject.gameObject.transform.parent = Game.gridBox.transform.parent;
						tempObject.SetActive (true);
						Game.reduceCountItem (Game.selectedItem);
						Game.selectedItem = null;
						Game.recoverItemIcon ();
				} else {
						Game.cannotBuid ();
				}
		}

}
