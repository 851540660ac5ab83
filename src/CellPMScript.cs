/*
 * Drives one grid cell's visuals in two modes. In the plus/minus mode two overlay sprites fade in
 * or out according to a status string. In the number mode a numbered tile changes colour, scale
 * and label text as its value crosses zero. Awake caches child objects by name and hides the
 * effect overlays, and every other member relies on those cached children. Callers pass values as
 * strings: a blank or single space deactivates the cell, and numeric changes go through SetNum,
 * which tweens the tile and delays the label update by the same duration.
 */
using UnityEngine;
using System.Collections.Generic;

public class CellPMScript : MonoBehaviour {
	/// <summary>
	/// Seconds that effectTerm must exceed before Update applies the next queued scale. At 60 fps
	/// (about 0.0167 s per frame) that is one value per frame.
	/// </summary>
	const float effectThreshold = 0.01f;
	/// <summary>
	/// Holds CELL_PLUS, CELL_MINUS or CELL_ZERO, or is empty after Reset. An empty status makes the
	/// next SetValue(int) pick plus or minus purely by sign.
	/// </summary>
	string mStatus;
	GameObject CellPlus = null;
	GameObject CellMinus = null;
	GameObject CellZero = null;
	/// <summary>
	/// Compared with DataConfig.MODE_PM in SetMode and with MODE_NUMBER in SetValue.
	/// </summary>
	string mMode;

	GameObject CellNumber = null;
	GameObject ClickEffect = null;
	GameObject TxtNumValue = null;
	GameObject EffectGuide = null;
	GameObject HintEffect = null;
	GameObject ClickMe = null;
	GameObject EffectSurround = null;
	GameObject ClickEffectContainer = null;

	/// <summary>
	/// Within this class index is read only by debug logging.
	/// </summary>
	public int index = 0;
	/// <summary>
	/// Set by SetNum before the label is refreshed, so the label text lags numValue by the tween
	/// duration.
	/// </summary>
	public int numValue = 0;

	float effectTerm = 0f;
	/// <summary>
	/// Label colours as hex strings, assigned only by UpdateColor, which UpdateDiff triggers.
	/// </summary>
	string HexTextPlus;
	string HexTextMinus;
	string HexPlus;
	string HexMinus;

	/// <summary>
	/// While false, SetNum ignores values. Only Reset, SetResetValue and SetResetValueExe set it
	/// back to true.
	/// </summary>
	public bool IsActive = true;

	/// <summary>
	/// Default tile colours until UpdateColor overwrites both from the difficulty palette.
	/// </summary>
	Color ColorPlus = ZeroUtil.HexToColor ("00e2b7");

	Color ColorMinus = ZeroUtil.HexToColor ("2e3a4c");

	float durationTransition = 0.7f;

	/// <summary>
	/// Uniform scale factors consumed front-first by Update. StopDisappear empties it.
	/// </summary>
	List<float> waveEffect = new List<float> ();

	public bool Clickable = true;

    public static string CELL_PLUS = "cell_plus";

    public static string CELL_MINUS = "cell_minus";

    public static string CELL_ZERO = "cell_zero";

	/// <summary>
	/// Used both as the arrow growth time in ShowArrow and as the start delay of number tile
	/// tweens.
	/// </summary>
	public static float durationArrow = 0.18f;

	/// <summary>
	/// FindChild must find every named child, or the .gameObject access throws. CellZero and all
	/// overlays start hidden.
	/// </summary>
	void Awake() {
		CellPlus = gameObject.transform.FindChild("CellPlus").gameObject;
		CellMinus = gameObject.transform.FindChild("CellMinus").gameObject;
		CellZero = gameObject.transform.FindChild("CellZero").gameObject;
		CellNumber = gameObject.transform.FindChild("CellNumber").gameObject;
		ClickEffect = gameObject.transform.FindChild("ClickEffect").gameObject;
		TxtNumValue = CellNumber.transform.FindChild("NumValue").gameObject;
		EffectGuide = gameObject.transform.FindChild("EffectGuide").gameObject;
		EffectGuide.SetActive (false);
		HintEffect = gameObject.transform.FindChild ("HintEffect").gameObject;
		HintEffect.SetActive (false);
		ClickMe = gameObject.transform.FindChild ("ClickMe").gameObject;
		ClickMe.SetActive (false);
		EffectSurround = gameObject.transform.FindChild ("EffectSurround").gameObject;
		EffectSurround.SetActive (false);

		ClickEffectContainer = transform.FindChild ("ClickEffectContainer").gameObject;
		ClickEffectContainer.SetActive (false);

		CellZero.SetActive (false);
	}

