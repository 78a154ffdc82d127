using UnityEngine;

/// <summary>
/// Reads a stage's map into GameManager.wallMap; it sits on the GameManager object.
///
/// Map file: Resources/map_N.csv (the text asset "map_N"), N being the number of the scene
/// Stage_N (0 to 28). No header. One line per grid row, top row first, gridHeight lines; each
/// line holds gridWidth integer tile codes separated by commas, left column first. The codes are
/// the ones createGrid reads (0 empty, 1 and 2 ladder top and bottom, 3 soil, 4 brick wall,
/// 9 stone wall, 50 and up special tiles). Blank lines are skipped and spaces around a code are
/// ignored; cells past gridWidth and lines past gridHeight are ignored, missing ones stay 0.
/// </summary>
public class CSVParsing : MonoBehaviour {

	bool missingLogged = false;

	/// <summary>
	/// Returns false while the stage has no map file, so GameManager keeps polling.
	/// </summary>
	public bool readMapData(int stageNum){
		GameManager game = GetComponent<GameManager> ();
		TextAsset map = Resources.Load ("map_" + stageNum) as TextAsset;
		if (map == null) {
			if (!missingLogged)
				Debug.Log ("CSVParsing: no map file map_" + stageNum);
			missingLogged = true;
			return false;
		}

		if (game.wallMap == null)
			game.wallMap = new int[game.gridHeight, game.gridWidth];
		int rows = game.wallMap.GetLength (0);
		int cols = game.wallMap.GetLength (1);

		int row = 0;
		foreach (string line in map.text.Split ('\n')) {
			if (row >= rows)
				break;
			if (line.Trim ().Trim ('\uFEFF') == "")
				continue;
			string[] cells = line.Split (',');
			for (int col = 0; col < cols && col < cells.Length; col++) {
				int.TryParse (cells [col].Trim ().Trim ('\uFEFF'), out game.wallMap [row, col]);
			}
			row++;
		}
		return true;
	}
}
