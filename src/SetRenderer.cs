/*
 * Shows one set's fifteen level dots for a given mode and page, with a coloured title and a back
 * button. Start builds the dots under GridContainer through PreCreate, so SetPage can run only
 * after Start has filled list. SetPage retargets every dot and highlights the highest-index active
 * one. Tapping an active dot stores the choice in GamePMNoAd and loads SceneGamePM.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetRenderer : MonoBehaviour {

	public int pageIndex;
	public string mode;

	private List<GameObject> list;

	private const int MAX_LEVEL = 15;

	private GameObject btnBack;

	void Awake () {
		btnBack = gameObject.transform.FindChild ("btnBack").gameObject;
	}

	void OnEnable(){
		UIEventListener.Get (btnBack).onClick += OnBack;
	}
	
	void OnDisable(){
		UIEventListener.Get (btnBack).onClick -= OnBack;

	}
	
	// Use this for initialization
	void Start () {
		PreCreate ();
	}

	
	// Update is called once per frame
	void Update () {
	 
	}

	public void SetPage(string gameMode, int page){
		Debug.Log ("SetRenderer SetPage :"+gameMode+"/"+page);

		mode = gameMode;
		pageIndex = page;

		string str = string.Empty;

		string ZColor = DataConfig.i.GetHexColor (mode, DataConfig.COLOR_POS);

		if(mode == DataConfig.MODE_PM){
			// For MODE_PM on page 2 the title reads "SYMBOLS O3", with the O in white and the rest
			// in the mode colour.
			str = "["+ZColor+"]SYMBOLS [-][ffffff]O[-]["+ZColor+"]"+(page+1)+"[-]";
		}else{
			str = "["+ZColor+"]NUMBERS [-][ffffff]O[-]["+ZColor+"]"+(page+1)+"[-]";
		}

		for(int i = 0; i < MAX_LEVEL; i++){
			GameObject obj = list[i];
			obj.transform.GetComponent<BtnDotScript>().mode = mode;
			obj.transform.GetComponent<BtnDotScript>().pageIndex = pageIndex;
			obj.transform.GetComponent<BtnDotScript>().level = i;
			obj.transform.GetComponent<BtnDotScript>().SetDotActive(false);
			obj.transform.GetComponent<BtnDotScript>().RefreshEnable();
		}

		gameObject.transform.FindChild ("TxtLevelLabel").GetComponent<UILabel> ().text = str;

		// stat is overwritten on every match while scanning upward, so it ends on the
		// highest-index active dot, or 0 when none is active.
		int stat = 0;
		for (int i = 0; i < MAX_LEVEL; i++) {
			GameObject obj = list[i];
			Debug.Log("CellStatus : "+i+"/"+obj.transform.GetComponent<BtnDotScript>().Status);
			if(obj.transform.GetComponent<BtnDotScript>().Status == DataConfig.STATUS_ACTIVE){
				stat = i;
			}
		}

		list [stat].transform.GetComponent<BtnDotScript> ().SetDotActive (true);
	}


	private void PreCreate(){

		list = new List<GameObject> ();
		GameObject GridContainer = gameObject.transform.FindChild ("GridContainer").gameObject;

		float space = 80;
		float lineX = space * -1f;
		float lineY = 100;
		float rowSpace = 65f;
		
		Vector3 scale = new Vector3 (1f, 1f, 1f);
		
		Vector3 ori = Vector3.zero;
		
		for (int i = 0; i<15; i++) {

			GameObject obj = NGUITools.AddChild (GridContainer, (GameObject) Resources.Load ("BtnLevelDot"));
			
			// Columns sit at x = -80, 0 and 80, and rows run 65 apart from y = 100. For i = 14
			// this gives x = 80 and y = 100 - 4 * 65 = -160.
			float posX = lineX + (i % 3) * space;
			float posY = lineY - (Mathf.Floor(i/3) * rowSpace);
			
			ori = new Vector3 (posX, posY, 0);
			
			
			obj.transform.localScale = scale;
			obj.transform.localPosition = ori;
			
			obj.transform.GetComponent<BtnDotScript>().level = i;
			// Uses onClick, so OnChooseLevel takes no pressed flag, unlike the onPress handlers in
			// SetLevelSelectionMerged.
			UIEventListener.Get (obj).onClick += OnChooseLevel;
			
			list.Add (obj);
		}
		
	}

	private void OnChooseLevel(GameObject btn){
		BtnDotScript script = btn.transform.GetComponent<BtnDotScript> ();
		if (script.Status == DataConfig.STATUS_INACTIVE) {
			return;
		}

		SoundManager.i.PlaySfx (SoundManager.SfxPlay);

		GamePMNoAd.mode = this.mode;
		GamePMNoAd.pageIndex = this.pageIndex;
		GamePMNoAd.level = script.level;

		Application.LoadLevel ("SceneGamePM");
	}

	private void OnBack(GameObject btn){
		// Slides PageContainer to x = -320 through MainPageScript.
		SoundManager.i.PlaySfx (SoundManager.SfxTap);
		(GameObject.Find ("PageContainer").transform).GetComponent<MainPageScript> ().MoveToX (-320f);
	}




}