	void Start () {

	}
	/// <summary>
	/// Starts empty, so the first UpdateDiff with a real value recolours. Repeating the same value
	/// skips the recolouring.
	/// </summary>
	string difficulty = string.Empty;
	public void UpdateDiff(string diff) {
		if ( difficulty != diff) {
			difficulty = diff;
			UpdateColor();
		}
	}

	/// <summary>
	/// Pending value stored by SetResetValue and applied later by UpdateReset.
	/// </summary>
	string resetValue = string.Empty;
	/// <summary>
	/// Restores visibility, zero sprite scale, full alpha and an empty status. numValue and the
	/// tile state are left as they are.
	/// </summary>
	public void Reset() {
		resetValue = string.Empty;
		gameObject.SetActive (true);
		Vector3 scale = new Vector3 (1f, 1f, 1f);
		CellZero.transform.localScale = scale;
		mStatus = string.Empty;
		gameObject.transform.GetComponent<UIWidget> ().alpha = 1f;
		IsActive = true;
	}

	/// <summary>
	/// Example: with queue [1.1, 1.0], the first frame past 0.01 s sets scale 1.1 and the next sets
	/// 1.0. The counter resets to 0 after each pop, so leftover time is dropped.
	/// </summary>
	void Update () {
		if ( waveEffect.Count > 0 ) {
			effectTerm += Time.deltaTime;
			if ( effectTerm > effectThreshold ) {
				float val = waveEffect[0];
				waveEffect.RemoveAt(0);
				Vector3 scale = new Vector3(val, val, 1f);
				gameObject.transform.localScale = scale;
				effectTerm = 0;
			}
		}
	}

	void OnWiden() {
		// Shrinks back to unit scale. StartWaveEffect schedules this.
		TweenScale.Begin(gameObject, 0.32f*GamePMNoAd.AnimSpeedRate, new Vector3(1f,1f,1f));
	}
	
	/// <summary>
	/// Grows the cell to ScaleExp, then invokes OnWiden after the same scaled time to shrink it
	/// back. At a rate of 1 the whole pulse takes 0.64 s.
	/// </summary>
	public void StartWaveEffect() {
		float duration = 0.32f;
		TweenScale ts = TweenScale.Begin(gameObject, duration*GamePMNoAd.AnimSpeedRate, DataConfig.ScaleExp);
		ts.PlayForward();

		Invoke ("OnWiden", duration*GamePMNoAd.AnimSpeedRate);
	}

	/// <summary>
	/// Any mode other than MODE_PM shows the number tile and its label instead of the overlays.
	/// </summary>
	public void SetMode(string mode) {
		mMode = mode;
		if ( mMode == DataConfig.MODE_PM ) {
			CellPlus.SetActive(true);
			CellMinus.SetActive(true);
			CellNumber.SetActive(false);
			TxtNumValue.SetActive(false);
		} else {
			CellPlus.SetActive(false);
			CellMinus.SetActive(false);
			CellNumber.SetActive(true);
			TxtNumValue.SetActive(true);
		}
	}

	/// <summary>
	/// The setter ignores a repeated value, so setting the same status does not restart the 0.3 s
	/// fades. Calling SetStatus directly bypasses that check.
	/// </summary>
	public string CellStatus {
		get {
			return mStatus;
		}
		set {
			if ( mStatus == value) {
				return;
			}
			mStatus = value;

			SetStatus(value, 0.3f);
		}
	}
	
