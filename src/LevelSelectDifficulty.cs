/*
 * Number button that stores a difficulty name, the page index DataConfig gives for it, and a
 * level; SetLevel shows the level one-based, so level 0 reads "1", and Awake hides the glow.
 */
using UnityEngine;

public class LevelSelectDifficulty : MonoBehaviour {

	private GameObject TxtLevel;
	private GameObject LabelGlow;
	public int level;
	public int page;
	public string diff;

	void Awake(){
		TxtLevel=this.transform.FindChild("TxtLevel").gameObject;
		LabelGlow=this.transform.FindChild("LabelGlow").gameObject;
		
		LabelGlow.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetLevel(string diffin,int levelin){
		diff=diffin;
		page=DataConfig.i.GetDiffIndex(diff);
		level=levelin;
		
		TxtLevel.transform.GetComponent<UILabel>().text=(level+1)+string.Empty;
	}

	public void Refresh(){
	}
}
