/*
 * Shows one difficulty entry on a selection screen. Start applies the difficulty set on the
 * component, looking up its page index, colour and title in DataConfig. Refresh shows the entry
 * unlocked, or dimmed with a lock, according to ZeroUserData for that page.
 */
using UnityEngine;

public class DiffContainer : MonoBehaviour {
	public string difficulty;
	int page = 0;
	public bool IsActive = false;

	private string ColorActive;

	private string ColorDeactive;

	GameObject Lock = null;
	GameObject bg = null;
	GameObject TxtMessage = null;

	void Awake() {
		Lock = transform.FindChild ("Lock").gameObject;
		bg = transform.FindChild ("bg").gameObject;

		TxtMessage = transform.FindChild ("TxtMessage").gameObject;
		TxtMessage.SetActive (false);
	}

	void Start () {
		SetDifficulty (difficulty);
	}
	
	void Update () {
	
	}

	public void SetDifficulty(string diff) {
		difficulty = diff;
		page = DataConfig.i.GetDiffIndex (diff);
		ColorActive = DataConfig.i.GetDiffHexColor (difficulty, DataConfig.COLOR_POS);
		ColorDeactive = DataConfig.i.GetDiffHexColor (difficulty, DataConfig.COLOR_NEG);
		transform.FindChild ("TxtDiff").GetComponent<UILabel>().text = ZeroUtil.GetWhiteZeroOnColor (DataConfig.i.GetDiffTitle(difficulty), ColorActive);
		Refresh ();
	}

	/// <summary>
	/// Re-reads the unlock state on each call. Locked entries drop to 0.5 background alpha and 0.7
	/// title alpha. TxtMessage appears only for a locked entry on page 4.
	/// </summary>
	public void Refresh() {
		IsActive = ZeroUserData.i.IsSetActive (page);

		Debug.Log ("Refresh : " + difficulty + "/" + page + " ? " + IsActive);
		TxtMessage.SetActive (false);

		if ( IsActive ) {
			bg.transform.GetComponent<UISprite>().alpha = 1f;
			Lock.SetActive (false);
			transform.FindChild ("TxtDiff").GetComponent<UILabel>().alpha = 1f;
		} else {
			bg.transform.GetComponent<UISprite>().alpha = 0.5f;
			Lock.SetActive (true);
			transform.FindChild ("TxtDiff").GetComponent<UILabel>().alpha = 0.7f;
			if ( page == 4 ) {
				TxtMessage.SetActive (true);
			}
		} 
	}
}