	/// <summary>
	/// CELL_ZERO fades both overlays out. An unrecognised mode only records mStatus.
	/// </summary>
	public void SetStatus(string mode, float delay) {
		mStatus = mode;
		if ( mode == CELL_PLUS ) {
			On(CellPlus, delay);
			Off (CellMinus, delay);
		} else if ( mode == CELL_MINUS ) {
			Off (CellPlus, delay);
			On(CellMinus, delay);
		} else if ( mode == CELL_ZERO ) {
			Off (CellPlus, delay);
			Off (CellMinus, delay);
		}
	}

	/// <summary>
	/// A duration of zero sets the sprite alpha at once. Otherwise a TweenAlpha runs for the
	/// duration scaled by AnimSpeedRate.
	/// </summary>
	void On(GameObject obj, float duration) {
		if ( duration == 0 ) {
			obj.transform.GetComponent<UISprite>().alpha = 1f;
		} else {
			TweenAlpha.Begin(obj, duration*GamePMNoAd.AnimSpeedRate, 1f);
		}
	}

	void Off(GameObject obj, float duration) {
		if ( duration == 0 ) {
			obj.transform.GetComponent<UISprite>().alpha = 0f;
		} else {
			TweenAlpha.Begin(obj, duration*GamePMNoAd.AnimSpeedRate, 0f);
		}
	}

	/// <summary>
	/// Shows CellZero at full alpha behind the tile, then shrinks the tile after the arrow delay
	/// and fades it once shrinking ends. With rate 1 and duration 0.4, the shrink runs from 0.18 to
	/// 0.58 s and the 0.1 s fade from 0.58 to 0.68 s.
	/// </summary>
	void OffNum(float duration) {
		CellZero.SetActive (true);
		CellZero.transform.GetComponent<UISprite> ().alpha = 1f;

		if ( duration == 0 ) {
			CellNumber.transform.localScale = DataConfig.ScaleHalf;
			CellNumber.transform.GetComponent<UISprite>().alpha = 0f;
		} else {
			TweenAlpha ta = TweenAlpha.Begin(CellNumber, 0.1f*GamePMNoAd.AnimSpeedRate, 0f);
			ta.delay = duration*GamePMNoAd.AnimSpeedRate + durationArrow*GamePMNoAd.AnimSpeedRate;
			
			TweenScale ts = TweenScale.Begin(CellNumber, duration*GamePMNoAd.AnimSpeedRate, DataConfig.ScaleHalf);
			ts.delay = durationArrow*GamePMNoAd.AnimSpeedRate;
		}
	}

	/// <summary>
	/// Hides CellZero and restores tile alpha immediately. Only the scale back to ScaleBase is
	/// tweened, after the arrow delay.
	/// </summary>
	void OnNum(float duration) {
		CellZero.SetActive (false);
		if ( duration == 0 ) {
			CellNumber.transform.GetComponent<UISprite>().alpha = 1f;
			CellNumber.transform.localScale = DataConfig.ScaleBase;
		} else {
			CellNumber.transform.GetComponent<UISprite>().alpha = 1f;
			TweenScale ts = TweenScale.Begin(CellNumber, duration*GamePMNoAd.AnimSpeedRate, DataConfig.ScaleBase);
			ts.delay = durationArrow*GamePMNoAd.AnimSpeedRate;
		}
	}

	/// <summary>
	/// A blank value or a single space deactivates and hides the cell. An inactive cell ignores
	/// numbers. Anything else goes to int.Parse, which throws on non-integer text.
	/// </summary>
	public void SetNum(string value) {
		if ( value == " " || value == string.Empty ) {
			IsActive = false;
			gameObject.SetActive(false);
			return;
		}
		if ( IsActive == false ) {
			return;
		}
		int num = int.Parse (value);
	    SetNum(num);	
	}
	
