/*
 * Builds and animates one collapsible level list per difficulty. SetDiff loads the colours and
 * title from DataConfig and fills the grid with one LevelContainer prefab per level. Open and
 * Close animate the scroll panel's clip height between 0.01 and 72 with LeanTween while the top
 * and bottom bars scale in or out. OpenInstant and CloseInstant set the same end states without
 * animation. ColorTitle reads isOpen, which is set before each animation and again when it
 * completes.
 */
using UnityEngine;

public class ContainerDifficulty : MonoBehaviour {
	public string diffculty;

	GameObject Scroll = null;
	GameObject barTop = null;
	GameObject barBottom = null;
	UIPanel panel = null;

	public bool isOpen = false;

	private string ColorActive;

	private string ColorDeactive;

	private string Title;

	/// <summary>
	/// Bar x-scale when collapsed (0) and full (1).
	/// </summary>
	private Vector3 barScale0 = new Vector3 (0, 1, 1);
	private Vector3 barScale1 = new Vector3 (1, 1, 1);

	public static float TransitionBarDuration = 0.2f;

	public static float TransitionDuration = 0.2f;

	UILabel label = null;

	void Awake() {
		Scroll = transform.FindChild ("Scroll").gameObject;
		barTop = transform.FindChild ("barTop").gameObject;
		barBottom = transform.FindChild ("barBottom").gameObject;
		panel = Scroll.transform.GetComponent<UIPanel>();
		label = transform.FindChild ("TxtDifficulty").GetComponent<UILabel>();
	}

	/// <summary>
	/// Each call runs CreateLevels, which adds children without clearing the grid, so calling it
	/// twice appends a second set.
	/// </summary>
	public void SetDiff(string diff) {
		diffculty = diff;
		ColorActive = DataConfig.i.GetDiffHexColor (diffculty, DataConfig.COLOR_POS);
		ColorDeactive = DataConfig.i.GetDiffHexColor (diffculty, DataConfig.COLOR_NEG);

		Title = DataConfig.i.GetDiffTitle (diffculty);
		transform.FindChild ("TxtDifficulty").GetComponent<UILabel>().text = Title;

		ColorTitle ();
		Debug.Log ("GetCount : " + diffculty + " = " + DataConfig.i.TotalLevels(diffculty) );
		CreateLevels ();
	}

