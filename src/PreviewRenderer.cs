using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a level's starting board with CellPM cells, laid out as the game lays them; the cells
/// are kept from one call to the next.
/// </summary>
public class PreviewRenderer : MonoBehaviour {

	private List<GameObject> cellList = new List<GameObject>();

	public void SetConfig(LevelData data, string mode) {
		string[] values = data.Sets.Split(","[0]);

		while (cellList.Count < values.Length) {
			cellList.Add(NGUITools.AddChild(gameObject, (GameObject)Resources.Load("CellPM")));
		}

		// Cells are 50 units apart and centred, as in GamePMNoAd.RenderCell.
		float offsetX = -((data.cols-1)*50/2f);
		float offsetY = ((data.rows-1)*50/2f);
		for (int i = 0; i < cellList.Count; i++) {
			GameObject c = cellList[i];
			if (i >= values.Length) {
				c.SetActive(false);
				continue;
			}
			CellPMScript cpscript = c.transform.GetComponent<CellPMScript>();
			c.SetActive(true);
			cpscript.index = i;
			cpscript.UpdateDiff(GamePMNoAd.difficulty);
			cpscript.SetMode(mode);
			cpscript.StopDisappear();
			cpscript.SetResetValueExe(values[i]);
			c.transform.localPosition = new Vector3(offsetX + (i % data.cols)*50, offsetY - (i / data.cols)*50, 0);
		}
	}
}
