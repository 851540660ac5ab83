/*
 * Plays the tap sound, then has the GameMain on PageContainer show its info page.
 */
using UnityEngine;

public class BtnInfoScript : MonoBehaviour {

	void Start () {
	
	}
	
	/// <summary>
	/// Adding here and removing in OnDisable keeps handlers from stacking across enable cycles.
	/// </summary>
	void OnEnable () { UIEventListener.Get(gameObject).onClick += OnClickBtn;		}
	void OnDisable() { UIEventListener.Get(gameObject).onClick -= OnClickBtn; 		}

	void Update () {
	
	}
	
	private void OnClickBtn(GameObject btn) {
		
		SoundManager.i.PlaySfx(SoundManager.SfxTap);
		
		GameObject.Find("PageContainer").transform.GetComponent<GameMain>().ShowInfo();
	}
}