	int totalLevel = 0;
	/// <summary>
	/// Loads the prefab from Resources once per level. For example, 12 levels gives 12 children
	/// numbered 0 to 11.
	/// </summary>
	void CreateLevels() {
		totalLevel = DataConfig.i.TotalLevels (diffculty);
		UIGrid grid = Scroll.transform.FindChild ("Grid").GetComponent<UIGrid> ();
		GameObject gridObj = Scroll.transform.FindChild ("Grid").gameObject;
		for (int i = 0; i < totalLevel; i++) {
			GameObject container = NGUITools.AddChild (gridObj, (GameObject)Resources.Load("LevelContainer")); 
			container.transform.GetComponent<LevelSelectDifficulty>().SetLevel(diffculty, i);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Ignored while already open. It collapses instantly first, then grows the clip from 0.01 to
	/// 72 with the panel alpha starting at 0.
	/// </summary>
	public void Open() {
		if ( isOpen ) {
			return;
		}

		CloseInstant ();

		isOpen = true;
		ColorTitle ();
		panel.alpha = 0;
		TransitionPanel (0.01f, 72f, true, TransitionDuration, TransitionBarDuration);
	}

	/// <summary>
	/// The bars shrink and the panel fades over TransitionBarDuration, and only then does the clip
	/// shrink from 72 to 0.01. With the defaults that takes 0.4 s in total.
	/// </summary>
	public void Close() {
		if ( isOpen == false ) {
			return;
		}

		isOpen = false;
		ColorTitle ();

		LeanTween.scaleX (barTop, 0f, TransitionBarDuration);
		LeanTween.scaleX (barBottom, 0f, TransitionBarDuration);
		LeanTween.alpha (panel.gameObject, 0f, TransitionBarDuration).setOnComplete (() => {
			TransitionPanel (72f, 0.01f, false, TransitionDuration, 0f);
		});

	}

	/// <summary>
	/// Open uses ZeroUtil's formatting with the active colour. Closed wraps the title in NGUI
	/// colour tags, [hex]Title[-], with the inactive colour.
	/// </summary>
	void ColorTitle() {
		if ( isOpen ) {
			label.text = ZeroUtil.GetWhiteZeroOnColor(Title,ColorActive);
		} else {
			label.text = "[" + ColorDeactive + "]" + Title + "[-]";
		}
	}

	void InitVisible() {

		if ( isOpen ) {

		}
	}

	/// <summary>
	/// A clip height of 72 with offset -36 keeps the clip centred, and the bottom bar goes to -43 -
	/// 72 = -115.
	/// </summary>
	public void OpenInstant() {
		isOpen = true;
		Vector4 rect = panel.baseClipRegion;
		Vector3 posBar = Vector3.zero;
		Vector2 clipOffset = Vector2.zero;

		barBottom.SetActive (true);
		barTop.SetActive (true);
		
		rect.w = 72f;
		posBar.y = -1 * (36f);

		panel.baseClipRegion = rect;
		panel.clipOffset = posBar;

		posBar.y = -43f - 72f;
		barBottom.transform.localPosition = posBar;

		ColorTitle ();
	}

	public void CloseInstant() {
		isOpen = false;
		Vector4 rect = panel.baseClipRegion;
		Vector3 posBar = Vector3.zero;
		Vector2 clipOffset = Vector2.zero;

		barBottom.SetActive (false);
		barTop.SetActive (false);
		
		rect.w = 0f;
		posBar.y = 0;
		
		panel.baseClipRegion = rect;
		panel.clipOffset = posBar;
		ColorTitle ();
	}

	/// <summary>
	/// Bars stay hidden during the tween. On completion their visibility and isOpen follow
	/// barVisible, and when opening the bars scale in from zero while the panel fades to 1. The
	/// delay postpones the start of the tween.
	/// </summary>
	private void TransitionPanel(float from, float to, bool barVisible, float duration, float delay) {
	
		Vector4 rect = panel.baseClipRegion;
		Vector3 posBar = Vector3.zero;
		Vector2 clipOffset = Vector2.zero;
		
		if ( barVisible ) {
			barBottom.SetActive(false);
			barTop.SetActive (false);
		}
		// The clip is centred by offsetting it by half its height; for val 36 the offset is -18.
		// Alpha val/to ramps to 1 while opening; while closing the panel, already faded out, stays
		// at 0.
		LeanTween.value (Scroll, from, to, duration).setEase(LeanTweenType.easeInOutSine).setOnUpdate( (float val)=> {

			rect.w = val;
			posBar.y = -1 * (val / 2);

			panel.baseClipRegion = rect;
			panel.clipOffset = posBar;

			posBar.y = -43f - val;
			barBottom.transform.localPosition = posBar;
			
			panel.alpha = barVisible ? val / to : 0f;
		}).setOnComplete (() => {
			barBottom.SetActive(barVisible);
			barTop.SetActive(barVisible);
			isOpen = barVisible;
			if ( barVisible ) {
				barBottom.SetActive(true);
				barTop.SetActive(true);

				barTop.transform.localScale = barScale0;
				barBottom.transform.localScale = barScale0;
				LeanTween.scaleX (barTop, 1f, TransitionBarDuration);
				LeanTween.scaleX (barBottom, 1f, TransitionBarDuration);

				LeanTween.alpha (panel.gameObject, 1f, TransitionBarDuration);
			}
		}).delay = delay;
	}

	/// <summary>
	/// Example: a panel height of 72 gives 43 + 72 + 18 + 10 = 143.
	/// </summary>
	public float BtnHeight {
		get {
			return 43f + panel.height + 18f + 10f;
		}
	}
}
