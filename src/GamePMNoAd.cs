/*
 * Runs one puzzle board of up to 36 pooled cells: it lays out a level's comma-separated start
 * values, handles taps that clear a cell and add its value to neighbouring cells, and detects a
 * solved board, a used-up move budget, or a board where only one sign remains. The level to play
 * comes in through static fields (mode, pageIndex, level, difficulty); Render shows a title and
 * after a delay calls RenderCell to build the board. Each tap is recorded in tapIndexList behind a
 * cursor, and undo and redo rebuild the board by replaying the taps before the cursor on a copy of
 * the start values. Tutorial data, fetched per move count, limits clickable cells and drives text
 * and hints, and completion saves progress, sends analytics and leads to the next level or back to
 * the level list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePMNoAd : MonoBehaviour {
	
	/// <summary>
	/// Board states held in gameStatus; only STATUS_PLAYING lets taps through, and SetGameStatus
	/// dims or undims active cells when the status changes.
	/// </summary>
	public const string STATUS_NOPOSSIBLEMOVE = "STATUS_NOPOSSIBLEMOVE";
	public const string STATUS_OUTOFMOVES = "STATUS_OUTOFMOVES";
	public const string STATUS_PLAYING = "STATUS_PLAYING";
	public const string STATUS_WRONG = "STATUS_WRONG";
	public const string STATUS_NULL = "STATUS_NULL";
	
	/// <summary>
	/// Values of EndCondition, chosen in ShowComplete when the last level of a difficulty is
	/// finished; they pick the message in ShowEndSetMessage and where ReturnToList opens the level
	/// list.
	/// </summary>
	public const string END_ALL = "END_ALL";
	public const string END_SET = "END_SET";
	public const string END_SET_UNLOCK = "END_SET_UNLOCK";
	public const string END_IMPOSSIBLE_UNLOCK = "END_IMPOSSIBLE_UNLOCK";
	
	/// <summary>
	/// Alpha of a disabled Undo or Redo button; OnBtnClick compares button alpha against it to
	/// decide whether the button works, and it is also the base delay in seconds before functions
	/// are re-enabled after a tap.
	/// </summary>
	private const float disableAlpha = 0.3f;
	/// <summary>
	/// Static level selection read by Render and RenderCell; being static, it survives scene loads.
	/// </summary>
	public static string mode = DataConfig.MODE_NUMBER;
	
	TutorialData tutorialData;
	UILabel TutorialText;
	UILabel TextWrong;
	
	GameObject btnClose;
	GameObject btnRestart;
	GameObject btnUndo;
	GameObject btnRedo;
	
	GameObject CellContainer;
	
	LevelData data;
	
	/// <summary>
	/// allCellList is the full pool of 36 cells; cellList holds only the cells of the current level
	/// in layout order, so a cell's position in it equals its index.
	/// </summary>
	List<GameObject> allCellList = new List<GameObject>();
	List<GameObject> cellList = new List<GameObject>();
	
	/// <summary>
	/// Tap history: tapIndexList holds tapped cell indices, tapListIndex counts how many of them
	/// are currently applied, and originValueList keeps the level's start values for replay.
	/// </summary>
	List<int> tapIndexList = new List<int>();
	List<int> tapValueList = new List<int>();
	List<string> originValueList = new List<string>();
	
	/// <summary>
	/// Counts applied taps, including a rejected tutorial tap; data.moves minus this is the
	/// remaining budget shown in Update.
	/// </summary>
	int moves;
	int tapListIndex;
	
	UILabel TxtMoves;
	UILabel TxtLevel;
	GameObject btnShare;
	GameObject btnContinue;
	GameObject TxtComplete;
	GameObject TxtCompleteContainer;
	/// <summary>
	/// Seconds during which cell taps and Restart, Undo and Redo presses are ignored; Update counts
	/// it down to zero.
	/// </summary>
	float TapDelay;
	
	public static bool isLoaded = false;
	
	/// <summary>
	/// Multiplier for the lock time after a tap; UpdateTutorial resets it to 1 and replaces it from
	/// tutorial data.
	/// </summary>
	public static float AnimSpeedRate = 1f;
	/// <summary>
	/// Set to false once the board is solved, which stops cell taps until RenderCell sets it again.
	/// </summary>
	bool IsPlaying = true;
	
	string zoneId = "rewardedVideoZone";
	
	/// <summary>
	/// elapsed is the seconds since the board was rendered, reported with each result; restartCount
	/// counts restarts of the current level and is reset when Continue moves to a new level.
	/// </summary>
	float elapsed;
	int restartCount;
	
	GameObject AdContainer;
	
	GameObject btnAdYes;
	GameObject btnAdNo;
	
	System.Collections.Hashtable TutoriaSets = new System.Collections.Hashtable();
	
	int currentTutorialStep;
	
	GameObject cellSelected;
	GameObject IconContainer;
	
	string gameStatus = STATUS_PLAYING;
	
	string ColorActive = string.Empty;
	/// <summary>
	/// Stays empty except after finishing the last level of a difficulty; while set, UpdateTutorial
	/// leaves the end message in TutorialText.
	/// </summary>
	string EndCondition = string.Empty;

	/// <summary>
	/// isGameEnd is true after ValidateComplete finds a solved board; EnableFunction is false for a
	/// short time after each tap and blocks Restart, Undo and Redo.
	/// </summary>
	bool isGameEnd = false;
	bool EnableFunction = true;

	GameObject TxtIntroLevel;
	
	GameObject MoveIndicator;
	string ColorText;
	string ColorTextO;

	public static bool IsAddictive = false;

	/// <summary>
	/// True while the first-level intro is shown, so Continue starts the board instead of going to
	/// the next level.
	/// </summary>
	bool IsFirstGame = true;
	public static string difficulty = DataConfig.DIFF_NOSWEAT;
	
	public static int pageIndex = 0;
	public static int level = 10;
	public static bool isTutorial = false;

	/// <summary>
	/// Finds UI children by exact name; a missing child makes FindChild return null and the
	/// following member access throws. MoveIndicator is looked up with GameObject.Find, which only
	/// finds active objects, so it must be active when this runs and is hidden right after.
	/// </summary>
	void Awake() {
		ZeroUtil.Reset();
		DataConfig.i.Start();
		
		btnClose = base.gameObject.transform.FindChild("btnClose").gameObject;	
		btnRestart = base.gameObject.transform.FindChild("btnRestart").gameObject;
		btnUndo = base.gameObject.transform.FindChild("btnUndo").gameObject;
		btnRedo = base.gameObject.transform.FindChild("btnRedo").gameObject;

		TxtMoves = base.gameObject.transform.FindChild("TxtMoves").GetComponent<UILabel>();
		
		CellContainer = base.gameObject.transform.FindChild("CellContainer").gameObject;
		
		btnContinue = base.gameObject.transform.FindChild("btnStart").gameObject;
		TxtComplete = base.gameObject.transform.FindChild("TxtCompleteContainer").FindChild("TxtComplete").gameObject;
		TxtCompleteContainer = base.gameObject.transform.FindChild("TxtCompleteContainer").gameObject;
		TxtCompleteContainer.SetActive(false);
		
		TutorialText = base.gameObject.transform.FindChild("TutorialText").GetComponent<UILabel>();
		TextWrong = base.gameObject.transform.FindChild("TextWrong").GetComponent<UILabel>();
		TextWrong.enabled = false;
		
		IconContainer = base.gameObject.transform.FindChild("TutorialText").FindChild("IconContainer").gameObject;
		
		TxtIntroLevel = base.gameObject.transform.FindChild("TxtIntroLevel").gameObject;
		
		MoveIndicator = GameObject.Find("MoveIndicator");
		MoveIndicator.SetActive(false);

		btnShare = base.transform.FindChild("btnShare").gameObject;
		btnShare.SetActive(false);
		
		TxtLevel = base.gameObject.transform.FindChild("TxtLevel").GetComponent<UILabel>();
		
		btnContinue.SetActive(false);
		TxtMoves.enabled = false;
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so each enable cycle leaves one
	/// subscription per button.
	/// </summary>
	void OnEnable() {
		UIEventListener.Get(btnClose).onPress += OnBtnClick;
		UIEventListener.Get(btnRestart).onPress += OnBtnClick;
		UIEventListener.Get(btnUndo).onPress += OnBtnClick;
		UIEventListener.Get(btnRedo).onPress += OnBtnClick;
		UIEventListener.Get(btnContinue).onPress += OnBtnClick;
		UIEventListener.Get(btnShare).onPress += OnBtnClick;
	}
	
	void OnDisable() {
		UIEventListener.Get(btnClose).onPress -= OnBtnClick;
		UIEventListener.Get(btnRestart).onPress -= OnBtnClick;
		UIEventListener.Get(btnUndo).onPress -= OnBtnClick;
		UIEventListener.Get(btnRedo).onPress -= OnBtnClick;
		UIEventListener.Get(btnContinue).onPress -= OnBtnClick;
		UIEventListener.Get(btnShare).onPress -= OnBtnClick;
	}

	// Use this for initialization
	void Start () {
		// Cells are built in Start, after Awake has found CellContainer.
		InitCells();
	}
	
	/// <summary>
	/// Reuses the cells kept by DataConfig, so the shared list must hold at least 36 entries; each
	/// is reparented under this board, given the current mode, hooked to OnShowGuide and hidden
	/// until RenderCell places it. RemoveCells undoes the handler and the parenting.
	/// </summary>
	void RetrieveCachedCells() {
		Vector3 v = new Vector3(1, 1, 1);

		allCellList = DataConfig.i.allCellList;

		for (int ind=0;ind<36;ind++) {

			GameObject go = allCellList[ind];
			CellPMScript cpscript = (CellPMScript)go.transform.GetComponent("CellPMScript");
			cpscript.SetMode(mode);

			go.transform.parent = CellContainer.transform;
			
			UIEventListener.Get(go).onPress += OnShowGuide;

			go.transform.localScale = v;
			cpscript.SetMode(mode);

			go.SetActive(false);
		}
	}

	void InitCells() {
		ColorActive = DataConfig.i.GetHexColor(mode, DataConfig.COLOR_POS);
		Vector3 v = new Vector3(1, 1, 1);
		
		allCellList = new List<GameObject>();
		int r = 0, c = 0;
		if (DataConfig.isCellCached) {
			RetrieveCachedCells();
		}
		else {

			// Each new cell gets its pool index 0 to 35 here; RenderCell later sets it again to
			// its layout position.
			for (int i=0;i<36;i++) {
	
				GameObject go = NGUITools.AddChild(CellContainer, (GameObject)Resources.Load("CellPM"));
				go.SetActive(true);
			
				UIEventListener.Get(go).onPress += OnShowGuide;
	
				((CellPMScript)go.transform.GetComponent("CellPMScript")).index = i;
			
				go.SetActive(false);
	
				allCellList.Add(go);
			}
		}
		btnClose.transform.FindChild("closex").GetComponent<UISprite>().color = ZeroUtil.HexToColor(ColorActive);
		
		// In addictive mode the board is not started here; Reset and Render are public for that
		// case.
		if (!IsAddictive) {
			Reset();
			Render();
		}

		isLoaded = true;
	}
	/// <summary>
	/// Refreshes the moves label every frame from gameStatus; with data.moves 5 and 2 taps made it
	/// shows MOVES - 3, and it shows nothing once the count reaches 0.
	/// </summary>
	void Update() {

		// Counts the tap lock down and clamps it at 0, so the > 0 checks elsewhere end cleanly.
		if (TapDelay > 0) {
			TapDelay -= Time.deltaTime;
		}
		else {
			TapDelay = 0;
		}


		
		// Nothing to show before RenderCell loads level data.
		if (data == null) return;

		if (isTutorial) {
			TxtMoves.text = ZeroUtil.GetWhiteZero("TUTORIAL");
		}
		else if (gameStatus == STATUS_PLAYING) {
			int m = data.moves-moves;
			if (m == 0) {
				TxtMoves.text = string.Empty;
			}
				
			else TxtMoves.text = ZeroUtil.GetColorText("MOVES - "+m, ColorText, ColorTextO);
				
			if (IsPlaying) ShowLevel();
		}
		else if (gameStatus == STATUS_NOPOSSIBLEMOVE) {
			TxtMoves.text = ZeroUtil.GetColorText("NO POSSIBLE MOVES!", ColorText, ColorTextO);
		}
		else if (gameStatus == STATUS_OUTOFMOVES) {
			TxtMoves.text = ZeroUtil.GetColorText("OUT OF MOVES", ColorText, ColorTextO);
		}
		

		elapsed+=Time.deltaTime;
	}
	void OnDestroy() {
		RemoveCells();
	}

	/// <summary>
	/// Unhooks and hides every pooled cell. Cached cells are first moved under the cache root, so
	/// destroying this board, which destroys its children, leaves them for the next board.
	/// </summary>
	void RemoveCells() {
		foreach (GameObject go in allCellList) {
			UIEventListener.Get(go).onPress -= OnShowGuide;
			go.SetActive(false);
			if (DataConfig.isCellCached) {
				GameObject uiroot = GameObject.Find("UI RootforCache");
				if (uiroot != null) go.transform.SetParent(uiroot.transform);
			}
		}
	}
	

	/// <summary>
	/// Clears the board and all end-of-level UI, then shows the first-level intro or the difficulty
	/// title with level+1 (level 0 shows 1). It then calls RenderCell after 1.2 s, which is the
	/// title's 0.7 s delay plus its 0.5 s fade.
	/// </summary>
	void Render(bool isNew) {
		
		SetColors();
		IsFirstGame = false;
		TextWrong.enabled = false;
		RemoveCurrentIcon();
		MoveIndicator.SetActive(false);
		// All 36 pool cells are reset and hidden, not only the previous level's, so a smaller
		// level leaves no old cells visible.
		for (int i=0;i<allCellList.Count;i++) {
			GameObject c = allCellList[i];
			CellPMScript cpscript = (CellPMScript)c.transform.GetComponent("CellPMScript");
			cpscript.UpdateDiff(difficulty);
			cpscript.numValue = 0;
			cpscript.StopDisappear();
			c.SetActive(false);
		}
		SetGameStatus(STATUS_PLAYING);
		EndCondition = string.Empty;

		
		TxtCompleteContainer.SetActive(false);
		btnShare.SetActive(false);

		TutorialText.text = string.Empty;
		TxtMoves.enabled = false;
		btnContinue.SetActive(false);
		btnUndo.SetActive(false);
		btnRedo.SetActive(false);

		// Page 0 level 0 replaces the title with the intro text and waits for Continue, which
		// calls RenderCell itself.
		if (pageIndex == 0 && level == 0) {
			IsFirstGame = true;
			ShowIntro();
			return;
		}
		
		string T = "["+ColorActive+"]";
		
		T = ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(difficulty), ColorText, ColorTextO);
		T += "\n\n["+ColorText+"]"+(level+1)+"[-]\n";
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).fontSize = 26;
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).text = T;
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).alpha = 1f;
		TxtIntroLevel.transform.localScale = new Vector3(1, 1, 1); 
		TweenAlpha.Begin(TxtIntroLevel, 0.5f, 0f).delay = 0.7f;
		TweenScale.Begin(TxtIntroLevel, 0.5f, new Vector3(1.2f, 1.2f, 1.0f)).delay = 0.7f;

		Invoke("RenderCell", 1.2f);	
	}

	/// <summary>
	/// Fades the intro text in over 2 s and shows Continue after 4 s.
	/// </summary>
	void ShowIntro() {
		string T = "["+ColorActive+"]";
		T += "THE OBJECT OF THE\nGAME IS TO FILL THE\nBOARD WITH [-]O["+ColorActive+"]'s[-]";
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).fontSize = 18;
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).text = T;
		(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).alpha = 0f;
		TweenAlpha.Begin(TxtIntroLevel, 2.0f, 1f).delay = 0f;

		Invoke("ShowFirstStart", 4f);
	}

	void ShowFirstStart() {
		btnContinue.SetActive(true);
	}

	/// <summary>
	/// Clears end state and the move count; the tap history is rebuilt separately by RenderCell.
	/// </summary>
	public void Reset() {
		ColorActive = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_POS);
		isGameEnd = false;
		EndCondition = string.Empty;
		moves = 0;
	}
	
	void ShowLevel() {
		string T = ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(difficulty), ColorText, ColorTextO)+"[" + ColorTextO + "] - " + (level+1) + "[-]";


		TxtLevel.text = T;
	}

	/// <summary>
	/// Public entry that re-enables functions, clears the level label and starts the title
	/// sequence.
	/// </summary>
	public void Render() {
		EnableFunction = true;
		TxtLevel.text = string.Empty;
		Render(false);
	}
	/// <summary>
	/// Builds the board for the current mode, pageIndex and level. Status is STATUS_NULL during
	/// layout, and AppearCells sets STATUS_PLAYING 0.01 s later, so taps in between are ignored.
	/// Values come from data.Sets split on commas, and entry i goes to pool cell i, so a level can
	/// use at most 36 entries.
	/// </summary>
	void RenderCell() {

		SetGameStatus(STATUS_NULL);
		ShowLevel();


		isGameEnd = false;
		IsPlaying = true;
		
		TextWrong.enabled = false;
		
		data = DataConfig.i.GetLevelData(mode, pageIndex, level);

		TxtCompleteContainer.SetActive(false);
		btnShare.SetActive(false);

		btnContinue.SetActive(false);
		TxtMoves.enabled = true;
		moves = 0;
		
		btnUndo.SetActive(true);
		btnRedo.SetActive(true);
		
		// A new level or restart starts with an empty history and a fresh record of start values.
		originValueList = new List<string>();

		tapIndexList = new List<int>();
		tapValueList = new List<int>();
		tapListIndex = 0;

		List<string> list = new List<string>();
		list.AddRange(data.Sets.Split(","[0]));

		int x=0;
		int y=0;
		Vector3 v = new Vector3(1, 1, 1);


		// Cells are 50 units apart and centred: with 4 columns offsetX is -75, giving x positions
		// -75, -25, 25 and 75; with 3 rows offsetY is 50, giving 50, 0 and -50 from top to bottom.
		float scale = 50;
		float offsetX = -((data.cols-1)*50/2f);
		float offsetY = ((data.rows-1)*50/2f);
		for (int i=0;i<allCellList.Count;i++) {

			GameObject c = allCellList[i];
			CellPMScript cpscript = (CellPMScript)c.transform.GetComponent("CellPMScript");
			cpscript.SetMode(mode);
			cpscript.StopDisappear();
			cpscript.IsActive = false;
			
			cpscript.SetClickMe(false);
			cpscript.Clickable = true;
			
			c.SetActive(false);
		}

		Debug.Log("RenderCell");cellList = new List<GameObject>();
		for (int i=0;i<list.Count;i++) {

			// Row-major layout: with 4 columns, entry 5 lands at column 1, row 1.
			x = IndX(i, data.cols);
			y = IndY(i, data.cols);
			
			string val = list[i];
			GameObject c = allCellList[i];
			CellPMScript cpscript = (CellPMScript)c.transform.GetComponent("CellPMScript");
			cpscript.SetResetValueExe(val);

			float posx = offsetX + x*scale;
			float posy = offsetY - y*scale;
			
			c.transform.localScale = v;
			c.transform.localPosition = new Vector3(posx, posy, 0);

			originValueList.Add(val);
			// Index becomes the layout position, so GetCellByIndex and ZeroUtil.GetAffected agree
			// with positions in the value lists.
			cpscript.index = i;
			cellList.Add(c);
		}
        
		Invoke("AppearCells", 0.01f);

		ZeroAnalytics.StartLevel(pageIndex, level);
		elapsed = 0;

		currentTutorialStep = 0;

		IsPlaying = true;

		string color = DataConfig.i.GetHexColor(mode, DataConfig.COLOR_POS);

		ShowLevel();
		// Loads the tutorial state for move 0 and sets button alphas for an empty history.
		UpdateTutorial();
		UpdateReUnDo();
	}

	void AppearCells() {
		SetGameStatus(STATUS_PLAYING);
	}
	
	/// <summary>
	/// Linear search of the current level's cells by index; returns null if the index is not on the
	/// board.
	/// </summary>
	GameObject GetCellByIndex(int index) {
		foreach (GameObject go in cellList) {
			if (((CellPMScript)go.transform.GetComponent("CellPMScript")).index == index) return go;
		}
		return null;
	}
	
	void OnHideGuide(GameObject btn) {
		SetGuide(null);
	}
	void OnDragOverCell(GameObject btn) {
		
		if (!IsPlaying) return;
		if (gameStatus != STATUS_PLAYING) return;
		SetGuide(btn);
	}
	
	void SetGuide() {
		SetGuide(null);
	}
	/// <summary>
	/// Turns the guide off on every cell and, if the given cell is active, turns it on for that
	/// cell and remembers it.
	/// </summary>
	void SetGuide(GameObject cell) {
		CellContainer.BroadcastMessage("OffGuide");
		if (cell != null) {
			if (((CellPMScript)cell.transform.GetComponent("CellPMScript")).IsActive) {
				((CellPMScript)cell.transform.GetComponent("CellPMScript")).SetGuide(true);
				cellSelected = cell;
			}
		}
		else {
		}
	}
	
	/// <summary>
	/// Press handler for every cell; only press-down acts, and only while the board is in play.
	/// </summary>
	void OnShowGuide(GameObject btn, bool pressed) {
		if (!IsPlaying) return;

		if (pressed) {
			if (gameStatus != STATUS_PLAYING) return;
			OnSelectDot(btn);
		}
		else {
		}
	}

	/// <summary>
	/// Applies one tap. TapDelay is set before the other checks, so even a rejected tap blocks taps
	/// for 0.2 s, and a cell with value 0 is ignored. In modes other than MODE_PM, the tapped value
	/// r is added to each cell from ZeroUtil.GetAffected and the tapped cell becomes 0: tapping a 3
	/// next to -1 and 2 leaves those cells at 2 and 5.
	/// </summary>
	void OnSelectDot(GameObject btn) {
		if (TapDelay > 0) return;
		TapDelay = 0.2f;
		if (gameStatus != STATUS_PLAYING) return;
		
		if (!IsPlaying) return;
		
		if (!((CellPMScript)btn.transform.GetComponent("CellPMScript")).IsActive) return;
		if (!((CellPMScript)btn.transform.GetComponent("CellPMScript")).Clickable) return;
		((CellPMScript)btn.transform.GetComponent("CellPMScript")).SetClickMe(false);

		int r = ((CellPMScript)btn.transform.GetComponent("CellPMScript")).numValue;
		if (r == 0) return;

		SoundManager.i.PlaySfx(SoundManager.SfxTap);

		int ind = ((CellPMScript)btn.transform.GetComponent("CellPMScript")).index;
		
		// With the cursor at the end of history the tap is appended; otherwise the undone taps
		// after the cursor are dropped first. With history 3, 7, 9 and two undos the cursor is 1,
		// and a tap on 5 leaves 3, 5 with nothing to redo.
		if (tapListIndex == tapIndexList.Count) {
			tapListIndex++;
			tapIndexList.Add(ind);
		}
		else {
			tapIndexList = tapIndexList.GetRange(0, tapListIndex);
			tapIndexList.Add(ind);
			tapListIndex = tapIndexList.Count;
		}

		HintOffAdd();

		int c = 0;
		int d= 0;
		
		CancelInvoke("ReenableFunction");
		((CellPMScript)btn.transform.GetComponent("CellPMScript")).Tap();
		CellContainer.BroadcastMessage("HintOff");
		CellContainer.BroadcastMessage("RemoveClickMe");

		if (mode != DataConfig.MODE_PM) {

			GameObject o;
			List<int> affectedIndexList = ZeroUtil.GetAffected(ind, data.rows, data.cols);
			List<string> positionList = new List<string>();

			((CellPMScript)btn.transform.GetComponent("CellPMScript")).SetNum("0");

			for (int i=0;i<affectedIndexList.Count;i++) {

				o = GetCellByIndex(affectedIndexList[i]);
				((CellPMScript)o.transform.GetComponent("CellPMScript")).AddNumber(r);
				((CellPMScript)o.transform.GetComponent("CellPMScript")).HintOff();

				((CellPMScript)o.transform.GetComponent("CellPMScript")).StartWaveEffect();
				// Arrow positions are collected only for affected cells whose objects are active.
				if (o.activeSelf) {
					string p = ZeroUtil.ValidateGuide(ind, affectedIndexList[i], data.cols, data.rows);
					positionList.Add(p);
				}
			}
			// Arrows are shown only on the first eight levels of page 0.
			if (pageIndex == 0 && level < 8) {
				((CellPMScript)btn.transform.GetComponent("CellPMScript")).ShowArrow(positionList, r);
			}
		}

		// A tutorial step with correctIndex rejects any other cell. The tap still counts as a move
		// and stays in history so Undo can remove it, and gameStatus is set to STATUS_WRONG
		// directly, not through SetGameStatus. Taps stay blocked until Undo, Redo or Restart runs
		// ValidateComplete.
		if (tutorialData != null) {
			if (tutorialData.correctIndex != null) {
				if (tutorialData.correctIndex.IndexOf(ind) == -1) {
					moves++;
			     	gameStatus = STATUS_WRONG;
					TextWrong.enabled = true;
					TextWrong.text = "["+ColorActive+"]WHOOPS! NOT THAT ONE.\nTAP UND[-]O";
					UpdateReUnDo();
					EnableFunction = false;

					// Functions stay disabled for 0.3 s plus the arrow duration, both scaled by
					// AnimSpeedRate.
					Invoke("ReenableFunction", disableAlpha * AnimSpeedRate + CellPMScript.durationArrow * AnimSpeedRate);
					CellContainer.BroadcastMessage("HintOff");
					CellContainer.BroadcastMessage("RemoveClickMe");
					return;
				}
			}
		}

		CellContainer.BroadcastMessage("HintOff");
		CellContainer.BroadcastMessage("RemoveClickMe");

		// The move is counted before validation, so the out-of-moves check uses the new total and
		// UpdateTutorial fetches the step for it.
		moves++;
		ValidateComplete();
		cellSelected = null;
		UpdateTutorial();
		UpdateReUnDo();

		EnableFunction = false;
		Invoke("ReenableFunction", disableAlpha * AnimSpeedRate + CellPMScript.durationArrow * AnimSpeedRate);
		
	}

	void ReenableFunction() {
		EnableFunction = true;	
	}
	

	
	/// <summary>
	/// Checks the board after any change and first returns the status to STATUS_PLAYING. Active,
	/// enabled cells with value 0 are collected, and any nonzero cell clears flag and is counted by
	/// sign. In MODE_PM every cell is skipped, so flag stays true and the board counts as solved
	/// with no zero cells to animate.
	/// </summary>
	void ValidateComplete() {

		SetGameStatus(STATUS_PLAYING);

		bool flag = true;
		List<GameObject> zeroList = new List<GameObject>();
		int plusCount = 0;
		int minusCount = 0;
		
		foreach (GameObject go in cellList) {
			if (!((CellPMScript)go.transform.GetComponent("CellPMScript")).IsActive) continue;
			if (!((CellPMScript)go.transform.GetComponent("CellPMScript")).enabled) continue;
			CellPMScript cellPMScript = (CellPMScript)go.transform.GetComponent("CellPMScript");
			if (mode == DataConfig.MODE_PM) continue;
			
			if (cellPMScript.numValue == 0) {
				zeroList.Add(go);
				continue;
			}
			
			flag = false;
			if (cellPMScript.numValue > 0) {
				plusCount++;
			}
			else if (cellPMScript.numValue < 0) {
				minusCount++;
			}
			
			
		}
		isGameEnd = flag;
		TextWrong.enabled = false;
		if (flag) {
			ShowComplete(zeroList, GetRandomCompleteIndex());
		}
		else {
			if (tutorialData != null && tutorialData.showWrong) {
				// On a tutorial step that shows errors, running out of moves shows the whoops
				// message and makes every visible cell unclickable.
				if (data.moves - moves <= 0) {

					TextWrong.enabled = true;
					string color = DataConfig.i.GetHexColor(mode, DataConfig.COLOR_POS);
					TextWrong.text = "["+ColorActive+"]WHOOPS! NOT THAT ONE.\nTAP UND[-]O";

					UpdateAllCellActive(false);

				}

			}

			// Out of moves is checked first. Otherwise a board of more than one cell whose
			// remaining nonzero values share a sign, such as 2 and 3, has no possible move.
			if (moves == data.moves) {
				SetGameStatus(STATUS_OUTOFMOVES);
				endGame();
			}
			else if (cellList.Count > 1) {
				if (plusCount == 0 || minusCount == 0) {
					SetGameStatus(STATUS_NOPOSSIBLEMOVE);
					endGame();
				}
			}
		}
	}
	/// <summary>
	/// Does nothing when the status is unchanged; otherwise it calls Dim(false) on active cells
	/// when leaving play and Dim(true) when returning to it.
	/// </summary>
	void SetGameStatus(string value) {
		if (gameStatus == value) return;
		gameStatus = value;
		if (gameStatus != STATUS_PLAYING) {
			for (int i=0;i<cellList.Count;i++) {
				CellPMScript cpscript = (CellPMScript)cellList[i].transform.GetComponent("CellPMScript");
				if (cpscript.IsActive) {
					cpscript.Dim(false);	
				}
				else {
				}
			}
		}
		else {
			for (int i=0;i<cellList.Count;i++) {
				CellPMScript cpscript = (CellPMScript)cellList[i].transform.GetComponent("CellPMScript");
				if (cpscript.IsActive) {
					cpscript.Dim(true);
				}
				else {
				}
			}
		}
	}
	
	void endGame() {
	}
	
	void ShowAllComplete() {
		TutorialText.text = ZeroUtil.GetColorText("CONGRATULATION!\n\nYOU COMPLETED ALL PUZZLES!", ColorText, ColorTextO);
	}
	
	/// <summary>
	/// Brings back the Restart button that ShowComplete hides.
	/// </summary>
	void RetrieveRestart() {
		btnRestart.SetActive(true);
	}
	
	/// <summary>
	/// Ends the level; the spriteName argument is replaced by ZeroUtil.GetRandomGoodJob. delayBase
	/// starts at 0.6 times AnimSpeedRate, so at rate 1 taps are locked and Restart hidden for 2.9
	/// s. Page 0 levels 0 and 1 later raise delayBase to 4 or 2, which delays the zero-cell
	/// animation, the message and Continue, for example Continue at 6.3 s on level 0.
	/// </summary>
	void ShowComplete(List<GameObject> zeroList, string spriteName) {
		IsPlaying = false;
		
		TxtLevel.text = string.Empty;
		TxtMoves.enabled = false;
		
		spriteName = ZeroUtil.GetRandomGoodJob();
		
		Vector3 cv = new Vector3(1.4f, 1.4f, 1.0f);

		SoundManager.i.PlaySfx(SoundManager.SfxComplete);
		
		Debug.Log("ShowComplete 0 ");
		float delayBase = .6f;
		delayBase = .6f * AnimSpeedRate;
		TapDelay = 3.5f + delayBase-1.2f;
		btnRestart.SetActive(false);
		Invoke("RetrieveRestart", 3.5f + delayBase-1.2f);


		if (pageIndex == 0) {

			if (level == 0) {

				delayBase = 4f;
			}
			else if (level == 1) {

				delayBase = 2f;
			}
		}

		Debug.Log("ShowComplete 1 " + delayBase);
		// Zero cells vanish 0.08 s apart: five cells with delayBase 0.6 start at 0.6, 0.68, 0.76,
		// 0.84 and 0.92 s.
		for (int i=0;i<zeroList.Count;i++) {
			
			GameObject o = zeroList[i];
			
			float delay = 0.08f * i + delayBase;

			(o.transform.GetComponent("CellPMScript") as CellPMScript).DisappearZero(delay);
		}
		
		Debug.Log("ShowComplete 2 ");
		string color = ColorActive;
		
		
		ShowGoodJob(spriteName, delayBase);


		Debug.Log("ShowComplete 4");
		(btnContinue.transform.GetComponent ("UISprite") as UISprite).alpha = 0;
		Invoke("ShowContinue", 3.5f + delayBase-1.2f);

		// ShowFirstReact only writes text on page 0 level 0.
		if (pageIndex == 0) {
			if (level == 0) Invoke("ShowFirstReact", delayBase);
			if (level == 7) Invoke("ShowFirstReact", delayBase);
		}

		Debug.Log("ShowComplete 5");
		
		// Only the last level of the difficulty gets an end condition: END_SET by default, END_ALL
		// on page 3, and an unlock condition on page 2 or 0 when the next set is not yet active.
		// It is decided before SaveFinished records this level.
		EndCondition = string.Empty;
		int TotalLevels = DataConfig.i.TotalLevels(difficulty);
		if (level == TotalLevels-1) {
			EndCondition = END_SET;
			if (pageIndex == 3) {
				EndCondition = END_ALL;
			}
			else if (pageIndex == 2) {
				if (!ZeroUserData.i.IsSetActive(mode, 3)) {
					EndCondition = END_IMPOSSIBLE_UNLOCK;
				}
			}
			else if (pageIndex == 0) {
				if (!ZeroUserData.i.IsSetActive(mode, 1)) {
					EndCondition = END_SET_UNLOCK;
				}
			}
		}

		ZeroUserData.i.SaveFinished(mode, pageIndex, level);
		ZeroUtil.LogResult(pageIndex, level, mode, "COMP", Mathf.FloorToInt(elapsed), moves);

		btnUndo.SetActive(false);
		btnRedo.SetActive(false);

		// Elapsed time floored to hundredths, so 12.3456 becomes 12.34.
		float parsedElapsed = Mathf.Floor(elapsed*100);
		parsedElapsed = parsedElapsed/100;
			
		if (isTutorial) {
			ZeroAnalytics.FinishTutorial(mode);
		}
		else ZeroAnalytics.SendLevelEvent(ZeroAnalytics.LevelFinished, pageIndex, level, mode, parsedElapsed, moves, restartCount);
		
		if (EndCondition != string.Empty) {
			Invoke("ShowEndSetMessage", 0.1f);
		}
	}
	
	/// <summary>
	/// Fades the message container in from alpha 0 after 0.8 s plus the given delay; the local
	/// ColorText holds the coloured message and hides the field of the same name.
	/// </summary>
	void ShowGoodJob(string spriteName, float delatBase) {
		string ColorText = ZeroUtil.GetColorText(spriteName, this.ColorText, this.ColorTextO);
		(TxtCompleteContainer.transform.GetComponent("UIWidget") as UIWidget).alpha = 0;
		TxtCompleteContainer.SetActive(true);
		TxtComplete.GetComponent<UILabel>().text = ColorText;
		TweenAlpha ta = TxtCompleteContainer.transform.GetComponent("TweenAlpha") as TweenAlpha;
		ta.ResetToBeginning();
		ta.delay = 0.8f + delatBase;
		ta.PlayForward();
	}
	
	void ShowFirstReact() {
		if (pageIndex == 0 && level == 0) {
			// Reads utText from the step last loaded by UpdateTutorial.
			TutorialText.text = tutorialData.utText;
		}
	}

	/// <summary>
	/// Fades Continue in over 0.5 s; on level 29 the share button is also shown in the difficulty's
	/// positive colour.
	/// </summary>
	void ShowContinue() {

		btnContinue.SetActive(true);
		TweenAlpha ta = TweenAlpha.Begin(btnContinue, 0.5f, 1.0f);
		ta.delay = 0.0f;
		ta.Play(true);

		if (level == 29) {
			btnShare.SetActive(true);
			(btnShare.transform.GetComponent("UISprite") as UISprite).color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_POS);
		}
		else {
			btnShare.SetActive(false);
		}

	}

	/// <summary>
	/// Hides the completion UI and cancels a pending ShowContinue, so a restart during the
	/// completion delay does not bring Continue back.
	/// </summary>
	void StopShowContinue() {
		TxtCompleteContainer.SetActive(false);
		btnShare.SetActive(false);
		CancelInvoke("ShowContinue");
		btnContinue.SetActive(false);
	}

	/// <summary>
	/// Shows the text for EndCondition; the unlock variants list the newly opened difficulties in
	/// their own colours.
	/// </summary>
	void ShowEndSetMessage() {
		if (EndCondition == string.Empty) return;

		if (EndCondition == END_ALL) {
			TutorialText.text = ZeroUtil.GetColorText("CONGRATULATION!\n\nYOU COMPLETED ALL PUZZLES!", ColorText, ColorTextO);
		}
		else if (EndCondition == END_SET) {
			string T = DataConfig.i.GetDiffTitle(difficulty) + " COMPLETED!";
			TutorialText.text = ZeroUtil.GetColorText(T, ColorText, ColorTextO);
		
		}
		else if (EndCondition == END_SET_UNLOCK) {

			string T = ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(difficulty), ColorText, ColorTextO) + " COMPLETED!\n\n";
			T += ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(DataConfig.DIFF_MODERATE), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_MODERATE, DataConfig.COLOR_TEXT), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_MODERATE, DataConfig.COLOR_TEXT_O));
			T += ", ";
			T += ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(DataConfig.DIFF_TOUGH), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_TOUGH, DataConfig.COLOR_TEXT), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_TOUGH, DataConfig.COLOR_TEXT_O));
			T += " UNLOCKED";

			TutorialText.text = ZeroUtil.GetColorText(T, ColorText, ColorTextO);

		}
		else if (EndCondition == END_IMPOSSIBLE_UNLOCK) {
			string T = ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(difficulty), ColorText, ColorTextO) + " COMPLETED!\n\n";
			T += ZeroUtil.GetColorText(DataConfig.i.GetDiffTitle(DataConfig.DIFF_IMPOSSIBLE), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_IMPOSSIBLE, DataConfig.COLOR_TEXT), DataConfig.i.GetDiffHexColor(DataConfig.DIFF_IMPOSSIBLE, DataConfig.COLOR_TEXT_O));
			T += " UNLOCKED";
			TutorialText.text = ZeroUtil.GetColorText(T, ColorText, ColorTextO);
		}
		TxtMoves.enabled = false;
	}
	
	/// <summary>
	/// Column and row of a layout index in a grid of cols columns; index 7 with 4 columns is column
	/// 3, row 1.
	/// </summary>
	int IndX(int index, int cols) {
		return (int)(index%cols);
	}
	
	int IndY(int index, int cols) {
		return Mathf.FloorToInt(index/cols);
	}
	
	/// <summary>
	/// Handles press-down on all six buttons. Restart, Undo and Redo share the TapDelay lock and
	/// are refused while EnableFunction is false. Undo and Redo also do nothing while their alpha
	/// equals disableAlpha, which UpdateReUnDo sets when there is no step to take.
	/// </summary>
	public void OnBtnClick(GameObject btn, bool Pressed) {
		if (!Pressed) return;
		
		if (btn == btnClose) {
			
			// Reports the close with the current time and moves, cancels a pending Continue and
			// returns to the list at the current page.
			ZeroUtil.LogResult(pageIndex, level, mode, "CLS", Mathf.FloorToInt(elapsed), moves);
			
			
			SoundManager.i.PlaySfx(SoundManager.SfxBackward);
			CancelInvoke("ShowContinue");
			float parsedElapsed = Mathf.Floor(elapsed*100);
			parsedElapsed = parsedElapsed/100;
			
			ZeroAnalytics.SendLevelEvent(ZeroAnalytics.LevelClose, pageIndex, level, mode, parsedElapsed, moves, restartCount);

			ReturnToList();
		}
		else if (btn == btnRestart) {
			if (TapDelay > 0) return;
			TapDelay = 0.1f;
			
			// A restart with no moves made is ignored.
			if (moves == 0) return;
			if (!EnableFunction) return;
			
			StopShowContinue();
			SoundManager.i.PlaySfx(SoundManager.SfxBackward);
			btnRestart.transform.GetComponent<TweenRotation>().ResetToBeginning();
			btnRestart.transform.GetComponent<TweenRotation>().Play(true);
			
			TutorialText.text = string.Empty;
			restartCount++;
			
			TextWrong.enabled = false;
			RestartLevel();
			
			ValidateComplete();


		}
		else if (btn == btnUndo) {
			if (TapDelay > 0) return;
			TapDelay = 0.1f;

			if (!EnableFunction) return;

			if (btnUndo.transform.GetComponent<UIWidget>().alpha != disableAlpha) {
				SoundManager.i.PlaySfx(SoundManager.SfxBackward);
				performUndo();
				
				UpdateReUnDo();
				
				ValidateComplete();
			}
		}
		else if (btn == btnRedo) {
			if (TapDelay > 0) return;
			TapDelay = 0.1f;
			if (!EnableFunction) return;
			
			if (btnRedo.transform.GetComponent<UIWidget>().alpha != disableAlpha) {
				SoundManager.i.PlaySfx(SoundManager.SfxForward);
				performRedo();
				
				UpdateReUnDo();
				
				ValidateComplete();
			}
		}
		else if (btn == btnContinue) {
			// During the first-level intro, Continue starts the board without the title sequence.
			if (IsFirstGame) {
				SoundManager.i.PlaySfx(SoundManager.SfxTap);
				IsFirstGame = false;
				(TxtIntroLevel.transform.GetComponent("UILabel") as UILabel).alpha = 0f;
				btnContinue.SetActive(false);
				RenderCell();
				return;
			}

			isTutorial = false;
			SoundManager.i.PlaySfx(SoundManager.SfxTap);
			// Moves on within the set when a next level exists; otherwise it returns to the list
			// one page further.
			if (DataConfig.i.HasNext(mode, pageIndex, level)) {
				level++;
				restartCount = 0;
				Render();
			}
			else {
				GameMain.PrevLevel = level;
				ReturnToList(1);
			}
		}
		else if (btn == btnShare) {
			ShareImageUrl();
		}
		

	}
	
	/// <summary>
	/// Sets where the level list opens, by default at pageIndex plus setIncrement. END_SET and
	/// END_ALL set GameMain.PrevLevel to -1, the unlock conditions set it to 0, and END_ALL keeps
	/// the current page. Finishing level 29 also calls ShowRate after the load call.
	/// </summary>
	void ReturnToList(int setIncrement) {
		GameMain.InitialX = 0;

		SetLevelSelectionMerged.PrevPage = pageIndex + setIncrement;
		SetLevelSelectionMerged.PrevLevel = level;
		if (EndCondition == END_SET) {
			SetLevelSelectionMerged.PrevPage = pageIndex + setIncrement;
			GameMain.PrevLevel = -1;
		}
		if (EndCondition == END_SET_UNLOCK) {

			SetLevelSelectionMerged.PrevPage = pageIndex + setIncrement;
			GameMain.PrevLevel = 0;
		}
		if (EndCondition == END_ALL) {
			SetLevelSelectionMerged.PrevPage = pageIndex;
			GameMain.PrevLevel = -1;
		}
		if (EndCondition == END_IMPOSSIBLE_UNLOCK) {
				SetLevelSelectionMerged.PrevPage = pageIndex + setIncrement;
				GameMain.PrevLevel = 0;			
		}
		SetLevelSelectionMerged.PrevMode = mode;

		LoadSceneLevel();

		if (level == 29) ShowRate();

	}
	
	void ShowRate() {
		ZeroUserData.i.ShowRate();
	}

	void ReturnToList() {
		// Used by Close: the list opens at the current page and level with InitialX -320.
		GameMain.InitialX = -320;
		SetLevelSelectionMerged.PrevMode = mode;
		SetLevelSelectionMerged.PrevPage = pageIndex;
		SetLevelSelectionMerged.PrevLevel = level;
		GameMain.PrevLevel = level;
		LoadSceneLevel();
	}

	void LoadSceneLevel() {
		GameMain.PrevPage = pageIndex;

		// In normal mode loads SceneZero; in addictive mode resets the GameMain under UI Root and
		// deactivates the game root instead.
		if (!IsAddictive) {
			Application.LoadLevel("SceneZero");
		}
		else {
			
			GameObject go = GameObject.Find("UI Root").transform.FindChild("PageContainer").gameObject;
			go.GetComponent<GameMain>().Reset();
			
			GameObject.Find("UI Root (Game)").SetActive(false);
		}
	}
	
	void SetFinished() {

	}

	void performUndo() {
		// Undo steps the cursor back one and rebuilds; at cursor 0 it does nothing.
		if (tapListIndex == 0) return;
		
		moves--;
		tapListIndex--;
		
		reRender();
	}
	
	void performRedo() {
		// Redo relies on OnBtnClick calling it only while the redo button alpha shows a step to
		// redo, that is while tapListIndex is below tapIndexList.Count.
		moves++;
		tapListIndex++;
		reRender();
	}
	
	/// <summary>
	/// Rebuilds the board from the start values by replaying the first tapListIndex taps. Each tap
	/// adds the tapped cell's current replayed value to its affected cells through SafeAddValue,
	/// then sets that cell to 0. Every cell then gets its replayed value, and the cell of the last
	/// replayed tap plays Tap(false).
	/// </summary>
	void reRender() {


		TxtMoves.enabled = true;
		
		List<string> list = cloneOrigins();
		TextWrong.enabled = false;
		int whTaoIndex = -1;
		
		for (int i=0;i<tapListIndex;i++) {
			int ci = tapIndexList[i];
			string v = list[ci];
			List<int> affected = ZeroUtil.GetAffected(ci, data.rows, data.cols);
			foreach (int ind in affected) {
				list[ind] = SafeAddValue(list[ind], v);
			}
			list[ci] = "0";
			
			if ((i == tapListIndex - 1)) {
				whTaoIndex = ci;
			}
		}
		
		
		for (int i=0;i<list.Count;i++) {
			
			GameObject go = GetCellByIndex(i);
			string v = list[i];
			(go.transform.GetComponent("CellPMScript") as CellPMScript).StopDisappear();
			(go.transform.GetComponent("CellPMScript") as CellPMScript).SetResetValueExe(v);
		}

		if (whTaoIndex != -1) {
			(GetCellByIndex(whTaoIndex).transform.GetComponent("CellPMScript") as CellPMScript).Tap(false);
		}
		
		ValidateComplete();
	}
	
	/// <summary>
	/// Combines a neighbour's value with a tapped value as text; empty or single-space cells stay
	/// unchanged. In MODE_PM, 1 and -1 cancel to 0, equal signs stay, and any other origin takes
	/// the tapped value. In other modes the numbers are added, so 2 and -3 give -1, and non-numeric
	/// text makes int.Parse throw.
	/// </summary>
	string SafeAddValue(string origin, string value) {
		if (origin == string.Empty || origin == " ") return origin;
		
		string re = origin;
		if (mode == DataConfig.MODE_PM) {
			if (origin == "-1") {
				if (value == "1") {
					re = "0";
				}
			} else if (origin == "1") {
				if (value == "-1") {
					re = "0";
				}
			}
			else {
				re = value;
			}
		}
		else {
			re = (int.Parse(origin) + int.Parse(value)).ToString();
		}
		return re;
	}
	
	List<string> cloneOrigins() {

		// Returns a copy, so replay never changes originValueList.
		return originValueList.GetRange(0, originValueList.Count);
	}
	
	/// <summary>
	/// Button alpha doubles as enabled state: Redo is full when taps exist after the cursor, and
	/// Undo when the cursor is above 0. It also refreshes the tutorial for the current move count.
	/// </summary>
	void UpdateReUnDo() {
		if (tapListIndex < tapIndexList.Count) {
			btnRedo.transform.GetComponent<UIWidget>().alpha = 1;	
		}

		else {
			btnRedo.transform.GetComponent<UIWidget>().alpha = disableAlpha;

		}
		
		if (tapListIndex == 0) {
			btnUndo.transform.GetComponent<UIWidget>().alpha = disableAlpha;
		}
		else {
			btnUndo.transform.GetComponent<UIWidget>().alpha = 1;
		}
		
		UpdateTutorial();
	}
	



	void CheckAdReady() {
		// Restarts the level without a hint.
		RestartLevel();
	}
	
	string GetRandomCompleteIndex() {
		// Yields message_complete0, 1 or 2; Random.value can be 1, giving 1000, which still maps
		// into range.
		int i = Mathf.FloorToInt(UnityEngine.Random.value*1000) % 3;
		 
		return "message_complete" + i;
	}
	
	/// <summary>
	/// RenderCell resets the moves and the undo history; restartCount, counted by the caller, is
	/// kept until a new level starts.
	/// </summary>
	void RestartLevel(bool withHint) {
		IsPlaying = true;
		
		TxtCompleteContainer.SetActive(false);
		btnShare.SetActive(false);
		btnContinue.SetActive(false);
		
		ZeroUtil.LogResult(pageIndex, level, mode, "RE", Mathf.FloorToInt(elapsed), moves);
		
		
		RenderCell();
		moves = 0;
		
		// The last comma-separated entry of data.createSeq is parsed as a cell index and that
		// cell's hint is turned on; the entry must be a number on the board.
		if (withHint) {
			string[] seqs = data.createSeq.Split(","[0]);
			string lastseq = seqs[seqs.Length-1];
			ShowHint(int.Parse(lastseq));
		}
		
		SetGameStatus(STATUS_PLAYING);
	}
	
	void RestartLevel() {
		RestartLevel(false);
	}
	

	
	void OnAdClick(GameObject btn) {
	}
	
	void afterAdFinished() {
		// Restarts with the hint shown.
		RestartLevel(true);
	}
	
	void ShowHint(int index) {
		
		// GetCellByIndex returns null for an index not on the board.
		GameObject go = GetCellByIndex(index);
		((CellPMScript)go.transform.GetComponent("CellPMScript")).HintOn();
	}
	
	/// <summary>
	/// Loads the tutorial step for the current mode, page, level and move count, so undo and redo
	/// bring back earlier steps. A step marked isEnd is dropped while the game is still running.
	/// Hints and click-me markers are cleared on every cell first, and the previous step's icons
	/// are destroyed before new ones are made.
	/// </summary>
	void UpdateTutorial() {
		AnimSpeedRate = 1;

		tutorialData = DataConfig.i.GetTutorial(mode, pageIndex, level, moves);
		CellContainer.BroadcastMessage("HintOff");
		CellContainer.BroadcastMessage("RemoveClickMe");
		
		if (tutorialData != null) {
			AnimSpeedRate = tutorialData.animspeed;
			if (!isGameEnd) {
				if (tutorialData.isEnd) {
					tutorialData = null;
				}
			}
		}
		
		MoveIndicator.SetActive(false);
		RemoveCurrentIcon();
		
		if (tutorialData != null) {
			if (tutorialData.indiMove) {
				MoveIndicator.SetActive(true);
			}
			
			if (tutorialData.clickText != string.Empty) {
				TutorialText.text = tutorialData.clickText;
			}
			else {
				TutorialText.text = tutorialData.utText;
			}
			TxtMoves.enabled = tutorialData.showMoves;
			// lockClick lists the only cells left clickable: listed cells get Clickable true and
			// all others false. An empty list makes every cell clickable.
			if (tutorialData.lockClick.Count == 0) {
				UpdateAllCellActive(true);
			}
			else {
				UpdateAllCellActive(false, tutorialData.lockClick);
			}
			if (tutorialData.hint != -1) {
				
				(GetCellByIndex(tutorialData.hint).transform.GetComponent("CellPMScript") as CellPMScript).SetClickMe(true);
			}
			
			Vector3 sv = new Vector3(0.85f, 0.85f, 1);
			Vector3 vv = Vector3.zero;
			
			// Each icon is a new TLetter sprite under IconContainer at 0.85 scale and the step's
			// coordinates.
			foreach (TutorialIconPos pos in tutorialData.iconList) {
				
				GameObject o = NGUITools.AddChild(IconContainer, (GameObject)Resources.Load("TLetter"));
				
				(o.transform.GetComponent("UISprite") as UISprite).spriteName = pos.spriteName;
				o.transform.localScale = sv;
				o.transform.localPosition = new Vector3(pos.x, pos.y, 0);
			}
			
			
		}
		else {
			// The end-of-set message is kept when there is no tutorial step.
			if (EndCondition == string.Empty) {
				TutorialText.text = string.Empty;
			}
			UpdateAllCellActive(true);
			
		}
	}
	
	void RemoveCurrentIcon() {

		NGUITools.DestroyChildren(IconContainer.transform);
	}
	
	void UpdateAllCellActive(bool flag) {
		UpdateAllCellActive(flag, -1);
	}
	
	/// <summary>
	/// Sets Clickable to flag on every visible cell and to the opposite on the cell whose index
	/// equals except; -1 matches no cell.
	/// </summary>
	void UpdateAllCellActive(bool flag, int except) {
		
		for (int i=0;i<cellList.Count;i++) {
			GameObject go = cellList[i];
			if (!go.activeSelf) continue;
			if (((CellPMScript)go.transform.GetComponent("CellPMScript")).index == except) {
				((CellPMScript)go.transform.GetComponent("CellPMScript")).Clickable = !flag;
			}
			else {
				((CellPMScript)go.transform.GetComponent("CellPMScript")).Clickable = flag;
			}
		}
	}
	
	/// <summary>
	/// Same rule as the single-index form but over a list, and it also covers hidden cells.
	/// </summary>
	void UpdateAllCellActive(bool flag, List<int> exceptList) {
		
		string exceptListString = string.Empty;
		foreach (int x in exceptList) {
			exceptListString += x + ",";
		}
		
		
		for (int i=0;i<cellList.Count;i++) {
			GameObject go = cellList[i];
			
			if (exceptList.IndexOf(((CellPMScript)go.transform.GetComponent("CellPMScript")).index) > -1) {
				((CellPMScript)go.transform.GetComponent("CellPMScript")).Clickable = !flag;
			}
			else {
				((CellPMScript)go.transform.GetComponent("CellPMScript")).Clickable = flag;
			}
		}
	}
	
	void HintOffAdd() {
		// Clears hints and click-me markers on every board cell before a tap is applied.
		for (int i=0;i<cellList.Count;i++) {
			GameObject go = cellList[i];
			
			((CellPMScript)go.transform.GetComponent("CellPMScript")).HintOff();
			((CellPMScript)go.transform.GetComponent("CellPMScript")).SetClickMe(false);

		}
	}
	
	void SetColors() {
		// Pulls background, text and button colours for the current difficulty into the fields
		// used by every coloured label.
		transform.FindChild("bg").GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_BG);
		
		ColorActive = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_POS);
		ColorText = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_TEXT);
		ColorTextO = DataConfig.i.GetDiffHexColor(difficulty, DataConfig.COLOR_TEXT_O);
		Debug.Log("SetColors : " + difficulty + " : " + ColorActive + "," + ColorText + "," + ColorTextO);
	
		
		btnClose.transform.FindChild("closex").GetComponent<UISprite>().color = ZeroUtil.HexToColor(ColorActive);
		btnClose.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_NEG);
		btnClose.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_CLOSECIRCLE);
		btnRestart.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_CLOSECIRCLE);
		
		
		btnContinue.transform.GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_EFFECTRING);
		btnContinue.transform.FindChild("Sprite").GetComponent<UISprite>().color = DataConfig.i.GetColor(difficulty, DataConfig.COLOR_EFFECTRING);
		btnContinue.transform.FindChild("Sprite").GetComponent<TweenAlpha>().ResetToBeginning();
		btnContinue.transform.FindChild("Sprite").GetComponent<TweenAlpha>().PlayForward();
		
		
		btnUndo.transform.FindChild("Label").GetComponent<UILabel>().text = ZeroUtil.GetColorText("UNDO", ColorText, ColorTextO);
		btnRedo.transform.FindChild("Label").GetComponent<UILabel>().text = ZeroUtil.GetColorText("REDO", ColorText, ColorTextO);
	}
	

	
	/// <summary>
	/// Shares a fixed message and link with an image loaded from Resources as zeroshare, through
	/// the native sharing plugin with no extra options. EncodeToPNG needs the texture to be
	/// readable, and FinishedSharing only logs the result.
	/// </summary>
	void ShareImageUrl() {
		ZeroAnalytics.SendEvent(ZeroAnalytics.LinkShareInGame);
		SoundManager.i.PlaySfx(SoundManager.SfxTap);
		VoxelBusters.NativePlugins.eShareOptions[] options = new VoxelBusters.NativePlugins.eShareOptions[]
		{
		};
		
		Texture2D texture = Resources.Load<Texture2D>("zeroshare");
		string text = "Play Zero, An Addictive Puzzle Game of Balance! Visit http://share.example/zero";
		string url = "http://share.example/zero";
		var image = texture.EncodeToPNG();
		NPBinding.Sharing.Share( text,url, image, options, (VoxelBusters.NativePlugins.eShareResult _result) => {
			this.FinishedSharing( _result );
		});
	}
	
	// gets called after completing share
	void FinishedSharing ( VoxelBusters.NativePlugins.eShareResult _result )
	{
		Debug.Log( "FinishedSharing" );
	}

}