	/// <summary>
	/// From zero, the colours are set instantly for the new sign so the later colour tween starts
	/// from them. A plus value gets a ColorPlus tile with HexTextPlus text, a minus value a
	/// ColorMinus tile with HexTextMinus text. Example: numValue 3 plus -3 gives 0 and runs OffNum.
	/// </summary>
	public void AddNumber(int num) {
		if ( numValue == 0) {
			Color catColor = ColorPlus;
			Color textColor = ColorMinus;
			if ( num > 0 ) {
				textColor = ZeroUtil.HexToColor (HexTextPlus);
			} else if ( num < 0 ) {
				catColor = ColorMinus;
				textColor = ZeroUtil.HexToColor (HexTextMinus);
			}
			CellNumber.transform.GetComponent<UISprite> ().color = catColor;
			TxtNumValue.transform.GetComponent<UILabel> ().color = textColor;
		} 
		SetNum (numValue + num);
	}
	
	/// <summary>
	/// Applies the default 0.4 s duration unless the cell is inactive.
	/// </summary>
	private void SetNum(int num) {
		if ( index == 3 ) {
			Debug.Log ("Initial SetNum : " + index + "/" + num + "/" + IsActive);
		}
		if ( IsActive == false ) {
			return;
		}
		SetNum (num, 0.4f);
	}

	/// <summary>
	/// Zero hides the number tile. Otherwise the colour follows the sign and the tile is shown. The
	/// label is updated by Invoke after the unscaled duration, so a change from 5 to -2 keeps
	/// showing "5" for 0.4 s.
	/// </summary>
	private void SetNum(int num, float duration) {
		numValue = num;
		if ( numValue == 0 ) {
			OffNum(duration);
		} else {
			TurnColor((num > 0), duration);
			OnNum(duration);
		}
		Invoke ("UpdateNumText", duration);
	}

	void UpdateNumText() {
		// Concatenation gives the plain decimal text, for example "-3".
		TxtNumValue.transform.GetComponent<UILabel>().text = string.Empty +numValue + string.Empty ;
	}


	/// <summary>
	/// A plus value uses the ColorPlus tile and HexTextPlus label, a minus value the ColorMinus
	/// tile and HexTextMinus label. A zero duration applies them at once. Otherwise both colours
	/// tween after an unscaled durationArrow delay.
	/// </summary>
	public void TurnColor(bool isPlus, float duration) {
		Color catColor = ColorPlus;
		Color textColor = Color.white;
		textColor = ZeroUtil.HexToColor(HexTextPlus);


		if ( isPlus == false ) {
			catColor = ColorMinus;
			textColor = ColorPlus;

			textColor = ZeroUtil.HexToColor(HexTextMinus);
		}

		if ( duration == 0 ) {
			if ( CellNumber.transform.GetComponent<UISprite> ().color.Equals(catColor) ) {
				Debug.Log ("SKIP");
			}
			CellNumber.transform.GetComponent<UISprite>().color = catColor;
			TxtNumValue.transform.GetComponent<UILabel>().color = textColor;
		} else {
			TweenColor.Begin(CellNumber, duration * GamePMNoAd.AnimSpeedRate, catColor).delay = durationArrow;
			TweenColor.Begin(TxtNumValue, duration * GamePMNoAd.AnimSpeedRate, textColor ).delay = durationArrow;
		}
	}

	/// <summary>
	/// Number mode hands the raw string to SetNum. Other modes treat blank as deactivation and pass
	/// parsed integers to the status logic in SetValue(int).
	/// </summary>
	public void SetValue(string value) {
		if ( mMode == DataConfig.MODE_NUMBER) {
			SetNum (value);
			return;
		}
		if ( value == " " || value == string.Empty ) {
			IsActive = false;
			gameObject.SetActive (false);
			return;
		}
		int num = int.Parse (value);
		SetValue(num);
	}

	/// <summary>
	/// Schedules the UpdateReset method by name after delay seconds, which are not scaled by
	/// AnimSpeedRate.
	/// </summary>
	public void UpdateReset(float delay) {
		Invoke ("UpdateReset", delay);
	}

