/*
 * Keeps player progress and settings in PlayerPrefs behind a lazily created singleton. Finished
 * levels are one comma-joined string of ids from ZeroUtil.GetLevelId. Saving appends an id once,
 * and the unlock checks split that string and look for the id of the previous level or of a set's
 * last level. Sound and rate-prompt flags are read into fields when the instance is built, and
 * each toggle keeps the sound flag in step.
 */
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;


public class ZeroUserData {
	private const string KEY_LEVEL_DATA = "KEY_LEVEL_DATA";
	private const string KEY_SOUND = "KEY_SOUND";
	private const string KEY_RATE = "KEY_RATE";
	public const int MAX_LEVEL = 15;

	private static ZeroUserData _instance;
	private bool soundEnabled;
	private bool rateApp;

	public ZeroUserData(){
		soundEnabled = IsSoundEnabledRestore();
		rateApp = IsRateAppShownRestore ();
	}

	public static ZeroUserData i {
		get {
			if (_instance == null) {
				_instance = new ZeroUserData();
			}
			return _instance;
		}
	}

	public void SaveFinished(string mode, int pageIndex, int level){
		string id = ZeroUtil.GetLevelId (mode, pageIndex, level);

		// An empty stored string splits into one blank entry, which is carried into the joined
		// string. It never equals a real id, since every id contains underscores, so lookups are
		// unaffected.
		string str = PlayerPrefs.GetString (ZeroUserData.KEY_LEVEL_DATA, string.Empty);
		List<string> finishedList = new List<string> ();
		finishedList.AddRange (str.Split (","[0]));

		// Duplicate ids are skipped, and prefs are written only when a new id is added.
		if (finishedList.IndexOf (id) == -1) {
			finishedList.Add(id);
			PlayerPrefs.SetString(ZeroUserData.KEY_LEVEL_DATA,string.Join(",",finishedList.ToArray()));
			PlayerPrefs.Save();
		}
	}

	public List<string> GetFinished(){
		string str = PlayerPrefs.GetString (ZeroUserData.KEY_LEVEL_DATA, string.Empty);
		List<string> finishedList = new List<string> ();
		finishedList.AddRange (str.Split (","[0]));
		return finishedList;
	}

	public string GetRawLevelData(){
		return PlayerPrefs.GetString (ZeroUserData.KEY_LEVEL_DATA, string.Empty);
	}


	/// <summary>
	/// Level 0 of any set is always open. Level n opens once level n-1 of the same mode and page is
	/// in the finished list; for example, level 3 of MODE_NUMBER page 0 needs N_0_2.
	/// </summary>
	public bool IsActive(string mode, int pageIndex, int level){

		if (level == 0) {
			return true;
		}

		string id = ZeroUtil.GetLevelId (mode, pageIndex, level-1);


		string str = PlayerPrefs.GetString (ZeroUserData.KEY_LEVEL_DATA, string.Empty);
		List<string> finishedList = new List<string> ();
		finishedList.AddRange (str.Split (","[0]));

		if (finishedList.IndexOf (id) > -1) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Lets a caller read PlayerPrefs once through GetRawLevelData and test many levels against
	/// that one string.
	/// </summary>
	public bool IsLevelComplete(string mode, int pageIndex, int level, string raw){
		string id = ZeroUtil.GetLevelId (mode, pageIndex, level);

		List<string> finishedList = new List<string> ();
		finishedList.AddRange (raw.Split (","[0]));
		
		bool isComplete = false;
		

		if (finishedList.IndexOf (id) > -1) {
			isComplete = true;
		}
		return isComplete;
	}

	public bool IsLevelComplete(string mode, int pageIndex, int level){
		string raw = GetRawLevelData();
		return IsLevelComplete(mode, pageIndex, level, raw);
	}

	public bool IsSetActive(int pageIndex){
		return IsSetActive (DataConfig.MODE_NUMBER, pageIndex);
	}

	public bool IsSetActive(string mode, int pageIndex){

		if (pageIndex == 0) {
			return true;
		}
		// Pages 1 and 2 both open when the last level of page 0 is finished; with TotalLevels(0) =
		// 15 that is level 14. Pages above 3 always return false.
		if (pageIndex >= 1 && pageIndex <= 2) {

			//ต้องจบ set แรก ถึงเล่น set ที่2 ได้
			int totalLv = DataConfig.i.TotalLevels(0);
			if( IsLevelComplete(mode, 0, totalLv-1)){
				return true;
			}
		}
		// Set 3 opens once the last level of page 2 is done.
		if (pageIndex == 3) {

			//ต้องจบ set ที่ 2 ถึงเล่น set ที่ 3 ได้
			int totalLv = DataConfig.i.TotalLevels(2);
			if( IsLevelComplete(mode, 2, totalLv-1)){
				return true;
			}
		}

		return false;
	}


	public bool IsLevelActive(string mode, int pageIndex, int level){
		if (level == 0) {
			return true;
		}

		if(IsLevelComplete(mode, pageIndex, (level-1))){
			return true;
		}

		return false;
	}


	//========SOUND=============
	private bool IsSoundEnabledRestore(){
		string str = PlayerPrefs.GetString (ZeroUserData.KEY_SOUND, "1");
		if (str == "1") {
			return true;
		}
		return false;
	}

	private bool IsRateAppShownRestore(){
		string str = PlayerPrefs.GetString (ZeroUserData.KEY_RATE, "0");
		if (str == "1") {
			return true;
		}
		return false;
	}

	private void ShownRateApp(){
		PlayerPrefs.SetString(ZeroUserData.KEY_RATE,"1");
		PlayerPrefs.Save();
	}

	public bool IsSoundEnabled(){
		return soundEnabled;
	}

	/// <summary>
	/// Flips the stored "1"/"0" value, keeps soundEnabled in step and returns the new state.
	/// </summary>
	public bool ToggleSound(){
		string str = PlayerPrefs.GetString (ZeroUserData.KEY_SOUND, "1");
		if (str == "1") {
			PlayerPrefs.SetString(ZeroUserData.KEY_SOUND,"0");
			str = "0";
			soundEnabled = false;
		} else {
			PlayerPrefs.SetString(ZeroUserData.KEY_SOUND,"1");
			str = "1";
			soundEnabled = true;
		}
		return soundEnabled;
	}


	public void ShowRate(){

		// Once the player has accepted, the prompt never shows again. Choosing "Remind me later"
		// leaves rateApp false, so the next call shows the prompt again.
		if (rateApp) {
			return;
		}

		string[] buttons = new string[2]{"Sure!", "Remind me later"};
		NPBinding.UI.ShowAlertDialogWithMultipleButtons("Love Zero?","If you enjoy playing this game, would you mind taking a minute to rate it? Thanks!", buttons, MultipleButtonsAlertClosed);
	}

	void MultipleButtonsAlertClosed(string _buttonPressed)
	{
		// Matched by button label, so this must equal the first entry of the buttons array in
		// ShowRate.
		if(_buttonPressed == "Sure!")
		{
			ShownRateApp();
			rateApp = true;

			NPBinding.Utility.OpenStoreLink("YOUR_STORE_APP_ID");
		}
	}
}
