/*
 * Shows a difficulty's title sprite, switching to the underscored sprite variant when that page is
 * not active in the user data. Clicking an inactive entry fades in a locked message naming the
 * mode to complete first.
 */
using UnityEngine;

public class GraphicDiffSelectScript : MonoBehaviour {
	public string difficulty;
	public int page;

	public bool IsActive;
	GameObject txtLocked;
	GameObject GraphicTitle;

	void Awake() {
		txtLocked = transform.FindChild("txtLocked").gameObject;
		txtLocked.SetActive(false);
		GraphicTitle = transform.FindChild("GraphTitle").gameObject;
	}

	void OnEnable() {
		UIEventListener.Get(gameObject).onClick += OnShowMessage;
	}

	void OnDisable() {
		UIEventListener.Get(gameObject).onClick -= OnShowMessage;
	}

	void Start () {
	}

	/// <summary>
	/// The children are looked up again here so this does not depend on Awake having run. Pages 1
	/// and 2 get the first unlock text, any other page gets the second, and the label starts fully
	/// transparent.
	/// </summary>
	public void SetDiff(string diff) {
		GraphicTitle = transform.FindChild("GraphTitle").gameObject;
		txtLocked = transform.FindChild("txtLocked").gameObject;
		difficulty = diff;
		page = DataConfig.i.GetDiffIndex(diff);
		Refresh();

		if (page == 1 || page == 2) {
			txtLocked.transform.GetComponent<UILabel>().text = "COMPLETE NO SWEAT MODE TO UNLOCK";
		}
		else {
			txtLocked.transform.GetComponent<UILabel>().text = "COMPLETE TOUGH MODE TO UNLOCK";
		}

		txtLocked.transform.GetComponent<UILabel>().alpha = 0;
	}

	void Update () {
	}

	public void Refresh() {
		IsActive = ZeroUserData.i.IsSetActive(page);

		// Example: an inactive page 2 gives the sprite name "lev_2_".
		string sprName = "lev_" + page;
		if (!IsActive) {
			sprName = sprName + "_";
		}

		GraphicTitle.transform.GetComponent<UISprite>().spriteName = sprName;
		GraphicTitle.transform.GetComponent<UISprite>().MakePixelPerfect();
	}

	void OnShowMessage(GameObject btn) {
		if (IsActive) {
			return;
		}
		txtLocked.SetActive(true);
		txtLocked.transform.GetComponent<UILabel>().alpha = 1;
		txtLocked.transform.GetComponent<TweenAlpha>().ResetToBeginning();
		txtLocked.transform.GetComponent<TweenAlpha>().PlayForward();
	}
}