	/// <summary>
	/// Second step of the two-step reset: shows the tile and label, hides the zero sprite and
	/// applies the value stored by SetResetValue.
	/// </summary>
	public void UpdateReset() {
		CellNumber.SetActive (true);
		CellZero.SetActive (false);
		TxtNumValue.SetActive (true);
		SetResetValueExe (resetValue);
	}

	/// <summary>
	/// First step of the reset: stores the value and numValue and shows only the zero sprite. The
	/// number appears only when UpdateReset runs.
	/// </summary>
	public void SetResetValue(string value) {
		if ( value == " " || value == string.Empty ) {
			resetValue = string.Empty;
			IsActive = false;
			gameObject.SetActive(false);
			return;
		}
		CellNumber.SetActive (false);
		
		CellZero.SetActive (true);

		TxtNumValue.SetActive (false);
		
		IsActive = true;
		gameObject.SetActive (true);
		
		numValue = int.Parse (value);
		resetValue = value;
	}
	/// <summary>
	/// Applies a value with zero duration, so the colours, tile and scale change at once.
	/// SetNum(int, float) skips the IsActive guard. Because resetValue is cleared here, a second
	/// UpdateReset without a new SetResetValue hides the cell.
	/// </summary>
	public void SetResetValueExe(string value) {
		Debug.Log ("SetResetValueExe : " + index + ":" + value);

		if ( value == " " || value == string.Empty ) {
			resetValue = string.Empty;
			IsActive = false;
			gameObject.SetActive(false);
			return;
		}
		resetValue = string.Empty;
		IsActive = true;
		gameObject.SetActive (true);
		CellZero.transform.GetComponent<UISprite>().alpha = 1f;
		numValue = int.Parse (value);
		CellNumber.transform.localScale = DataConfig.ScaleBase;

		SetNum (int.Parse (value), 0);
	}

	/// <summary>
	/// Status transitions: a plus cell given a negative value becomes zero, and a minus cell given
	/// a positive value becomes zero. From zero or empty, the sign picks plus or minus, and a value
	/// of 0 never changes status. Example: CELL_PLUS then -1 gives CELL_ZERO, then +1 gives
	/// CELL_PLUS.
	/// </summary>
	public void SetValue(int num) {
		if ( mStatus == CELL_PLUS) {
			if ( num < 0 ) {
				CellStatus = CELL_ZERO;
			}
		} else if ( mStatus == CELL_MINUS) {
			if ( num > 0 ) {
				CellStatus = CELL_ZERO;
			}
		} else {
			if ( num > 0 ) {
				CellStatus = CELL_PLUS;
			} else if ( num < 0 ) {
				CellStatus = CELL_MINUS;
			}	
		}
		
	}

	float ClickEffectDuration() {
		return 0.5f*GamePMNoAd.AnimSpeedRate;
	}

	/// <summary>
	/// Replays the surround ring, with a sprite chosen by mode, and hides it after its own
	/// TweenScale duration scaled by AnimSpeedRate. EffectSurround needs a TweenScale component.
	/// ClickMe is hidden after the arrow delay whether or not the effect shows.
	/// </summary>
	public void Tap(bool showEffect) {
		EffectGuide.SetActive (false);
		if ( showEffect ) {
			EffectSurround.SetActive (true);
			if ( mMode == DataConfig.MODE_PM ) {
				EffectSurround.transform.GetComponent<UISprite>().spriteName = "effectsurrounding0";
			} else {
				EffectSurround.transform.GetComponent<UISprite>().spriteName = "effectsurrounding1";
			}
			EffectSurround.transform.GetComponent<TweenScale>().ResetToBeginning();
			EffectSurround.transform.GetComponent<TweenScale>().PlayForward();
			Invoke("RemoveEffect", EffectSurround.transform.GetComponent<TweenScale>().duration*GamePMNoAd.AnimSpeedRate);
		} 
		Invoke ("RemoveClickMe", CellPMScript.durationArrow*GamePMNoAd.AnimSpeedRate);
	}

	public void Tap() {
		Tap (true);
	}

	void RemoveEffect() {
		EffectSurround.SetActive (false);
	}

