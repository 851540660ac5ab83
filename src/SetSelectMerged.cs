using UnityEngine;

/// <summary>
/// Set button of the merged level selection: shows its number, locked when its set is not open,
/// and the chosen set's number in ColorActive.
/// </summary>
public class SetSelectMerged : MonoBehaviour {

	public string ColorActive;
	public string mode;
	public int page;
	public bool IsActive = true;

	public void SetPage(int index) {
		page = index;
		// Labels are one-based, so page 0 shows "1".
		gameObject.transform.FindChild ("Label").GetComponent<UILabel> ().text = (page + 1) + "";
	}

	public void Refresh() {
		IsActive = ZeroUserData.i.IsSetActive (mode, page);

		string sprName = (mode == DataConfig.MODE_PM) ? "levelselection_pm" : "levelselection_number";
		if (!IsActive) {
			sprName = sprName + "_locked";
		}
		gameObject.transform.GetComponent<UISprite> ().spriteName = sprName;
	}

	public void SetCurrent(bool flag) {
		gameObject.transform.FindChild ("Label").GetComponent<UILabel> ().color = ZeroUtil.HexToColor (flag ? ColorActive : ConfigContainer.RGBWhite);
	}

	public void OffCurrent() {
		SetCurrent (false);
	}
}
