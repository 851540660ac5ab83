/*
 * Runs a horizontal strip of four 320-wide pages and the flow from difficulty to level to game.
 * Dragging moves the strip, and on release it either snaps back or moves one page; buttons tween
 * to a page through MoveToX or MoveToPage. Choosing a difficulty fills the DiffLevelRenderer and
 * slides to the level page. Choosing a level stores the pick in GamePMNoAd's static fields, then
 * either shows the cached game screen or loads the game scene. InitialX and PrevLevel let Reset
 * return straight to the level page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;

public class GameMain : MonoBehaviour {
	const string PAGE_MAIN = "PAGE_MAIN";
	const string PAGE_ABOUT = "PAGE_ABOUT";
	const string PAGE_LEVEL = "PAGE_LEVEL";
	const string PAGE_LEVEL2 = "PAGE_LEVEL2";
	public static float InitialX;
	/// <summary>
	/// Order matters: a page's index minus 1 gives its strip offset, so PAGE_MAIN at index 1 rests
	/// at x 0.
	/// </summary>
	private string[] Levels = {PAGE_ABOUT, PAGE_MAIN, PAGE_LEVEL, PAGE_LEVEL2};
	private string currentPage = PAGE_MAIN;
	private GameObject gameScreen;
	private GameObject ContainerInfo;
	private GameObject btnSound;

	public static string PrevMode = string.Empty;
	public static int PrevLevel = -1;
	public static int PrevPage = 0;
	public static bool isLoaded = false;

	private float transitThreshold = 20f;

	void Awake(){
		DataConfig.i.Start ();
		Application.targetFrameRate = 60;

		ContainerInfo = this.gameObject.transform.FindChild("ContainerInfo").gameObject;

		ContainerInfo.SetActive (false);
		btnSound = GameObject.Find ("btnSound");


		// Keeps the page strip alive when SelectLevel loads the game scene.
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}

	private List<GameObject> levelBtnList;
	private void CreateBtn(){
		string[] diffs = {DataConfig.DIFF_NOSWEAT, DataConfig.DIFF_MODERATE, DataConfig.DIFF_TOUGH, DataConfig.DIFF_IMPOSSIBLE};
		levelBtnList = new List<GameObject>();
		
		GameObject LevelContainer = transform.FindChild ("Container").FindChild ("LevelContainer").gameObject;
		
		float blockWidth = 70f;
		// Stacks four 70-unit buttons from the top: y 140, 70, 0 and -70.
		float offsetY= (float)blockWidth * 4f / 2f;
		
		Vector3 scaleBig = new Vector3(1f,1f,1f);

		//Initialise
		Vector3 btnPos = Vector3.zero;

		for(int i=0;i<diffs.Length; i++){
			string diff = diffs[i];
			btnPos = new Vector3(0,offsetY);
			
			GameObject diffSelect = NGUITools.AddChild(LevelContainer, (GameObject) Resources.Load("GraphicDiffSelect")); 
			diffSelect.transform.localScale = scaleBig;
			diffSelect.transform.localPosition = btnPos;
			diffSelect.transform.GetComponent<GraphicDiffSelectScript>().SetDiff(diff);
			UIEventListener.Get (diffSelect).onClick += OnChooseDiff;
			
			levelBtnList.Add ( diffSelect);
			
			offsetY -= blockWidth;
		}
		
		Reset ();
	}

	void OnDestroy() {
	}
	
	void OnChooseDiff(GameObject obj){
		if(!obj.transform.GetComponent<GraphicDiffSelectScript>().IsActive)
			return;
		SoundManager.i.PlaySfx (SoundManager.SfxForward);
		SelectDiff (obj.transform.GetComponent<GraphicDiffSelectScript>().difficulty);
	}

	void Start () {
		CreateBtn ();
	}

	public void Reset(){
		gameObject.transform.Find("ContainerLevel").GetComponent<DiffLevelRenderer> ().Refresh ();
		// The level page shows the last difficulty played, NO SWEAT at first.
		gameObject.transform.Find("ContainerLevel").GetComponent<DiffLevelRenderer> ().SetDiff (GamePMNoAd.difficulty);
		
		// A nonzero InitialX jumps straight to that x without a tween and assumes the level page.
		// PrevLevel is highlighted, and both values are then cleared so this happens once.
		if(InitialX!=0){
			this.gameObject.transform.localPosition = new Vector3(InitialX,0,0);
			currentPage = PAGE_LEVEL;
			if(PrevLevel!=-1)
			{
				gameObject.transform.Find("ContainerLevel").GetComponent<DiffLevelRenderer> ().MarkLevel (PrevLevel);
				PrevLevel = -1;
			}
			InitialX = 0f;
		}
		
		btnSound.transform.GetComponent<BtnSoundScript> ().SetSprite ();

		GameObject LevelContainer = transform.FindChild ("Container").FindChild ("LevelContainer").gameObject;
		LevelContainer.BroadcastMessage ("Refresh");
		
		isLoaded = true;
	}

	/// <summary>
	/// gameScreen is assigned only here, so Cache must run before PlayGame.
	/// </summary>
	public void Cache(){
		gameScreen = GameObject.Find("UI Root (Game)");	
		gameScreen.SetActive(false);
	}

	void Update () {
	}

	
	void OnEnable(){
		UIEventListener.Get(gameObject).onDrag += OnDragPage;
		UIEventListener.Get(gameObject).onDragEnd += OnDragEndPage;
	}
	
	void OnDisable(){
		UIEventListener.Get(gameObject).onDrag -= OnDragPage;
		UIEventListener.Get(gameObject).onDragEnd -= OnDragEndPage;
	}

	/*
	 * Background Movement.
	 * 
	 */
	void OnDragEndPage(GameObject btn){
		Debug.Log ("OnDragEndPage "+this.gameObject.transform.localPosition);
		//Determine the target page
		float currX = getPageX (currentPage) * -1f - 320f;
		// Offset from the current page's resting x (placed as MoveToPage does), damped by 0.8 to
		// match the drag scaling. A drag to the left moves to the next page.
		float deltaX = (currX - this.gameObject.transform.localPosition.x) * 0.8f;
		// Example on the main page, whose resting x is 0. Released at -30, deltaX is 24, above the
		// threshold of 20, so the strip moves to PAGE_LEVEL at -320. Released at -20, deltaX is
		// 16, so it snaps back to 0.
		currentPage = getTargetX(currentPage, deltaX);
		float targetX = getPageX(currentPage) * -1f - 320f;
		
		TweenPosition tp = TweenPosition.Begin (gameObject, 0.2f, new Vector3(targetX, 0, 0));
		tp.delay = 0.01f;
		tp.Play(true);
	}

	public void MoveToX(float x){
		Debug.Log ("MoveToX : "+x);
		// Inverts the resting-position rule: x 0 gives index 1 (main), -320 gives 2 (level) and
		// 320 gives 0 (about).
		currentPage = Levels[Mathf.RoundToInt(x / -320f) + 1];
		TweenPosition tp = TweenPosition.Begin (gameObject, 0.2f, new Vector3(x, 0, 0));
	}

	public void SwitchToX(float x){
		this.gameObject.transform.localPosition = new Vector3(x, 0, 0);
	}

	
	private void MoveToPage(string page){
		currentPage = page;
		float targetX = getPageX (page) * -1f - 320f;
		Debug.Log ("OnMoveToLevel : "+page+"/"+targetX);
		
		TweenPosition tp = TweenPosition.Begin (gameObject, 0.2f, new Vector3(targetX, 0, 0));
	}
	
	void OnDragPage(GameObject btn, Vector2 delta){
		Vector3 objPos = Vector3.zero;
		
		objPos.x = this.gameObject.transform.localPosition.x + delta.x * 0.8f;
		// Clamps only when a step would cross -320 or 0, so a drag that starts between them stays
		// between the main and level pages.
		if(this.gameObject.transform.localPosition.x >= -320 && objPos.x < -320){
			objPos.x = -320;
		}
		if(this.gameObject.transform.localPosition.x <= 0 && objPos.x > 0f){
			objPos.x = 0;
		}
		
		this.gameObject.transform.localPosition = objPos;
		Debug.Log ("\t\t\t\tOnDrag : "+objPos);
	}
	
	private float getPageX(string page){
		// The resting x is -getPageX - 320: about at 320, main at 0, level at -320 and the second
		// level page at -640.
		return (Array.IndexOf (Levels, page) - 1 )  * 320f - 320f;
	}
	
	private string getTargetX(string page, float deltaX){
		int index = Array.IndexOf (Levels, page);
		
		// Clamped to the first and last page, so a drag past either end leaves the page unchanged.
		if(deltaX < transitThreshold * -1f){
			index --;
			if(index<0)
				index = 0;
		}else if(deltaX > transitThreshold){
			index ++;
			if(index>=Levels.Length)
				index = Levels.Length -1;
		}
		Debug.Log ("getTargetX "+page+"/"+deltaX+" = "+index+","+Levels.Length+"."+Levels[index]);
		return Levels[index];
	}
	void OnMoveToLevel(GameObject btn){
		
		SoundManager.i.PlaySfx (SoundManager.SfxForward);
		MoveToPage (PAGE_LEVEL);
	}
	
	public void ShowInfo(){
		Debug.Log ("ShowInfo");
		ZeroAnalytics.SendEvent (ZeroAnalytics.LinkInfo);
		
		// Unlike ShowInfo(bool), this also sends an analytics event and restores full alpha.
		ContainerInfo.transform.GetComponent<UIWidget>().alpha = 1;
		ContainerInfo.SetActive (true);
	}
	
	public void ShowInfo(bool flag){
		ContainerInfo.SetActive (flag);
	}

	public void SelectDiff(string diff){
		Debug.Log ("SelectDiff : "+diff);
		GameObject.Find("ContainerLevel").transform.GetComponent<DiffLevelRenderer>().SetDiff(diff);
		// The level page is filled first, and the slide to it starts 0.2 seconds later.
		Invoke ("ToLevelSelect", 0.2f);
	}
	
	private void ToLevelSelect(){
		MoveToX (-320f);
	}
	
	public void SelectLevel(string diff, int level){
		
		GamePMNoAd.difficulty = diff;
		GamePMNoAd.pageIndex = DataConfig.i.GetDiffIndex(diff);
		GamePMNoAd.level = level;
		GamePMNoAd.mode = DataConfig.MODE_NUMBER;

		// With IsAddictive, the cached game screen is reused in this scene; otherwise SceneGamePM
		// is loaded.
		if (GamePMNoAd.IsAddictive) {
			PlayGame ();
		} else {
			Application.LoadLevel ("SceneGamePM");
		}
	}
	
	public void PlayGame(){
		gameScreen.transform.FindChild("Container").GetComponent<GamePMNoAd>().Reset();
		gameScreen.transform.FindChild("Container").GetComponent<GamePMNoAd>().Render();
		gameScreen.SetActive(true);
	}
}
