using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The game's data: the boards of the four difficulties (pages 0 to 3, from Resources/levels0 to
/// levels3), the tutorial steps (Resources/tutorial), and the colours and titles of each
/// difficulty and mode. Start loads the data once; the readers load it first if no screen has.
/// </summary>
public class DataConfig {
	public const string MODE_NUMBER = "MODE_NUMBER";
	public const string MODE_PM = "MODE_PM";

	public const string DIFF_NOSWEAT = "DIFF_NOSWEAT";
	public const string DIFF_MODERATE = "DIFF_MODERATE";
	public const string DIFF_TOUGH = "DIFF_TOUGH";
	public const string DIFF_IMPOSSIBLE = "DIFF_IMPOSSIBLE";
	public const string DIFF_TUTORIAL = "DIFF_TUTORIAL";

	public const string COLOR_POS = "COLOR_POS";
	public const string COLOR_NEG = "COLOR_NEG";
	public const string COLOR_BG = "COLOR_BG";
	public const string COLOR_TEXT = "COLOR_TEXT";
	public const string COLOR_TEXT_O = "COLOR_TEXT_O";
	public const string COLOR_INACTIVE = "COLOR_INACTIVE";
	public const string COLOR_CLOSECIRCLE = "COLOR_CLOSECIRCLE";
	public const string COLOR_EFFECTRING = "COLOR_EFFECTRING";

	public const string STATUS_ACTIVE = "STATUS_ACTIVE";
	public const string STATUS_INACTIVE = "STATUS_INACTIVE";
	public const string STATUS_COMPLETE = "STATUS_COMPLETE";

	public static Vector3 ScaleBase = new Vector3(1f, 1f, 1f);
	public static Vector3 ScaleHalf = new Vector3(0.5f, 0.5f, 1f);
	public static Vector3 ScaleExp = new Vector3(0.85f, 0.85f, 1f);

	public static bool isCellCached = false;

	public List<GameObject> allCellList;

	private static DataConfig _instance;

	// page index -> difficulty
	private static string[] Diffs = {DIFF_NOSWEAT, DIFF_MODERATE, DIFF_TOUGH, DIFF_IMPOSSIBLE};
	private static string[] Titles = {"NO SWEAT", "MODERATE", "TOUGH", "IMPOSSIBLE"};

	// colours in the order of ColorKeys
	private static string[] ColorKeys = {COLOR_POS, COLOR_NEG, COLOR_BG, COLOR_TEXT, COLOR_TEXT_O, COLOR_INACTIVE, COLOR_CLOSECIRCLE, COLOR_EFFECTRING};
	private static Hashtable Colors = new Hashtable() {
		{DIFF_NOSWEAT,		new string[] {"00e2b7", "2e3a4c", "1d2633", "00e2b7", "FFFFFF", "3d4a5e", "2e3a4c", "00e2b7"}},
		{DIFF_MODERATE,		new string[] {"ffb400", "4a3b1d", "2b2314", "ffb400", "FFFFFF", "5e4f30", "4a3b1d", "ffb400"}},
		{DIFF_TOUGH,		new string[] {"ff6f3c", "4c2a1f", "2d1a14", "ff6f3c", "FFFFFF", "5e3a2e", "4c2a1f", "ff6f3c"}},
		{DIFF_IMPOSSIBLE,	new string[] {"ff3c6f", "4c1f2a", "2d141a", "ff3c6f", "FFFFFF", "5e2e3a", "4c1f2a", "ff3c6f"}},
		{MODE_NUMBER,		new string[] {"00e2b7", "2e3a4c", "1d2633", "00e2b7", "FFFFFF", "3d4a5e", "2e3a4c", "00e2b7"}},
		{MODE_PM,			new string[] {"4fc3f7", "1f3a4c", "142633", "4fc3f7", "FFFFFF", "2e4a5e", "1f3a4c", "4fc3f7"}},
	};

	private List<LevelData>[] pages;
	private Hashtable tutorials;

	public static DataConfig i {
		get {
			if (_instance == null) {
				_instance = new DataConfig();
			}
			return _instance;
		}
	}

	public void Start() {
		if (pages != null) return;

		List<LevelData>[] loaded = new List<LevelData>[Diffs.Length];
		for (int p = 0; p < Diffs.Length; p++) {
			loaded[p] = (List<LevelData>)Read(typeof(List<LevelData>), "levels" + p);
		}

		tutorials = new Hashtable();
		foreach (TutorialData step in (List<TutorialData>)Read(typeof(List<TutorialData>), "tutorial")) {
			tutorials[step.ID] = step;
		}
		pages = loaded;
	}

	private object Read(System.Type type, string name) {
		TextAsset asset = (TextAsset)Resources.Load(name);
		return new XmlSerializer(type).Deserialize(new StringReader(asset.text));
	}

	private List<LevelData>[] Pages {
		get {
			Start();
			return pages;
		}
	}

	//======COLOURS AND TITLES====

	public string GetHexColor(string mode, string key) {
		return ((string[])Colors[mode])[System.Array.IndexOf(ColorKeys, key)];
	}

	public string GetDiffHexColor(string diff, string key) {
		return GetHexColor(diff, key);
	}

	public Color GetColor(string diff, string key) {
		return ZeroUtil.HexToColor(GetDiffHexColor(diff, key));
	}

	public string GetDiffTitle(string diff) {
		return Titles[GetDiffIndex(diff)];
	}

	public int GetDiffIndex(string diff) {
		return System.Array.IndexOf(Diffs, diff);
	}

	public string GetPageName(int page) {
		return Titles[page];
	}

	//======LEVELS====

	public int TotalLevels(string diff) {
		return TotalLevels(GetDiffIndex(diff));
	}

	public int TotalLevels(int page) {
		return Pages[page].Count;
	}

	public bool HasNext(string mode, int page, int level) {
		return level + 1 < TotalLevels(page);
	}

	/// <summary>
	/// Both modes play the same boards.
	/// </summary>
	public LevelData GetLevelData(string mode, int page, int level) {
		return Pages[page][level];
	}

	/// <summary>
	/// The step for exactly that move of the level, else null.
	/// </summary>
	public TutorialData GetTutorial(string mode, int page, int level, int move) {
		Start();
		return (TutorialData)tutorials[ZeroUtil.GetLevelId(mode, page, level) + "_" + move];
	}

	/// <summary>
	/// One character a level, in order: T for a level with tutorial steps, else its moves.
	/// </summary>
	public string GetSets(int page) {
		string sets = string.Empty;
		for (int level = 0; level < TotalLevels(page); level++) {
			if (GetTutorial(MODE_NUMBER, page, level, 0) != null) {
				sets += "T";
			} else {
				sets += GetLevelData(MODE_NUMBER, page, level).moves;
			}
		}
		return sets;
	}

	public int Cols(int page) {
		return 5;
	}

	public int Rows(int page) {
		return TotalLevels(page) / Cols(page);
	}

	/// <summary>
	/// Every page starts at its first level, the top left dot.
	/// </summary>
	public int InitX(int page) {
		return 0;
	}

	public int InitY(int page) {
		return 0;
	}
}