	/// <summary>
	/// Restarts the hint pulse from the beginning each time. HintOff disables the tween, so the
	/// pulse stops where it is.
	/// </summary>
	public void HintOn() {
		HintEffect.SetActive (true);

		HintEffect.transform.GetComponent<TweenScale>().ResetToBeginning();
		HintEffect.transform.GetComponent<TweenScale>().PlayForward();
	}

	public void HintOff() {
		HintEffect.SetActive (false);
		HintEffect.transform.GetComponent<TweenScale>().enabled = false;
	}

	public void SetTutorialGuide(bool flag) {
	}

	public void SetClickMe(bool flag) {
		ClickMe.SetActive (flag);
	}

	public void RemoveClickMe() {
		SetClickMe (false);
	}

	/// <summary>
	/// Resets the guide alpha to 0.4 on every call, including when hiding it.
	/// </summary>
	public void SetGuide(bool flag) {

		EffectGuide.transform.GetComponent<UISprite> ().alpha = 0.4f;
		EffectGuide.SetActive (flag);
	}

	public void OffGuide() {
		SetGuide (false);
	}

	/// <summary>
	/// Skips inactive cells. After the delay, the zero sprite fades from 1 to 0 while growing to
	/// 1.4 over 0.2 s, and none of these times are scaled by AnimSpeedRate.
	/// </summary>
	public void DisappearZero(float delay) {
		if ( gameObject.activeSelf == false ) {
			return;
		}
		if ( index == 0 ) {
			Debug.Log ("DisappearZero : " + delay);
		}
		SetClickMe (false);
		Vector3 scale = new Vector3(1.4f, 1.4f, 1f);
		CellZero.transform.GetComponent<UISprite>().alpha = 1f;
		TweenAlpha ta = TweenAlpha.Begin(CellZero, 0.2f, 0);
		ta.from = 1;
		ta.delay = delay;
		ta.Play (true);
		
		TweenScale ts = TweenScale.Begin (CellZero, 0.2f, scale);
		ts.delay = delay;
		ts.Play (true);
	}

	/// <summary>
	/// Each tween component is disabled before Destroy because Unity destroys components only at
	/// the end of the frame. Removing them stops tweens with pending delays from firing later.
	/// Scales then return to ScaleBase.
	/// </summary>
	public void StopDisappear() {
		waveEffect = new List<float> ();
		if ( CellZero.transform.GetComponent<TweenAlpha>() != null ) {
			CellZero.transform.GetComponent<TweenAlpha>().enabled = false;
			Destroy (CellZero.transform.GetComponent<TweenAlpha>() );
		}
		
		if ( CellZero.transform.GetComponent<TweenScale>() != null ) {
			CellZero.transform.GetComponent<TweenScale>().enabled = false;
			Destroy (CellZero.transform.GetComponent<TweenScale>() );
		}

		if ( CellNumber.transform.GetComponent<TweenAlpha>() != null ) {
			CellNumber.transform.GetComponent<TweenAlpha>().enabled = false;
			Destroy (CellNumber.transform.GetComponent<TweenAlpha>());
		}

		if ( CellNumber.transform.GetComponent<TweenScale>() != null ) {
			CellNumber.transform.GetComponent<TweenScale>().enabled = false;
			Destroy (CellNumber.transform.GetComponent<TweenScale>());
		}
		
		if ( gameObject.transform.GetComponent<TweenScale>() != null ) {
			gameObject.transform.GetComponent<TweenScale>().enabled = false;
			Destroy (gameObject.transform.GetComponent<TweenScale>());
		}

		if ( CellNumber.transform.GetComponent<TweenColor>() != null) {
			CellNumber.transform.GetComponent<TweenColor>().enabled = false;
			Destroy(CellNumber.transform.GetComponent<TweenColor>());
		}
		if ( TxtNumValue.transform.GetComponent<TweenColor>() != null) {
			TxtNumValue.transform.GetComponent<TweenColor>().enabled = false;
			Destroy(TxtNumValue.transform.GetComponent<TweenColor>());
		}

		CellZero.transform.localScale = DataConfig.ScaleBase;
		gameObject.transform.localScale = DataConfig.ScaleBase;

	}

