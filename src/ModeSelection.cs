/*
 * Builds the set-selection screen: eight set buttons for each of two modes, laid out as two grids
 * of two columns and four rows. The back button slides the page container to the main page.
 * Tapping an active set slides it to the level page and tells SetRenderer which mode and set to
 * show.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModeSelection : MonoBehaviour {

	GameObject btnBack;
	
	List<GameObject> btnList;

	void Awake(){
		btnBack = this.gameObject.transform.FindChild("btnBack").gameObject;


	}

	void OnEnable(){
		UIEventListener.Get(btnBack).onClick +=OnNavigateBack;
	}
	void OnDisable(){
		UIEventListener.Get(btnBack).onClick -=OnNavigateBack;
	}

	// Use this for initialization
	void Start () {
		RenderLevel ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RenderLevel(){
		btnList = new List<GameObject>();
		// Number-mode buttons fill columns at x = -102 and -49, with rows stepping down 53 from y
		// = 27, so button 5 sits at (-49, -79).
		float initX=-48f-54f;
		float initY=27;
		float space=53;
		GameObject btnContainer = this.gameObject.transform.FindChild("levelContainer").gameObject;
		Vector3 theScale=new Vector3(1,1,1);
		Vector3 newPos=Vector3.zero;

		string mode = DataConfig.MODE_NUMBER;
		for(int n=0;n < 8; n++){
			GameObject btn = (GameObject)NGUITools.AddChild(btnContainer, (GameObject)Resources.Load("BtnSetSelect"));
			
			btn.transform.GetComponent<SetSelectButton>().SetButton(mode,n);
			btn.transform.localScale=theScale;
			float x = initX+(space*(n%2));
			float y = initY-(space*Mathf.Floor(n/2));
			newPos=new Vector3(x,y,0);
			btn.transform.localPosition=newPos;
			UIEventListener.Get(btn).onClick+=OnChooseSet;
			btnList.Add(btn);
		}
		
		// PM-mode columns mirror them at x = 49 and 102.
		initX=102-space;

		mode = DataConfig.MODE_PM;
		for(int n=0;n < 8; n++){
		GameObject btn = (GameObject)NGUITools.AddChild(btnContainer, (GameObject)Resources.Load("BtnSetSelect"));
			
			btn.transform.GetComponent<SetSelectButton>().SetButton(mode,n);
			btn.transform.localScale=theScale;
			float x = initX+(space*(n%2));
			float y = initY-(space*Mathf.Floor(n/2));
			newPos=new Vector3(x,y,0);
			btn.transform.localPosition=newPos;
			UIEventListener.Get(btn).onClick+=OnChooseSet;
			btnList.Add(btn);
		}
	}

	void OnNavigateBack(GameObject btn){
		SoundManager.i.PlaySfx(SoundManager.SfxTap);
		
		// x = 0 is the PAGE_MAIN rest position in MainPageScript.
		GameObject.Find("PageContainer").transform.GetComponent<MainPageScript>().MoveToX(0);
	}

	void OnChooseSet(GameObject btn){
		// Inactive set buttons ignore taps and play no sound.
		if(!btn.transform.GetComponent<SetSelectButton>().IsActive)return;
		
		SoundManager.i.PlaySfx(SoundManager.SfxTap);
		
		SetSelectButton setSelectButton = btn.transform.GetComponent<SetSelectButton>();

		setSelectButton.Tap();

		string mode = setSelectButton.mode;
		int pageIndex = setSelectButton.pageIndex;
		
		// -640 is the PAGE_LEVEL2 position; SetRenderer then shows the chosen mode and set.
		GameObject.Find("PageContainer").transform.GetComponent<MainPageScript>().MoveToX(-640);
		GameObject.Find("ContainerLevel").transform.GetComponent<SetRenderer>().SetPage(mode,pageIndex);
	}
}
