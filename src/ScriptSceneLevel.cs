using UnityEngine;

/// <summary>
/// Level select of the 3x3 game: numbers its level buttons from 1 and starts the chosen stage.
/// </summary>
public class ScriptSceneLevel : MonoBehaviour {

	void Start () {
		BtnLevelSelectScript[] buttons = gameObject.GetComponentsInChildren<BtnLevelSelectScript>(true);
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].SetLevel(i + 1);
		}
	}

	public void StartLevel(int level) {
		GameContainerScript.level = level;
		Application.LoadLevel("SceneStage");
	}
}
