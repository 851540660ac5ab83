/*
 * Slides a container sideways between four pages by tweening its x position. Drags move the
 * container directly, and on release OnDragEndPage snaps to the neighbouring page or back to the
 * current one. MoveToX and MoveToPage jump to a page from code, and Start can restore a position
 * and level page kept in static fields. currentPage is the state that every snap is measured from.
 */
using UnityEngine;

public class MainPageScript : MonoBehaviour {

	private GameObject btnSound;
	private const string PAGE_MAIN = "PAGE_MAIN";
	private const string PAGE_ABOUT = "PAGE_ABOUT";
	private const string PAGE_LEVEL = "PAGE_LEVEL";
	private const string PAGE_LEVEL2 = "PAGE_LEVEL2";
	/// <summary>
	/// Order left to right: index i rests at container x = -(i-1)*320, so PAGE_ABOUT is at 320,
	/// PAGE_MAIN at 0, PAGE_LEVEL at -320 and PAGE_LEVEL2 at -640.
	/// </summary>
	private string[] Levels = new string[] {PAGE_ABOUT,PAGE_MAIN,PAGE_LEVEL,PAGE_LEVEL2};
	private string currentPage = PAGE_MAIN;
	/// <summary>
	/// Read in Start: a non-zero value restores that position and reopens PrevMode and PrevPage in
	/// the level container.
	/// </summary>
	public static float InitialX;
	public static int PrevPage;
	public static int PrevLevel;
	public static string PrevMode=string.Empty;
	private float transitThreshold=20f;

	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = 60;
		btnSound = GameObject.Find("btnSound");
		Debug.Log("ScreenWidth : "+Screen.currentResolution.width);
	}

	void OnEnable(){
		UIEventListener.Get(this.gameObject.transform.FindChild("Container").FindChild("btnStart").gameObject).onClick += OnMoveToLevel;
		UIEventListener.Get(gameObject).onDrag += OnDragPage;
		UIEventListener.Get(gameObject).onDragEnd += OnDragEndPage;
	}
	void OnDisable()
	{
		UIEventListener.Get(this.gameObject.transform.FindChild("Container").FindChild("btnStart").gameObject).onClick -= OnMoveToLevel;
		UIEventListener.Get(gameObject).onDrag -= OnDragPage;
		UIEventListener.Get(gameObject).onDragEnd -= OnDragEndPage;
	}

	// Use this for initialization
	void Start () {
		
		if(InitialX!=0){
			this.gameObject.transform.localPosition = new Vector3(InitialX, 0, 0);
			this.gameObject.transform.Find("ContainerLevel").GetComponent<SetRenderer>().SetPage(PrevMode,PrevPage);
			// Cleared so the restore happens once per stored value.
			InitialX=0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPressPage(GameObject btn, bool isPressed){
	
	}

	void OnDragStartPage(GameObject btn){
		Debug.Log ("OnDragStartPage ");
	}
	
	void OnDragEndPage(GameObject btn){
		Debug.Log ("OnDragEndPage "+this.gameObject.transform.localPosition);
		// The drag is measured from the page's resting x (placed as MoveToPage does) and damped by
		// 0.8. A drag of 30 to the left gives 24, which is past the 20 threshold, so it moves one
		// index up.
		float oldX = getPageX(currentPage)*-1 - 320;
		float deltaX = (oldX-this.gameObject.transform.localPosition.x);
		deltaX *=0.8f;
		currentPage = getTargetX(currentPage, deltaX);
		float x = getPageX(currentPage)*-1 - 320;
		// 320 is PAGE_ABOUT, where the sound button is hidden.
		if(x==320){
			btnSound.SetActive(false);
		}else
		{
			btnSound.SetActive(true);
		}

		TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(x, 0, 0));
		tween.delay=0.01f;
		tween.Play(true);

	}

	public void MoveToX(float x){
		Debug.Log("MoveToX : "+x);
		// Inverse of the page positions: x = -640 gives 2 + 1 = 3, PAGE_LEVEL2, and a value
		// between pages rounds to the nearest one.
		currentPage = Levels[Mathf.RoundToInt(x / -320f) + 1];
		TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(x, 0, 0));
		if(x==320){
			btnSound.SetActive(false);
		}else
		{
			btnSound.SetActive(true);
		}
	}

	void MoveToPage(string page){
		currentPage = page;
		float x = getPageX(page)*-1 - 320;
		Debug.Log("OnMoveToLevel : "+page+"/"+x);
		TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(x, 0, 0));
	}

	void OnDragPage(GameObject btn, Vector2 delta){

		Vector3 targetPos = Vector3.zero;

		targetPos.x = this.gameObject.transform.localPosition.x + delta.x*0.8f;
		// A drag that starts at or right of -320 stops at -320, and the right edge is capped at
		// 320; from left of -320 there is no lower bound.
		if(this.gameObject.transform.localPosition.x>=-320 && targetPos.x<-320){
			targetPos.x=-320;
		}
		if(targetPos.x> 320)
		{
			targetPos.x=320;
		}
		this.gameObject.transform.localPosition=targetPos;

		Debug.Log("				OnDrag : "+targetPos);
	}

	private float getPageX(string page){
		//PAGE_ABOUT,PAGE_MAIN,PAGE_LEVEL,PAGE_LEVEL2
		return (System.Array.IndexOf(Levels,page)-1) * 320 - 320;
	}

	private string getTargetX(string page, float deltaX){

		int currentIndex = System.Array.IndexOf(Levels,page);

		// Positive deltaX steps one index forward and negative one back, each clamped to the
		// array; within 20 either way the page stays.
		if(deltaX< transitThreshold * -1)
		{
			currentIndex--;
			if(currentIndex<0)
			{
				currentIndex = 0;
			}

		}else
		if(deltaX > transitThreshold)
		{
			currentIndex++;
			if(currentIndex>= Levels.Length)
			{
				currentIndex= Levels.Length - 1;
			}
		}	
		
		Debug.Log ("getTargetX "+page+"/"+deltaX+" = "+currentIndex+","+Levels.Length+"."+Levels[currentIndex]);

		return Levels[currentIndex];
	}

	void OnMoveToLevel(GameObject btn)
	{
		SoundManager.i.PlaySfx(SoundManager.SfxTap);
		MoveToPage(PAGE_LEVEL);
	}
}
