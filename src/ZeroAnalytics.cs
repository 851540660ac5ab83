/*
 * Sends Unity Analytics custom events for links, tutorials and levels, and keeps the level in
 * progress in PlayerPrefs. StartLevel records the page and level, ResetLevel sets both to -1, and
 * Init reports LevelExitFrom when it finds a level still recorded.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ZeroAnalytics {
	public static string LinkOurapps = "LinkOurapps";
	public static string LinkFacebook = "LinkFacebook";
	public static string LinkTwitter = "LinkTwitter";
	public static string LinkSupport = "LinkSupport";
	public static string LinkShare = "LinkShare";
	public static string LinkShareInGame = "LinkShareInGame";
	public static string LinkInfo = "LinkInfo";
	
	public static string LevelTutorial = "LevelTutorial";

	public static string LevelFinished = "LevelFinished";
	public static string LevelClose = "LevelClose";
	public static string LevelExitFrom = "LevelExitFrom";

	public static string RateAppShow = "RateAppShow";
	public static string RateApp = "RateApp";

	public static string KeyPageIndex = "KeyPageIndex";
	public static string KeyLevel = "KeyLevel";

	public static void SendEvent(string eventName) {
		Analytics.CustomEvent(eventName, new Dictionary<string, object>() {});
	}

	/// <summary>
	/// Only LevelFinished and LevelClose are sent. The name encodes outcome, mode, page and level:
	/// LevelFinished in MODE_PM on page 2, level 5 becomes "ClearP_2_5", and any other mode gives
	/// "ClearN_2_5".
	/// </summary>
	public static void SendLevelEvent(string eventName, int pageIndex, int level, string mode, float duration, int moves, int cnt_refresh) {
		if (eventName != LevelFinished && eventName != LevelClose) {
			return;
		}

		string gameEventName = string.Empty;
		if (eventName == LevelFinished) {
			if (mode == DataConfig.MODE_PM) {
				gameEventName = "ClearP";
			}
			else {
				gameEventName = "ClearN";
			}
		}
		else {
			if (mode == DataConfig.MODE_PM) {
				gameEventName = "CloseP";
			}
			else {
				gameEventName = "CloseN";
			}
		}

		gameEventName = gameEventName + "_" + pageIndex + "_" + level;
		Analytics.CustomEvent(gameEventName, new Dictionary<string, object>() {
			{ "duration", duration },
			{ "moves", moves },
			{ "refresh", cnt_refresh }
		});
	}
	
	public static void StartLevel(int pageIndex, int level) {
		PlayerPrefs.SetInt(KeyPageIndex, pageIndex);
		PlayerPrefs.SetInt(KeyLevel, level);
	}

	/// <summary>
	/// Init reads -1 as no level in progress.
	/// </summary>
	public static void ResetLevel() {
		PlayerPrefs.SetInt(KeyPageIndex, -1);
		PlayerPrefs.SetInt(KeyLevel, -1);
	}

	public static void Init() {
		int pageIndex = PlayerPrefs.GetInt(KeyPageIndex, -1);
		int level = PlayerPrefs.GetInt(KeyLevel, -1);

		// Because PlayerPrefs persists, a level from StartLevel that was never reset, even in an
		// earlier run, is reported here.
		if (pageIndex != -1 && level != -1)
		{
			// Cleared before sending, so the same exit is reported once.
			ResetLevel();

			Analytics.CustomEvent(LevelExitFrom, new Dictionary<string, object>() {
				{"pageIndex", pageIndex},
				{"level", level}
			});
		}
	}

	public static void FinishTutorial(string mode) {
		Analytics.CustomEvent(LevelTutorial, new Dictionary<string, object>() {
			{"mode", mode}
		});
	}
}
