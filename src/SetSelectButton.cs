/*
 * Controls one set button. Its sprite shows the mode and whether the set is locked, its label
 * shows the page number counting from 1, and IsActive gates taps. ShowUnlock plays a locked
 * overlay that fades and grows, and the button stays inactive until the Invoke chain reaches
 * ActivateBtn.
 */
using UnityEngine;

public class SetSelectButton : MonoBehaviour {

	public string mode;
	public int pageIndex;
	public bool IsActive = true;

	GameObject effect;
	GameObject unlockAnim;

	void Awake(){
		effect = gameObject.transform.FindChild ("SelectEffect").gameObject;
		effect.SetActive (false);

		unlockAnim = gameObject.transform.FindChild("UnlockAnim").gameObject;
		unlockAnim.SetActive (false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ShowUnlock(){
		IsActive = false;
		if (mode == DataConfig.MODE_PM) {
			unlockAnim.transform.GetComponent<UISprite> ().spriteName = "levelselection_pm_locked";
		} else {
			unlockAnim.transform.GetComponent<UISprite> ().spriteName = "levelselection_number_locked";
		}

		unlockAnim.SetActive (true);
		unlockAnim.transform.GetComponent<UISprite> ().alpha = 1;

		// Timeline: the overlay shows at full alpha, after 0.2 s it fades to 0 and scales to 1.5
		// over 0.3 s, and 0.3 s later ActivateBtn restores IsActive. Taps are ignored for about
		// 0.5 s.
		Invoke ("LaunchAnim", 0.2f);
	}

	private void LaunchAnim(){
		TweenAlpha.Begin (unlockAnim, 0.3f, 0f);	
		TweenScale.Begin (unlockAnim, 0.3f, new Vector3 (1.5f, 1.5f, 1));
		
		Invoke ("ActivateBtn", 0.3f);
		
	}

	private void ActivateBtn(){
		IsActive = true;
	}


	public void SetButton(string btnMode, int index ){
		// Lock state comes from saved progress through ZeroUserData.IsSetActive.
		SetButton (btnMode, index, ZeroUserData.i.IsSetActive(btnMode, index));
	}
	public void SetButton(string btnMode, int index, bool isEnabled) {
		mode = btnMode;
		pageIndex = index;

		if (mode == DataConfig.MODE_PM) {
			gameObject.transform.GetComponent<UISprite> ().spriteName = "levelselection_pm";
		} else {
			gameObject.transform.GetComponent<UISprite> ().spriteName = "levelselection_number";
		}

		if (!isEnabled) {
			IsActive = false;
			if (mode == DataConfig.MODE_PM) {
				gameObject.transform.GetComponent<UISprite> ().spriteName = "levelselection_pm_locked";
			} else {
				gameObject.transform.GetComponent<UISprite> ().spriteName = "levelselection_number_locked";
			}
		}else{
			IsActive = true;
		}

		gameObject.transform.FindChild ("Label").GetComponent<UILabel> ().text = (pageIndex + 1) + "";
	}

	public void Tap(){
		if (!IsActive) {
			return;
		}

		effect.SetActive (true);

		// Each tweener is rewound before playing, so repeated taps replay the effect from the
		// start.
		effect.transform.GetComponent<TweenAlpha> ().ResetToBeginning ();
		effect.transform.GetComponent<TweenAlpha> ().PlayForward ();

		effect.transform.GetComponent<TweenScale> ().ResetToBeginning ();
		effect.transform.GetComponent<TweenScale> ().PlayForward ();
	}
}
