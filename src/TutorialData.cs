/*
 * Plain data holders for tutorial steps and the icons drawn on them. Both expose an ID that joins
 * ZeroUtil.GetLevelId(mode, page, level) with the move, so move 3 gives that level id followed by
 * "_3".
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class TutorialData {
	public string mode;
	public int page;
	public int level;
	public int move;	
	public bool showWrong;
	public bool showMoves;

	public List<int> correctIndex;
	
	public List<int> lockClick;
	public int hint;
	/// <summary>
	/// Starts empty, so icons can be added without a null check.
	/// </summary>
	public List<TutorialIconPos> iconList = new List<TutorialIconPos>();
	public string clickText = string.Empty;
	public float animspeed = 1;
	public bool isEnd;
	
	public string utText;
	public bool indiMove;

	public string ID {
		get {
			return ZeroUtil.GetLevelId(mode, page, level) + "_" + move;
		}
	}
}

public class TutorialFlowData {
}


public class TutorialIconPos {
	public string mode;
	public int page;
	public int level;
	public int move;
	public string spriteName;
	public float x;
	public float y;
	
	public string ID {
		get {
			return ZeroUtil.GetLevelId(mode, page, level) + "_" + move;
		}
	}
}
