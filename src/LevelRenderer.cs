/*
 * Shows one page of level dots and lets the player pick a level to start. Render builds a grid of
 * dots from the page's layout string, size and start cell in DataConfig, HandleSaved marks
 * finished levels and opens their neighbours, and SetDefault makes the first selection.
 * OnSelectLevel, hooked to each dot's press, moves the highlight and fills the preview and moves
 * label. The start button passes the chosen page, mode, level and tutorial flag to GamePMNoAd
 * before loading the game scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class LevelRenderer : MonoBehaviour {

	public string mode;
	private int rows;
	private int cols;
	private string sets=string.Empty;
	public int page=1;
	private GameObject gridContainer;
	private GameObject dotSelected;
	private GameObject btnStartLevel;
	private GameObject TxtPageLabel;
	private GameObject TxtLevelLabel;
	/// <summary>
	/// Dots of the current page in row-major order; FindDotScript, SetDefault and OnDestroy all
	/// walk this list.
	/// </summary>
	private List<GameObject> dotList=new List<GameObject>();

	void Awake(){
		gridContainer=this.gameObject.transform.FindChild("GridContainer").gameObject;
		DataConfig.i.Start();
		btnStartLevel = this.gameObject.transform.FindChild("btnStartLevel").gameObject;
		btnStartLevel.SetActive(false);
		TxtPageLabel=this.gameObject.transform.FindChild("TxtPageLabel").gameObject;
		TxtLevelLabel=this.gameObject.transform.FindChild("TxtLevelLabel").gameObject;
	}
	void OnEnable(){
		UIEventListener.Get(btnStartLevel).onClick +=OnStartLevel;
	}
	void OnDisable()
	{
		UIEventListener.Get(btnStartLevel).onClick-=OnStartLevel;
	}
	
	// Use this for initialization
	void Start () {
		Render();
	}

	void OnDestroy(){
		foreach(GameObject dot in dotList){
			UIEventListener.Get(dot).onPress -= OnSelectLevel;
		}
		dotList=new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Render(){
		sets=DataConfig.i.GetSets(page);
		rows=DataConfig.i.Rows(page);
		cols=DataConfig.i.Cols(page);
		dotList=new List<GameObject>();
		string c = string.Empty;
		float space=56.0f;
		// Centres the columns: with 5 columns initX is -112, so they sit at -112, -56, 0, 56 and
		// 112.
		float initX= ((cols-1)/2f)*space*-1;
		// Centres the rows but shifted down half a space: with 5 rows initY is 112 - 28 = 84, and
		// the rows run down to -140.
		float initY=(((rows-1)/2f)*space)-(space/2);
		int initIndex=DataConfig.i.InitX(page);
		int InitY=DataConfig.i.InitY(page);
		int index=0;
		
		Debug.Log("Render "+sets);
		this.gameObject.transform.FindChild("TxtPageLabel").GetComponent<UILabel>().text=ZeroUtil.GetWhiteZero(DataConfig.i.GetPageName(page));
		
		for(int j = 0; j < rows; j++) {
			for(int i = 0; i < cols; i++) {
				index=cols*j+i;
				// sets needs at least rows*cols characters; with 5 columns, row 1 column 2 reads
				// character 7.
				c = sets[index].ToString();

				GameObject obj =(GameObject)NGUITools.AddChild(gridContainer, (GameObject)Resources.Load("BtnLevelDot"));
				obj.transform.localScale=new Vector3(0.7f,0.7f,1.0f);
				obj.transform.localPosition=new Vector3(initX+(space*i),initY-(space*j*1),0);
				obj.transform.GetComponent<BtnDotScript>().pageIndex=page;
				obj.transform.GetComponent<BtnDotScript>().level=index;
				obj.transform.GetComponent<BtnDotScript>().SetMove(c);
				UIEventListener.Get(obj).onPress +=OnSelectLevel;
				dotList.Add(obj);
				// Only the page's start dot opens; HandleSaved opens the ones next to finished levels.
				obj.transform.GetComponent<BtnDotScript>().Status=(index==InitY*cols+initIndex)?DataConfig.STATUS_ACTIVE:DataConfig.STATUS_INACTIVE;
			}
		}
		
		// Runs after the loop because it looks dots up by level in dotList.
		HandleSaved();
	}

	BtnDotScript FindDotScript(int level) {
		foreach(GameObject dot in dotList) {
			if(dot.transform.GetComponent<BtnDotScript>().level == level) {
				return dot.transform.GetComponent<BtnDotScript>();
			}
		}
		return null;
	}

	/// <summary>
	/// Saved entries are ZeroUtil.GetLevelId ids such as "N_0_3". The prefix ends at the last
	/// underscore, so page 1 does not match "N_12_4". On page 3, "N_3_12" gives level 12.
	/// </summary>
	void HandleSaved() {
		List<string> completedLevels = ZeroUserData.i.GetFinished();
		List<int> completedDotIndexes = new List<int>();
		string prefix = ZeroUtil.GetLevelId(mode, page, 0);
		prefix = prefix.Substring(0, prefix.Length-1);
		
		foreach(string completedLevel in completedLevels) {
			if(completedLevel.StartsWith(prefix)) {
				int level = int.Parse(completedLevel.Substring(prefix.Length));
				completedDotIndexes.Add(level);
				// FindDotScript returns null when no dot has that level, so each saved level for
				// this page must lie inside the grid; a non-numeric suffix makes int.Parse throw.
				FindDotScript(level).Status=DataConfig.STATUS_COMPLETE;
			}
		}
		// Neighbours are opened only after every finished dot is marked, and only from inactive,
		// so a finished dot never drops back to active.
		foreach(int level in completedDotIndexes){
			List<int> affectedDot = ZeroUtil.GetAffected(level,rows, cols);
			foreach(int dotLevel in affectedDot){
				BtnDotScript btnDotScript = FindDotScript(dotLevel);
				if(btnDotScript.Status == DataConfig.STATUS_INACTIVE){
					btnDotScript.Status = DataConfig.STATUS_ACTIVE;
				}
			}
		}
		
		SetDefault();
	}

	void SetDefault() {
		foreach(GameObject dot in dotList) {
			if(dot.transform.GetComponent<BtnDotScript>().Status==DataConfig.STATUS_ACTIVE){
				OnSelectLevel(dot,true);
				return;
			}
		}
		
		// Fallback when no dot is active; dotList must not be empty, and if this dot is inactive
		// OnSelectLevel selects nothing but still shows the start button.
		OnSelectLevel(dotList[0],true);
	}

	void OnSelectLevel(GameObject btn,bool flag){
		// onPress fires on press and on release; only the press (flag true) is handled.
		if(!flag)return;
		btnStartLevel.SetActive(true);
		// The button is shown before this check, so pressing an inactive dot keeps the previous
		// selection yet still reveals the start button.
		if(btn.transform.GetComponent<BtnDotScript>().Status==DataConfig.STATUS_INACTIVE)return;
		
		
		if(dotSelected!=null){
			dotSelected.transform.GetComponent<BtnDotScript>().SetDotActive(false);
		}
		dotSelected=btn;
		dotSelected.transform.GetComponent<BtnDotScript>().SetDotActive(true);
		
		
		int index=dotSelected.transform.GetComponent<BtnDotScript>().level;
		LevelData data=DataConfig.i.GetLevelData(mode,page,index);
		
		this.gameObject.transform.FindChild("PreviewContainer").GetComponent<PreviewRenderer>().SetConfig(data,mode);
		if(dotSelected.transform.GetComponent<BtnDotScript>().isTutorial)
		{
			TxtLevelLabel.transform.GetComponent<UILabel>().text=ZeroUtil.GetWhiteZero("TUTORIAL");
		}
		else
		{
			TxtLevelLabel.transform.GetComponent<UILabel>().text=ZeroUtil.GetWhiteZero("MOVES "+data.moves);
		}
	}

	void OnStartLevel(GameObject btn){
				// Static fields carry the choice into the loaded scene; the level and tutorial
				// flag come from the dot last chosen in OnSelectLevel.
				GamePMNoAd.pageIndex=page;
				GamePMNoAd.mode = mode;
				GamePMNoAd.level=dotSelected.transform.GetComponent<BtnDotScript>().level;
				GamePMNoAd.isTutorial = dotSelected.transform.GetComponent<BtnDotScript>().isTutorial;
				Application.LoadLevel("SceneGamePM");
	}
}