	/// <summary>
	/// true fades the cell back to full alpha and false to half alpha, both over 0.3 s.
	/// </summary>
	public void Dim(bool flag) {
		if ( flag ) {
			TweenAlpha.Begin(gameObject, 0.3f, 1f);
		} else {
			TweenAlpha.Begin(gameObject, 0.3f, 0.5f);
		}

	}

	/// <summary>
	/// On DIFF_IMPOSSIBLE both labels are white. Otherwise the plus label uses the background
	/// colour and the minus label uses the positive colour, matching the plus tile. Tile colours
	/// come from COLOR_POS and COLOR_NEG.
	/// </summary>
	private void UpdateColor() {
		if ( difficulty == DataConfig.DIFF_IMPOSSIBLE) {
			HexTextPlus = "FFFFFF";
			HexTextMinus = "FFFFFF";
		} else {
			HexTextPlus = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_BG);
			HexTextMinus = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_POS);
		}

		ColorPlus = ZeroUtil.HexToColor( DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_POS) );
		ColorMinus = ZeroUtil.HexToColor( DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_NEG) );

		CellZero.transform.GetComponent<UISprite> ().color = DataConfig.i.GetColor (difficulty, DataConfig.COLOR_TEXT_O);
		EffectSurround.transform.GetComponent<UISprite> ().color = DataConfig.i.GetColor (difficulty, DataConfig.COLOR_EFFECTRING);
	}

    /// <summary>
    /// For each direction from ZeroUtil.GetDirList, listed directions start at half width and grow
    /// to full width. Unlisted ones stay at half width with alpha 0. The container hides 0.3 s
    /// after the growth ends.
    /// </summary>
    public void ShowArrow(List<string> dirList, int num)
    {
        List<string> dirArr = ZeroUtil.GetDirList();
        ClickEffectContainer.SetActive(true);
        string msg = string.Empty;
        if ( num > 0 ) {
        	msg = "+";	
        } else if ( num < 0 ) {
        	msg = "-";
        }
        msg += num;
        msg = string.Empty;
        foreach (string dir in dirArr) {
            GameObject arrow = ClickEffectContainer.transform.FindChild(dir).gameObject;
            UISprite sp = arrow.transform.GetComponent<UISprite>();
            int width = GetWidth(dir);
            if (dirList.IndexOf(dir) > -1) {
                // Integer division halves the width: 34 starts at 17 and 10 starts at 5.
                sp.width = Mathf.FloorToInt(width/2);
                sp.alpha = 1;
                TweenWidth.Begin(sp, durationArrow*GamePMNoAd.AnimSpeedRate, width);
                arrow.transform.FindChild("Label").GetComponent<UILabel>().fontSize = 9;
                arrow.transform.FindChild("Label").GetComponent<UILabel>().text = msg;
            } else {
                sp.width = Mathf.FloorToInt(width/2);
                sp.alpha = 0;
                TweenWidth.Begin(sp, durationArrow*GamePMNoAd.AnimSpeedRate, Mathf.FloorToInt(width/2));
                arrow.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
            }
        }
        
        Invoke("HideArrow", durationArrow*GamePMNoAd.AnimSpeedRate + 0.3f);
    }
    
    void HideArrow() {
        ClickEffectContainer.SetActive(false);
    }
    
    /// <summary>
    /// DIR_1, DIR_3, DIR_7 and DIR_9 get 34, and every other direction gets 10.
    /// </summary>
    int GetWidth(string dir) {
        if ( dir ==  ZeroUtil.DIR_1 || dir ==  ZeroUtil.DIR_3 || dir ==  ZeroUtil.DIR_7
            || dir ==  ZeroUtil.DIR_9) {
			return 34;	
        } 
        return 10;
    }

    void Test(GameObject btn) {
		Debug.Log ("Test : " + index + "/" + numValue + "/" + IsActive);
    }
}
