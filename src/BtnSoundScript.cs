using UnityEngine;

/// <summary>
/// Sound toggle: "left" is recoloured and "right" shown or hidden to mirror the saved sound
/// setting, with music started or stopped to match.
/// </summary>
public class BtnSoundScript : MonoBehaviour {

	private GameObject		left;
	private GameObject		right;

	// store the difficulty
	private string 			difficulty		= string.Empty;
	
	// config semu of color
	private int				index			= 1;
	private string			HexColorActive ;
	private string			HexColorInactive ;
	
	private bool			IsSoundEnabled;
	
	void Awake() {
		// get all data first - default state
		// try to detect a correct set for each component from bottom to top
	
		left				= transform.FindChild("left").gameObject;
		right				= transform.FindChild("right").gameObject;
		
		// set initial color
		SetDiff(DataConfig.DIFF_NOSWEAT);
	}

	void Start () {
	
	}
	
	void OnEnable () { 	UIEventListener.Get(gameObject).onClick += OnToggleSound;	}

	void OnDisable() { 	UIEventListener.Get(gameObject).onClick -= OnToggleSound; 	}

	void Update () {
	
	}
	
	// we did toggle sound
	private void OnToggleSound(GameObject btn) {
		
		// so far, on click, set the new state by checking the next state from current state
		// invert the value
		bool newState 	= ZeroUserData.i.ToggleSound();
		// Keeps the state so SetDiff can redraw the icon after a colour change.
		IsSoundEnabled	= newState;
		SetSprite(newState);
	}
	
	/// <summary>
	/// Reads the saved setting without changing it, for syncing the icon and music on entry.
	/// </summary>
	public void SetSprite() {
		bool flag = ZeroUserData.i.IsSoundEnabled();
		IsSoundEnabled = flag;
		SetSprite(flag);
	}
	
	// yes, we got boolean yet state not synch, so this basically to check sound active for label
	private void SetSprite(bool flag) {
		
		UpdateIcon(flag);
		
		// get audio and play/mute
		if (flag) {
			// Each call starts the music again, even when it is already playing.
			SoundManager.i.PlayBgm(SoundManager.Bgm);
		} else {
			SoundManager.i.StopBgm();
		}
	}
	
	// check flag and change color, stopping a colour tween that would paint over it
	private void UpdateIcon(bool flag) {
		if (flag) { // later, we will use difficulty stored in activity, not this class to reduce bug
			TweenColor.Begin(left, 0f, ZeroUtil.HexToColor(HexColorActive));
			right.SetActive(true);
		} else {
			TweenColor.Begin(left, 0f, ZeroUtil.HexToColor(HexColorInactive));
			right.SetActive(false);
		}
	}
	
	// called from ScriptSetting
	public void SetDiff(string diff) {
		// do it only if changed
		if (this.difficulty == diff) {
			// An unchanged difficulty skips the lookups and tweens; the first Awake call always
			// passes, since difficulty starts empty.
			return;
		}
		this.difficulty		= diff;

		// now use keys
		HexColorActive		= DataConfig.i.GetDiffHexColor( difficulty, DataConfig.COLOR_POS );
		HexColorInactive	= DataConfig.i.GetDiffHexColor( difficulty, DataConfig.COLOR_NEG );
		
		Debug.Log("SetDiff : " + difficulty + "/" + HexColorActive + "," + HexColorInactive);
		
		string HexColorObj 	= DataConfig.i.GetDiffHexColor( difficulty, DataConfig.COLOR_TEXT );
		string HexColorObj2	= DataConfig.i.GetDiffHexColor( difficulty, DataConfig.COLOR_TEXT_O );
		
		// for some reason, we can't use tween component in static, so we use this style :D
		TweenColor.Begin(left, 0.3f, ZeroUtil.HexToColor(HexColorObj));
		TweenColor.Begin(right, 0.3f, ZeroUtil.HexToColor(HexColorObj2));
		
		// Redraws with the new colours; before any toggle or SetSprite call, IsSoundEnabled is
		// false, so the off icon shows.
		UpdateIcon( IsSoundEnabled );
	}
}
