/*
 * Runs a 3x3 number board for NO SWEAT stages. InitStage reads the stage's comma-separated numbers
 * into the nine cells named BtnCell0 to BtnCell8 and sets the move budget. Each CellPressed adds
 * the tapped cell's value to its affected cells, empties the tapped cell and spends a move, then
 * checks for a win or a loss. SetClickTimer clears isClickable, and so do a win and a loss;
 * ResetTimer and InitStage set it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameContainerScript : MonoBehaviour {
	
	/// <summary>
	/// One-based and static; InitStage subtracts 1 to index the level data.
	/// </summary>
	public static int level = 1;
	
	public int moves;
	
	private GameObject btnNext;
	private GameObject btnRefresh;

	void Awake(){
		btnNext = GameObject.Find("btnNext");
		btnRefresh = GameObject.Find("BtnRefresh");
	}
	
	void Start () {
		InitStage ();
	}
	
	void Update () {
		
	}

	void OnEnable(){
		UIEventListener.Get(btnRefresh).onClick += RefreshStage;
		UIEventListener.Get(btnNext).onClick += ToNext;
	}
	
	void OnDisable(){
		UIEventListener.Get(btnRefresh).onClick -= RefreshStage;
		UIEventListener.Get(btnNext).onClick -= ToNext;
	}
	
	private void ToNext(GameObject btn){
		// Stops at the last NO SWEAT stage; with 30 stages, level 30 stays at 30.
		if(level >= DataConfig.i.TotalLevels(DataConfig.DIFF_NOSWEAT))
			return;
		level++;
		InitStage ();
	}

	private void RefreshStage(GameObject btn){
		Debug.Log ("RefreshStage");
		InitStage ();
	}

	public bool isClickable = true;

	/// <summary>
	/// Stage numbers count from 1 over the NO SWEAT boards, which are 3x3.
	/// </summary>
	private void InitStage(){
		LevelData data = DataConfig.i.GetLevelData(DataConfig.MODE_NUMBER, DataConfig.i.GetDiffIndex(DataConfig.DIFF_NOSWEAT), level-1);
		// Splits on the comma character; only the first nine values are read.
		string[] values = data.Sets.Split(","[0]);
		for(int i=0;i<9;i++){
			GetBtnCellScript(i).SetNumber(int.Parse(values[i]));
		}
		moves = data.moves;
		btnNext.SetActive(false);
		isClickable = true;
		UpdateMove();
	}

	private void UpdateMove(){
		GameObject.Find("LabelMoves").transform.GetComponent<UILabel>().text = "Moves : "+moves;
	}
	
	public void CellPressed(int index, int value){
		// the tapped cell has reported, so clicks open again unless the board ends below
		ResetTimer();
		List<int> ary = GetAffection(index);
		foreach(var i in ary){
			Debug.Log ("affected : "+i);
			GetBtnCellScript(i).AddNumber(value);
		}

		Debug.Log ("CellPressed "+index+"/"+value);
		GetBtnCellScript(index).SetNumber(0);
		moves --;
		UpdateMove ();
		// The win check comes before the move count, so clearing the board with the last move
		// counts as a win.
		bool flag = Determine();
		if(flag){
			Win ();
		}else{
			if(moves==0){
				Lose ();
			}
		}
	}

	private void Win(){
		btnNext.SetActive (true);
		isClickable = false;
	}

	private void Lose(){
		isClickable = false;
	}

	private bool Determine(){
		for(int i=0;i<9;i++){
			Debug.Log ("Determine "+i+"/"+GetBtnCellScript(i).number);
			if(GetBtnCellScript(i).number!=0)
				return false;
		}
		return true;
	}

	private List<int> GetAffection(int index){
		return ZeroUtil.GetAffected(index, 3, 3);
	}

	private BtnCell GetBtnCellScript(int index){
		return GameObject.Find("BtnCell"+index).transform.GetComponent<BtnCell>();
	}

	public void SetClickTimer(){
		isClickable = false;
	}
	
	private void ResetTimer(){
		isClickable = true;
	}

	public void showAffection(int index, Color color){
		
		List<int> ary = GetAffection(index);
		foreach(var i in ary){
			Debug.Log ("affected : "+i);
			GetBtnCellScript(i).Effected(color);
		}
	}
}
