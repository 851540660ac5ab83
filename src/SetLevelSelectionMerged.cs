/*
 * Builds and drives a level-selection page: a row of eight set buttons and a fifteen-dot level
 * grid, both made from prefabs in Resources. Start colours the header, creates the set buttons and
 * calls RenderSets, which picks a set. RenderSet builds the dots on first use, points each dot at
 * the chosen mode and page, and RefreshSets marks one dot. The static PrevMode, PrevPage and
 * PrevLevel let a return to this page reopen the last set and level when the mode matches.
 * Choosing an unlocked dot copies mode, page and level into GamePMNoAd's static fields before play
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetLevelSelectionMerged : MonoBehaviour {

	public string mode = string.Empty;

	private int pageSelected;
	/// <summary>
	/// Hex colour for this mode, read in Start. CreateSets copies it into each set button, so it
	/// must be set before CreateSets runs.
	/// </summary>
	private string ColorActive;

	/// <summary>
	/// Dot count per set. RenderSet and RefreshSets index list from 0 to MAX_LEVEL-1, which works
	/// because PreCreate adds exactly 15 dots.
	/// </summary>
	private int MAX_LEVEL = 15;

	private GameObject SetContainer;
	private GameObject LevelContainer;

	private List<GameObject> setList;
	private List<GameObject> list;

	private GameObject linktonumber;
	private GameObject linktosymbol;

	public static string PrevMode = string.Empty;
	public static int PrevPage = -1;
	public static int PrevLevel = -1;

	
	// Use this for initialization
	void Awake () {
		SetContainer = gameObject.transform.FindChild ("SetContainer").gameObject;
		LevelContainer = gameObject.transform.FindChild ("LevelContainer").gameObject;		
		linktonumber = gameObject.transform.FindChild ("linktonumber").gameObject;
		linktosymbol = gameObject.transform.FindChild ("linktosymbol").gameObject;
		linktonumber.SetActive (false);
		linktosymbol.SetActive (false);
	}
	void Start () {
		ColorActive = DataConfig.i.GetHexColor (mode, DataConfig.COLOR_POS);
		gameObject.transform.FindChild ("txtMode").GetComponent<UILabel> ().text = "["+ColorActive+"]ZER[-]O";
		if (mode == DataConfig.MODE_PM) {
			gameObject.transform.FindChild ("txtDescription").GetComponent<UILabel> ().text = "WITH ["+ColorActive+"] SYMBOLS[-]";
		} else {
			gameObject.transform.FindChild ("txtDescription").GetComponent<UILabel> ().text = "WITH ["+ColorActive+"] NUMBERS[-]";
		}

		CreateSets ();
		RenderSets ();
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable so that repeated enable and disable cycles
	/// do not stack duplicate OnNavi calls. Awake has already found both objects by this point.
	/// </summary>
	void OnEnable(){
		UIEventListener.Get(linktonumber).onPress += OnNavi;
		UIEventListener.Get(linktosymbol).onPress += OnNavi;
	}
	
	void OnDisable(){
		UIEventListener.Get(linktonumber).onPress -= OnNavi;
		UIEventListener.Get(linktosymbol).onPress -= OnNavi;
	}
	

	private void OnNavi(GameObject btn, bool pressed){
		if (!pressed)
			return;
		
		SoundManager.i.PlaySfx (SoundManager.SfxTap);

		// The number link slides PageContainer to x = -320; any other sender slides it back to 0.
		if (btn == linktonumber) {
			((GameObject.Find ("PageContainer").transform)).GetComponent<GameMain>().MoveToX(-320);
		} else {
			((GameObject.Find ("PageContainer").transform)).GetComponent<GameMain>().MoveToX(0);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	private void CreateSets(){
		
		setList = new List<GameObject> ();
		
		float space = 35f;
		// Centres the eight buttons: fromX = 35 * 7 / 2 * -1 = -122.5, so button i sits at -122.5
		// + 35i, running from -122.5 to 122.5.
		float fromX = space * 7 / 2 * -1;
		
		Vector3 ori = Vector3.zero;
		
		Vector3 scale = new Vector3 (1f, 1f, 1f);
		
		for(int i=0; i<8; i++) 
		{
			GameObject obj = NGUITools.AddChild (SetContainer, (GameObject) Resources.Load ("BtnSetLevel"));
			obj.transform.localScale = scale;
			obj.transform.localPosition = new Vector3 ( fromX + space*i, 0, 0);
			obj.transform.GetComponent<SetSelectMerged>().ColorActive = ColorActive;
			obj.transform.GetComponent<SetSelectMerged>().mode = mode;
			obj.transform.GetComponent<SetSelectMerged>().SetPage(i);			
			obj.transform.GetComponent<SetSelectMerged>().Refresh();
			UIEventListener.Get (obj).onPress += OnSelectSet;
			
			setList.Add(obj);
		}
		
		
	}

	public void RenderSets(){
		for(int i=7; i>=0; i--) 
		{
			GameObject obj = setList[i];
			obj.transform.GetComponent<SetSelectMerged>().Refresh();
		}

		// Coming back in the same mode reopens the page shown last. Otherwise the loop walks down
		// from set 7 and takes the highest-numbered unlocked set, falling back to 0 when none is
		// active.
		if(PrevMode == mode){
			RenderSet(PrevPage);
		}else{
			
			int found = 0;
			for(int i=7; i>=0; i--) 
			{
				GameObject obj = setList[i];
				if(obj.transform.GetComponent<SetSelectMerged>().IsActive){
					found = obj.transform.GetComponent<SetSelectMerged>().page;
					break;
				}
			}
			
			RenderSet(found);
		}
	}

	private void OnSelectSet(GameObject btn, bool pressed){
		if (!pressed)
			return;

		// Taps on locked sets are ignored before any sound plays.
		if (!btn.transform.GetComponent<SetSelectMerged> ().IsActive) {
			return;
		}

		SoundManager.i.PlaySfx (SoundManager.SfxTap);
		
		RenderSet (btn.transform.GetComponent<SetSelectMerged> ().page);
	}

	private void RenderSet(int page){

		pageSelected = page;

		// Clears the highlight on every set button first, then marks the chosen one.
		SetContainer.BroadcastMessage ("OffCurrent");
		setList [page].transform.GetComponent<SetSelectMerged> ().SetCurrent (true);

		if (list == null) {
			PreCreate();
		}

		for(int i = 0; i < MAX_LEVEL; i++){
			GameObject obj = list[i];
			obj.transform.GetComponent<BtnDotScript>().mode = mode;
			obj.transform.GetComponent<BtnDotScript>().pageIndex = page;
			obj.transform.GetComponent<BtnDotScript>().level = i;
			obj.transform.GetComponent<BtnDotScript>().SetDotActive(false);
			obj.transform.GetComponent<BtnDotScript>().RefreshEnable();
		}

		RefreshSets ();

	}

	public void RefreshSets(){
		for(int i = 0; i < MAX_LEVEL; i++){
			GameObject obj = list[i];
			obj.transform.GetComponent<BtnDotScript>().RefreshEnable();
		}

		// Uses the same rule as RenderSets: the last played level when the mode matches, else the
		// highest-index dot whose Status is active, or 0 if none is.
		if(PrevMode == mode && PrevLevel != -1){
			MarkLevel(PrevLevel);
		}else{
			int found = 0;

			for(int i = MAX_LEVEL-1; i >=  0; i--){
				GameObject obj = list[i];
				if(obj.transform.GetComponent<BtnDotScript>().Status == DataConfig.STATUS_ACTIVE){
					found = i;
					break;
				}
			}
			MarkLevel(found);
		}
	}

	void MarkLevel(int level){
		LevelContainer.BroadcastMessage ("OffSelect");
		if(list[level] != null){
			list[level].transform.GetComponent<BtnDotScript>().SetDotActive(true);
		}
	}

	private void PreCreate(){
		list = new List<GameObject> ();


		float space = 60;
		float lineX = space * -1f;
		float lineY = 100;
		float rowSpace = 50f;
		
		Vector3 scale = new Vector3 (1f, 1f, 1f);
		
		Vector3 ori = Vector3.zero;
		
		for (int i = 0; i<15; i++) {
			
			GameObject obj = NGUITools.AddChild (LevelContainer, (GameObject) Resources.Load ("BtnLevelDot"));
			
			// Three columns 60 apart and rows 50 apart. For i = 7 this gives column 1, so x = 0,
			// and row 2, so y = 100 - 100 = 0; i/3 is integer division.
			float posX = lineX + (i % 3) * space;
			float posY = lineY - (Mathf.Floor(i/3) * rowSpace);
			
			ori = new Vector3 (posX, posY, 0);
			
			obj.transform.localScale = scale;
			obj.transform.localPosition = ori;
			
			obj.transform.GetComponent<BtnDotScript>().level = i;

			UIEventListener.Get (obj).onPress += OnChooseLevel;
			
			list.Add (obj);
		}
		
	}
	
	private void OnChooseLevel(GameObject btn, bool pressed){

		if (!pressed)
			return;

		BtnDotScript script = btn.transform.GetComponent<BtnDotScript> ();
		if (script.Status == DataConfig.STATUS_INACTIVE) {
			return;
		}

		SoundManager.i.PlaySfx (SoundManager.SfxPlay);

		GamePMNoAd.mode = this.mode;
		// pageSelected comes from the most recent RenderSet, which also gave every dot the same
		// pageIndex.
		GamePMNoAd.pageIndex = this.pageSelected;
		GamePMNoAd.level = script.level;

		// When IsAddictive is true, the game starts inside PageContainer through GameMain;
		// otherwise the SceneGamePM scene is loaded.
		if (GamePMNoAd.IsAddictive) {
			((GameObject.Find ("PageContainer").transform)).GetComponent<GameMain>().PlayGame();
		} else {
			Application.LoadLevel ("SceneGamePM");
		}
	}

}
