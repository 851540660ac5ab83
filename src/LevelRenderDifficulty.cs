/*
 * Builds an accordion of four difficulty panels under a container child, opens the first and
 * closes the rest, then stacks them vertically by their current heights. Clicking a closed panel
 * opens it and closes all the others. While that transition runs, Update re-stacks the panels
 * every frame and further clicks are ignored until a timed reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelRenderDifficulty : MonoBehaviour {
	List<GameObject> panelList;
	GameObject BtnAlignContainer;

	bool isRendering;

	/// <summary>
	/// DataConfig is started in Awake so that it runs before CreateDiff in Start.
	/// </summary>
	void Awake() {
		DataConfig.i.Start();

		panelList = new List<GameObject>();
		BtnAlignContainer = transform.FindChild("BtnAlignContainer").gameObject;
	}

	void Start () {
		CreateDiff();
	}

	void Update () {
		if (isRendering) {
			Render();
		}
	}

	void CreateDiff() {
		string[] difficulties = {
			DataConfig.DIFF_NOSWEAT, 
			DataConfig.DIFF_MODERATE,
			DataConfig.DIFF_TOUGH, 
			DataConfig.DIFF_IMPOSSIBLE
		};

		Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);

		for (int i = 0; i < difficulties.Length;  i++) {
			string diff = difficulties[i];

			GameObject ContainerDiffCopy = NGUITools.AddChild(BtnAlignContainer, (GameObject) Resources.Load("BtnDiffContainer"));
			ContainerDiffCopy.transform.localScale = scale;

			ContainerDiffCopy.transform.GetComponent<ContainerDifficulty>().SetDiff(diff);

			if(i == 0) {
				ContainerDiffCopy.transform.GetComponent<ContainerDifficulty>().OpenInstant();
			}
			else {
				ContainerDiffCopy.transform.GetComponent<ContainerDifficulty>().CloseInstant();
			}

			UIEventListener.Get(ContainerDiffCopy).onClick += OnSelectDiff;

			panelList.Add(ContainerDiffCopy);
		}

		Render();
	}

	void OnSelectDiff(GameObject obj) {
		if (isRendering) {
			return;
		}
		if (obj.transform.GetComponent<ContainerDifficulty>().isOpen) {
			return;
		}

		SoundManager.i.PlaySfx(SoundManager.SfxForward);

		for (int i = 0; i < panelList.Count; i++) {
			GameObject panel = panelList[i];

			if (panel == obj) {
				panel.transform.GetComponent<ContainerDifficulty>().Open();
			}
			else {
				panel.transform.GetComponent<ContainerDifficulty>().Close();
			}
		}

		isRendering = true;
		
		// The reset waits for one panel transition plus two bar transitions, padded by 1% past
		// that total.
		Invoke("ResetRendering", ( ContainerDifficulty.TransitionDuration + ContainerDifficulty.TransitionBarDuration * 2) * 1.01f);
	}

	void ResetRendering() {
		isRendering = false;
	}

	void Render() {
		float btnHeights = 0;
		for (int i = 0; i < panelList.Count; i++) {
			GameObject panel = panelList[i];

			btnHeights = btnHeights + panel.transform.GetComponent<ContainerDifficulty>().BtnHeight;
		}

		Vector3 pos = Vector3.zero;
		// Positions are centered on zero: four panels of height 100 give a total of 400, so they
		// are placed at y 200, 100, 0 and -100.
		float nextY = btnHeights / 2;
		for (int i = 0; i < panelList.Count; i++) {
			GameObject panel = panelList[i];

			pos = new Vector3(0, nextY, 0);

			panel.transform.localPosition = pos;

			nextY = nextY - panel.transform.GetComponent<ContainerDifficulty>().BtnHeight;
		}
	}

	public void SelectLevel(string diff, int level) {
	}
}
