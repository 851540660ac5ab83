using UnityEngine;

/// <summary>
/// Grid cell button: a tap plays scale, colour and alpha tweens on its "bg" child, then reports its
/// index and number to the game container after a delay.
/// </summary>
public class BtnCell : MonoBehaviour {

	// index will help us identify the pointer and the cell to tab
	public int index; // determine its index
	public int number; // store the number on this cell
	
	public GameContainerScript engine; // connect to main game
	
	private GameObject 	bg; // reference to background button box

	// added on 3 dec 2013 : we will store the target effect color here
	private Color	affectedColor; // store the color for each tab
	
	void Start () {
		// Needs an object named "GameContainer" in the scene; without it every tap fails on
		// engine.
		engine = GameObject.Find("GameContainer").transform.GetComponent<GameContainerScript>();

		bg 		= gameObject.transform.FindChild("bg").gameObject; // refer to the box bg
		
		// get the tween scale from attached bg object
		TweenScale bgDefaultTween = gameObject.transform.FindChild("bg").GetComponent<TweenScale>();
		// disable it
		bgDefaultTween.enabled = false;
		
		// we ensure bg object to reset to 1, 1, 1 to use in our custom tween
		bg.transform.localScale 		= new Vector3(1, 1, 1);

		// Added here so TabThis can fetch it later; a second Start on the same object would add
		// another TweenAlpha.
		TweenAlpha tweenAlpha 			= bg.AddComponent<TweenAlpha>();
		tweenAlpha.enabled 				= false;
		
		// init alpha for background
		bg.transform.GetComponent<UISprite>().alpha =  ConfigContainer.DefaultAlpha;
	}
	
	// we're adding listener to tab this cell
	void OnEnable () { UIEventListener.Get(gameObject).onClick += TabThis;				}
	void OnDisable() { UIEventListener.Get(gameObject).onClick -= TabThis; 				}
	
	// set or modify number in this cell
	public void SetNumber(int value) {
		
		// Sets the label text and a colour by sign: above zero, exactly zero, below zero.
		this.number = value;
		
		// get text component
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = "[b]"+number+"[/b]";
		
		// set color
		if (number>0) {
			gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = ConfigContainer.NumPositive;
		} else if (number==0) {
			gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = ConfigContainer.NumZero;
		} else {
			gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = ConfigContainer.NumNegative;
		}
	}
	
	public void AddNumber(int value) {
		// For example, number 3 with AddNumber(-5) gives -2 and the negative colour.
		SetNumber(number+value);
	}
	
	void Update () {
	
	}
	
	// we do process here ----------------------------

	// click event for this cell
	public void TabThis(GameObject btn) { 
		
		// check moves available or not
		if (engine.moves <= 0) {
			// don't do nothing
			return;
		}
		
		// check game lock or not
		if (! engine.isClickable) {
			// don't do nothing
			return;
		}
		
		// Called only after both guards pass, so a blocked tap leaves the click timer untouched.
		engine.SetClickTimer();

		// enlarge the cell box
		TweenScale tweenScale = bg.transform.GetComponent<TweenScale>();
		// Resetting first lets a repeated tap restart the tween from its start value.
		tweenScale.ResetToBeginning();
		tweenScale.to = ConfigContainer.CellScale;
		
		tweenScale.duration = ConfigContainer.duration;
		tweenScale.Play(true);

		// create different color for each tab
		affectedColor = ConfigContainer.GetRandomColor();
		
		// basically, green
		TweenColor tweenColor = bg.transform.GetComponent<TweenColor>();
		tweenColor.ResetToBeginning();
		// Starts from the sprite's current colour, so a tap during an earlier fade blends from
		// where it stopped.
		tweenColor.from = bg.transform.GetComponent<UISprite>().color;
		tweenColor.to = affectedColor;
		
		tweenColor.duration = ConfigContainer.duration;
		tweenColor.Play(true);

		TweenAlpha tweenAlpha 			= bg.transform.GetComponent<TweenAlpha>();
		tweenAlpha.ResetToBeginning();
		tweenAlpha.from 				= ConfigContainer.DefaultAlpha;
		tweenAlpha.to 					= ConfigContainer.EnlargeAlpha;
		// Alpha lasts longer than the scale and colour tweens by durationStay, covering the delay
		// before GetNum.
		tweenAlpha.duration 			= ConfigContainer.duration+ConfigContainer.durationStay;
		tweenAlpha.Play(true);
		
		// simple schedule of done this
		Invoke("DoneAnim", ConfigContainer.duration);
	}

	public void Effected(Color color) {
		bg.transform.GetComponent<UISprite>().color 			= color;
		bg.transform.GetComponent<UISprite>().alpha 			= ConfigContainer.EnlargeAlpha;
		Invoke("ResetAffected", ConfigContainer.durationStay);
	}

	void ResetAffected() {
		bg.transform.GetComponent<UISprite>().alpha 			= 0.1953125f;
	}

	/// <summary>
	/// Runs after duration; GetNum follows after a further durationStay, matching the alpha tween's
	/// end.
	/// </summary>
	void DoneAnim() {
		// ok, now to fake that we need to pick number from this cell, schedule it
		Invoke("GetNum", ConfigContainer.durationStay); // maybe we could make same duration with tweenAlpha
		
		// The colour effect is shown before the number is reported, which happens only later in
		// GetNum.
		engine.showAffection(index, affectedColor);
	}
	
	void GetNum() {

		// show affected color
		engine.CellPressed(index, number);
		
		// revert back this cell
		bg.transform.localScale = new Vector3(1, 1, 1);
		
		// init alpha
		bg.transform.GetComponent<UISprite>().alpha =  0.1953125f;
	}
}
