using UnityEngine;

/// <summary>
/// Button that shows one level number and starts that level when clicked.
/// </summary>
public class BtnLevelSelectScript : MonoBehaviour {

	// class to process clicked level number
	private	int level;

	void Start () {
	
	}
	
	void OnEnable () { UIEventListener.Get(gameObject).onClick += Selected;			}
	void OnDisable() { UIEventListener.Get(gameObject).onClick -= Selected; 		}
	
	public void SetLevel(int lev) {
		level = lev;
		
		// set the level number
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = level.ToString();
	}

	void Update () {
	
	}
	
	// level clicked
	private void Selected(GameObject btn) {
		
		// disable this selector
		OnDisable();
		
		// call scene to process the level start
		GameObject.Find("UI Root(LevelSelect)").transform.GetComponent<ScriptSceneLevel>().StartLevel(level);
	}
}
