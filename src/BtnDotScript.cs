using System;
using UnityEngine;

/// <summary>
/// Level-select dot: it keeps its mode, page, level and move count and colours its label by
/// difficulty and active state.
/// </summary>
public class BtnDotScript : MonoBehaviour {

	// class to manage each dot
	private string		difficulty;
	public string		mode;
	private string		mStatus				= string.Empty;
	
	private GameObject	spriteSelected;
	
	public bool			isDotActive			= true;

	private int			mLevel				= -1;
	public 	int			pageIndex 			;
	public 	int			move 				; // this current level
	
	public bool			isTutorial			= false;
	
	private string		ColorActive			= "FFFFFF";
	private string		ColorInactive		= "FFFFFF";
	
	private string		ColorCircle			= "FFFFFF";
	
	void Awake() {
		// get all data first - default state
		// try to detect a correct set for each component from bottom to top
		
		ColorActive			= DataConfig.i.GetDiffHexColor( DataConfig.DIFF_NOSWEAT, DataConfig.COLOR_TEXT_O );
		// Until SetDiff runs, both colours come from the DIFF_NOSWEAT set.
		ColorInactive		= DataConfig.i.GetDiffHexColor( DataConfig.DIFF_NOSWEAT, DataConfig.COLOR_INACTIVE );
			
		spriteSelected 		= transform.Find("selected").gameObject;
		
		// The selection marker stays hidden until SetDotActive(true), ShowSelect or ShowPick.
		spriteSelected.SetActive(false);
	}

	// we can call this to set dot active
	public void SetDotActive(bool flag) {
		
		isDotActive = flag;
	
		spriteSelected.SetActive(isDotActive);
		
		// Only a show replays the pop-in; hiding skips the tween.
		if (flag) {
			// reset to 0 scale
			spriteSelected.transform.GetComponent<TweenScale>().ResetToBeginning();			
			spriteSelected.transform.GetComponent<TweenScale>().PlayForward();
		}
	}
	
	public void OffSelect() {
		SetDotActive(false);
	}
	
	// get diff from ScriptScene
	public void SetDiff(string diff) {
		
		this.difficulty			= diff;
		
		// change color from difficulty
		ColorActive			= DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_TEXT_O);
		ColorInactive		= DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_INACTIVE);
		
		// we got problem with ordering, so we put this here
		transform.FindChild("TxtLevel").GetComponent<UILabel>().color = ZeroUtil.HexToColor(ColorActive);
		
		// Looked up again here, so SetDiff still works if it runs before Awake.
		spriteSelected		= transform.FindChild("selected").gameObject;
		
		ColorCircle			= DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_TEXT);
		spriteSelected.transform.GetComponent<UISprite>().color = ZeroUtil.HexToColor(ColorCircle);
	}
	
	// get pageIndex (from page panel) and level (index)
	public void RefreshEnable() {
		
		// tell me, are we supposed to active this level or not
		// if so
		if ( ZeroUserData.i.IsLevelActive(mode, pageIndex, this.level) ) {
			// active
			this.Status = DataConfig.STATUS_ACTIVE;
		} else {
			// Any status other than STATUS_ACTIVE and STATUS_INACTIVE stores the value but leaves
			// the label colour unchanged.
			this.Status = DataConfig.STATUS_INACTIVE;
		}
	}
	
	// index of this dot
	public int level {
		get 			{ return mLevel; }
		set 			{ 
			mLevel	= value;
			
			// The label shows one-based numbers: level 0 displays "1".
			int t 	= mLevel + 1;
			transform.FindChild("TxtLevel").GetComponent<UILabel>().text = (t) +string.Empty; 
		}
	}
	
	// init status {active/inactive}
	public string Status {
		get 			{ return mStatus; }
		set 			{ 
			mStatus		= value;
			
			if (mStatus == DataConfig.STATUS_ACTIVE) {
				Debug.Log("ColorActive : " + ColorActive);
				transform.FindChild("TxtLevel").GetComponent<UILabel>().color = ZeroUtil.HexToColor(ColorActive);
				
			} else if (mStatus == DataConfig.STATUS_INACTIVE) {
				transform.FindChild("TxtLevel").GetComponent<UILabel>().color = ZeroUtil.HexToColor(ColorInactive);
				
			}
		}
	}

	// set move variable
	public void SetMove(string letter) {
		
		// "T" in either case marks a tutorial with 0 moves; any other text must parse as an int,
		// otherwise int.Parse throws.
		if (letter.ToUpper() == "T") {
			isTutorial 	= true;
			move 		= 0;
		} else {
			isTutorial 	= false;
			move 		= int.Parse(letter);
		}
	}

	void Start () {
		
	}

	void Update () {
	
	}

	public void ShowSelect() {

		// SetDotActive(true) already plays this tween, so it runs a second time here.
		SetDotActive(true);

		spriteSelected.transform.GetComponent<TweenScale>().ResetToBeginning();
		spriteSelected.transform.GetComponent<TweenScale>().PlayForward();
	}
	
	public void ShowPick() {
		spriteSelected.SetActive(true);

		spriteSelected.transform.GetComponent<TweenScale>().ResetToBeginning();
		spriteSelected.transform.GetComponent<TweenScale>().enabled = false;
		// Shows the picked dot at a fixed 1.2 scale with its tween disabled, so no pop-in plays.
		spriteSelected.transform.localScale = new Vector3(1.2f, 1.2f, 1);
	}
}
