/*
 * Drives a level-select page for one difficulty at a time. Awake builds a fixed pool of 30 level
 * dots under LevelContainer once. SetDiff then lays the dots out in a grid, shows as many as the
 * difficulty has levels, recolors the page and highlights the last unlocked level. Tapping an
 * unlocked dot stores it in _selectedDot and plays a pick effect; half a second later the
 * difficulty and level go to GameMain.SelectLevel. The back button returns the page strip to the
 * main page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiffLevelRenderer : MonoBehaviour {
	private List<GameObject> list;
	private string ColorActive;
	private string ColorText;
	private string ColorTextO;
	private GameObject btnBack;
	private GameObject LevelContainer;
	private GameObject spriteLevelTitle;
	private GameObject bg;

	/// <summary>
	/// OnStartGame sets this and Launch clears it. While it is set, further taps are ignored, so
	/// each pick launches at most one level.
	/// </summary>
	private GameObject _selectedDot;
	
	public string difficulty = string.Empty;
	private string diffTitle = string.Empty;
	/// <summary>
	/// Keyed by difficulty, so GetTitle builds a colored title only on its first request and
	/// returns the stored string afterwards.
	/// </summary>
	private Hashtable titleText = new Hashtable();
	
	// Use this for initialization
	void Awake () {
		btnBack = transform.FindChild ("btnBack").gameObject;
		LevelContainer = transform.FindChild ("LevelContainer").gameObject;
		bg = transform.FindChild ("bg").gameObject;
		
		// Fills the title cache for the four playable difficulties; the returned strings are not
		// used here.
		GetTitle(DataConfig.DIFF_NOSWEAT);
		GetTitle ( DataConfig.DIFF_MODERATE);
		GetTitle ( DataConfig.DIFF_TOUGH);
		GetTitle ( DataConfig.DIFF_IMPOSSIBLE);
		
		spriteLevelTitle = transform.FindChild("spriteLevelTitle").gameObject;
		Pregen ();
	}

	void OnEnable(){
		// Subscribing here and removing in OnDisable keeps OnBack from being added twice when the
		// page is toggled off and on.
		UIEventListener.Get(btnBack).onClick += OnBack;
	}

	void OnDisable(){
		UIEventListener.Get(btnBack).onClick -= OnBack;
	}

	public static bool isLoaded = false;
	
	void OnBack(GameObject btn){
		SoundManager.i.PlaySfx (SoundManager.SfxBackward);
		// Moving to x 0 puts GameMain on its main page, and the sound button is reset to NO SWEAT.
		GameObject.Find ("PageContainer").transform.GetComponent<GameMain> ().MoveToX (0f);
		GameObject.Find("btnSound").transform.GetComponent<BtnSoundScript> ().SetDiff(DataConfig.DIFF_NOSWEAT);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private string GetTitle(string diff){
		string title = string.Empty;
		if(titleText[diff]!=null)
			return (string)titleText[diff];
		string ColorText = DataConfig.i.GetDiffHexColor ( diff, DataConfig.COLOR_TEXT);
		string ColorTextO = DataConfig.i.GetDiffHexColor ( diff, DataConfig.COLOR_TEXT_O);
		title = ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(diff), ColorText , ColorTextO);
		titleText[diff] = title;
		return title;
	}
	
	public void SetDiff(string diff){
		GameObject.Find("btnSound").transform.GetComponent<BtnSoundScript> ().SetDiff(diff);
		difficulty = diff;
		ColorActive = DataConfig.i.GetDiffHexColor( difficulty, DataConfig.COLOR_POS);
		bg.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_BG);

		int levelMax = DataConfig.i.TotalLevels ( diff);
		int pageIndex = DataConfig.i.GetDiffIndex(diff);
		string levelSpriteName = "levselect_" + pageIndex;
		spriteLevelTitle.transform.GetComponent<UISprite>().spriteName = levelSpriteName;
		
		int lengthTwo = 5;
		float blockWidth = 60f;

		if(diff == DataConfig.DIFF_TUTORIAL){
			lengthTwo = 3;
		}
		
		// A partial last row counts. For example, 30 levels / 5 columns gives 6 rows, and 7 / 5
		// gives 2.
		int lengthY = Mathf.CeilToInt((float)levelMax/lengthTwo);
		// Centers the grid on the origin. With 5 columns of 60 units, offsetX = -(4*60/2) = -120,
		// so columns sit at -120, -60, 0, 60 and 120. For 30 levels (6 rows), offsetY = 150, so
		// rows run from 150 down to -150.
		float offsetX = (float)(lengthTwo-1) * blockWidth/2f * -1f;
		float offsetY = (float)(lengthY-1) * blockWidth/2f ;

		Vector3 dotPos = Vector3.zero;
		// Every pooled dot is placed and given the difficulty, including hidden ones. In the
		// 5-column example, dot 7 lands in column 2, row 1, at x 0 and y 90. Only the first
		// levelMax dots are shown, so at most 30 levels appear.
		for(int i=0;i<list.Count;i++){
			GameObject dot = list[i];
			dotPos.x = offsetX + blockWidth*(float)((i)%lengthTwo);
			dotPos.y = offsetY - blockWidth*(float)( Mathf.RoundToInt((float)(i/lengthTwo ) ) );
			dot.transform.localPosition = dotPos;
			
			dot.transform.GetComponent<BtnDotScript>().pageIndex = pageIndex;
			dot.transform.GetComponent<BtnDotScript>().SetDiff(difficulty);
			if(i<levelMax){
				dot.SetActive(true);
			}else{
				dot.SetActive(false);
			}
			dot.transform.GetComponent<BtnDotScript>().RefreshEnable();
		}
		
		ColorText = DataConfig.i.GetDiffHexColor ( difficulty, DataConfig.COLOR_TEXT);
		ColorTextO = DataConfig.i.GetDiffHexColor ( difficulty, DataConfig.COLOR_TEXT_O);
		
		Debug.Log ("SetDiff : "+diff+"/"+levelMax+"/"+pageIndex+" "+ColorText+"/"+ColorTextO);
		
		btnBack.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_CLOSECIRCLE);
		btnBack.transform.FindChild("closex").GetComponent<UISprite>().color = ZeroUtil.HexToColor(ColorActive);
		
		// Scans from the end so the highest-index visible dot with STATUS_ACTIVE gets the
		// highlight, skipping hidden dots.
		for(int i=list.Count-1;i>=0;i--){
			GameObject dot = list[i];
			if(!dot.activeSelf){
				continue;
			}
			if(dot.transform.GetComponent<BtnDotScript>().Status == DataConfig.STATUS_ACTIVE){
				MarkLevel(i);
				break;
			}
		}
	}


	
	public void MarkLevel(int level){
		// Clears any earlier mark before one is set; -1 only clears.
		LevelContainer.BroadcastMessage("OffSelect");
		if(level==-1)
			return;
		if(list[level]!=null){
			list[level].transform.GetComponent<BtnDotScript>().SetDotActive(true);
		}
	}
	
	private void Pregen(){
		list = new List<GameObject>();
		//Init
		for(int i=0;i<30;i++){
			// Dot i holds the zero-based level i, which Launch passes to SelectLevel.
			GameObject dotOb = NGUITools.AddChild(LevelContainer, (GameObject) Resources.Load("BtnLevelDot")); 
			dotOb.transform.GetComponent<BtnDotScript>().level = i;
			dotOb.transform.GetComponent<BtnDotScript>().mode = DataConfig.MODE_NUMBER;
			UIEventListener.Get (dotOb).onClick += OnStartGame;	
			list.Add (dotOb);
		}

		isLoaded = true;
	}

	void OnStartGame(GameObject dot){
		BtnDotScript script = dot.transform.GetComponent<BtnDotScript>();
		if(script.Status != DataConfig.STATUS_ACTIVE)
			return;

		if(_selectedDot!=null)
			return;
		_selectedDot = dot;

		// Clears the highlight before the pick effect; Launch is invoked by name after 0.5
		// seconds.
		MarkLevel(-1);
		script.ShowPick();
		SoundManager.i.PlaySfx (SoundManager.SfxPlay);
		Invoke ("Launch", 0.5f);
	}
	
	void Launch(){
		GameObject.Find("PageContainer").transform.GetComponent<GameMain> ().SelectLevel(difficulty, _selectedDot.transform.GetComponent<BtnDotScript>().level);
		_selectedDot = null;
	}
	
	public void Refresh(){
		for(int i=0;i<list.Count;i++){
			GameObject dot = list[i];
			dot.transform.GetComponent<BtnDotScript>().RefreshEnable();
		}
	}
}
