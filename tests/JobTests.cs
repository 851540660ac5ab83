/*
 * Drives the game through its scenes with scripted player input and checks what it shows, stores
 * and prints. Each test opens a Play session, either at the start or at a named scene, and feeds
 * Do text commands such as "tap path", "wait seconds", "drag path dx dy", "answer button" and
 * "scene name". It then asserts on the current scene, widget text, sprite names, positions and the
 * lines the stubbed devices printed, read back through Said. Open and Solve take a difficulty
 * index and a level index, and Restart begins a new run with saved progress kept, which Job07,
 * Job09 and Job11 rely on. The using blocks dispose each session even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job the game offers, started from the host's scenes as the player
/// would.</summary>
public class JobTests
{
	/// <summary>
	/// Waits out the splash after tapping btnStart: Job01 finds the splash still up 0.5 s after the
	/// tap and the menu loaded by 1 s. It is static but not readonly, so every test shares whatever
	/// value it holds.
	/// </summary>
	static string Menu = "wait 1";

	[Fact]
	public void Job01_SplashLoadsMenuFillsCacheReadiesSoundAndReportsAnOpenLevel()
	{
		// With no scene named, the run begins at the splash, as the first assertion confirms.
		using (Play p = new Play()) {
			p.Do("tap btnStart", "wait 0.5");
			Assert.Equal("SceneSplash", Engine.CurrentScene);
			// Half a second into the load, the start button's fill has passed 0.4 while the scene
			// has not changed yet.
			Assert.True(p.Get<UISprite>("btnStart/btnBg").fillAmount > 0.4f);
			p.Do("wait 0.5");
			Assert.Equal("SceneZero", Engine.CurrentScene);
			// The menu fills the cache root with 36 children; Job17 checks that the game borrows
			// all of them and gives the same 36 back.
			Assert.Equal(36, p.Find("UI RootforCache").transform.childCount);
			Assert.Contains("[audio] play zero_game_bgm (loop)", p.Said());

			// Restarting from inside a level reports LevelExitFrom with the open difficulty as
			// pageIndex and the level index, so Open(2, 5) gives pageIndex=2 level=5; the second
			// Restart starts outside any level and reports nothing.
			p.Open(2, 5);
			p.Restart();
			Assert.Contains("[analytics] LevelExitFrom pageIndex=2 level=5", p.Said());
			p.Restart();
			Assert.DoesNotContain("LevelExitFrom", p.Said());
		}
	}

	[Fact]
	public void Job02_MenuLockedHintInfoPageLinksShareAndSwipe()
	{
		using (Play p = new Play("SceneZero")) {
			// A locked difficulty's title sprite ends in an underscore; Job07 sees lev_1 without
			// it once that difficulty is open.
			Assert.Equal("lev_1_", p.Get<UISprite>("LevelContainer/1/GraphTitle").spriteName);
			// Tapping the locked difficulty shows its unlock text at full alpha and leaves the
			// pager on its first page, at x = 0.
			p.Do("tap LevelContainer/1", "wait 0.6");
			Assert.Equal("COMPLETE NO SWEAT MODE TO UNLOCK", p.Text("LevelContainer/1/txtLocked"));
			Assert.Equal(1f, p.Get<UILabel>("LevelContainer/1/txtLocked").alpha);
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);

			// The result is discarded so that the next Said holds only what the four taps print;
			// Job01 shows a later Said no longer carries earlier lines.
			p.Said();
			p.Do("tap btnInfo", "tap btnContactus", "tap btnFacebook", "tap btnShare");
			string said = p.Said();
			Assert.Contains("[analytics] LinkInfo", said);
			Assert.Contains("[url] mailto:", said);
			Assert.Contains("[analytics] LinkFacebook", said);
			Assert.Contains("[url] https://www.facebook.com/", said);
			// The share line must carry the game's message, the share link and an image of exactly
			// 68 bytes.
			Assert.Matches(@"\[share\] Play Zero.* \| http://share\.zero-game\.example/zero \| image 68 bytes", said);
			p.Do("tap ContainerInfo/btnBack");
			Assert.False(p.Active("ContainerInfo"));

			// A leftward drag of 100 pages one screen left, to x = -320, where level dot 6 sits at
			// (-60, 90); a rightward drag returns to 0.
			p.Do("drag PageContainer -100 0", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			Vector3 dot6 = p.Find("ContainerLevel/LevelContainer/6").transform.localPosition;
			Assert.Equal((-60f, 90f), (dot6.x, dot6.y));
			p.Do("drag PageContainer 100 0", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
			// Tapping difficulty 0 pages left as well, and a rightward drag from there brings the
			// pager back to x = 0.
			p.Do("tap LevelContainer/0", "wait 0.5", "drag PageContainer 100 0", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
			// Level 0, opened from the page reached by dragging, starts the game in no-sweat
			// difficulty.
			p.Do("drag PageContainer -100 0", "wait 0.5", "tap ContainerLevel/LevelContainer/0", "wait 1");
			Assert.Equal("SceneGamePM", Engine.CurrentScene);
			Assert.Equal(DataConfig.DIFF_NOSWEAT, GamePMNoAd.difficulty);
		}
	}

	[Fact]
	public void Job03_LevelPageLaysOutColoursAndOpensTheActiveLevel()
	{
		using (Play p = new Play()) {
			p.Do("tap btnStart", Menu);
			// Once level 0 of difficulty 0 in number mode is saved as finished, level 1 is the
			// active, selected dot and level 2 stays inactive.
			ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, 0);
			p.Do("tap LevelContainer/0", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			Vector3 dot6 = p.Find("ContainerLevel/LevelContainer/6").transform.localPosition;
			Assert.Equal((-60f, 90f), (dot6.x, dot6.y));
			Assert.Equal(DataConfig.STATUS_ACTIVE, p.Get<BtnDotScript>("ContainerLevel/LevelContainer/1").Status);
			Assert.Equal(DataConfig.STATUS_INACTIVE, p.Get<BtnDotScript>("ContainerLevel/LevelContainer/2").Status);
			Assert.True(p.Active("ContainerLevel/LevelContainer/1/selected"));
			Assert.False(p.Active("ContainerLevel/LevelContainer/0/selected"));

			// The inactive level 2 ignores the tap, so a full second later the menu scene is still
			// loaded.
			p.Do("tap ContainerLevel/LevelContainer/2", "wait 1");
			Assert.Equal("SceneZero", Engine.CurrentScene);
			p.Do("tap ContainerLevel/btnBack", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
			// The active level opens the game at level 1 and plays the button sound.
			p.Do("tap LevelContainer/0", "wait 0.5", "tap ContainerLevel/LevelContainer/1", "wait 1");
			Assert.Equal("SceneGamePM", Engine.CurrentScene);
			Assert.Equal(1, GamePMNoAd.level);
			Assert.Contains("[audio] play zero_play_button_sfx", p.Said());
		}
	}

	[Fact]
	public void Job04_PlaySpreadsCountsAndShowsTheSolvedBoard()
	{
		using (Play p = new Play()) {
			p.Open(1, 3);
			// Difficulty 1 shows as MODERATE, and level index 3 as the 1-based number 4.
			Assert.Equal("MODERATE - 4", p.Text("Container/TxtLevel"));
			Assert.False(p.Active("CellContainer/0"));
			// Tapping cell 9 takes it to 0, raises its neighbour cell 8 by exactly 1 and counts
			// one move.
			int before = p.Cell(8);
			p.Do("tap CellContainer/9", "wait 0.6");
			Assert.Equal(0, p.Cell(9));
			Assert.Equal(before + 1, p.Cell(8));
			Assert.Equal("MOVES - 1", p.Text("Container/TxtMoves"));
			p.Do("tap btnUndo", "wait 0.6");
			// The solve follows the undo; on the solved board, cells 1 to 15 all read 0 and one of
			// three praise texts shows.
			p.Solve(1, 3);
			Assert.All(Enumerable.Range(1, 15), i => Assert.Equal(0, p.Cell(i)));
			Assert.Contains(p.Text("TxtComplete"), new[] { "GOOD JOB!", "AWESOME!", "NOICE!" });
			// The continue button is active after a further 3 s wait.
			p.Do("wait 3");
			Assert.True(p.Active("Container/btnStart"));
		}
	}

	[Fact]
	public void Job05_UndoRedoAndRestart()
	{
		using (Play p = new Play()) {
			p.Open(0, 12);
			// Cells 0 to 8 are snapshotted before the move and after it; the undo and the restart
			// must both give back the first snapshot, and the redo the second.
			int[] start = Enumerable.Range(0, 9).Select(p.Cell).ToArray();
			p.Do("tap CellContainer/2", "wait 0.6");
			int[] after = Enumerable.Range(0, 9).Select(p.Cell).ToArray();
			p.Do("tap btnUndo", "wait 0.6");
			Assert.Equal(start, Enumerable.Range(0, 9).Select(p.Cell).ToArray());
			// After the undo, the redo button is at full alpha.
			Assert.Equal(1f, p.Get<UIWidget>("btnRedo").alpha);
			p.Do("tap btnRedo", "wait 0.6");
			Assert.Equal(after, Enumerable.Range(0, 9).Select(p.Cell).ToArray());
			p.Do("tap btnRestart", "wait 0.6");
			Assert.Equal(start, Enumerable.Range(0, 9).Select(p.Cell).ToArray());
			// After the restart, the undo button is dimmed to 0.3.
			Assert.Equal(0.3f, p.Get<UIWidget>("btnUndo").alpha);
			p.Solve(0, 12);
			// The clear event counts the one restart as refresh=1 and reports moves=3 for the run
			// that ended in the solve.
			Assert.Matches(@"\[analytics\] ClearN_0_12 duration=\d+(\.\d+)? moves=3 refresh=1", p.Said());
		}
	}

	[Fact]
	public void Job06_TutorialIntroStepsLockedCellsWrongTapAndArrows()
	{
		using (Play p = new Play()) {
			p.Open(0, 0);
			// Tutorial level 0 opens with an intro text and no start button; the button can be
			// tapped after 3 s.
			Assert.StartsWith("THE OBJECT OF THE", p.Text("TxtIntroLevel"));
			Assert.False(p.Active("Container/btnStart"));
			p.Do("wait 3");
			p.Do("tap Container/btnStart", "wait 0.5");
			Assert.Equal("TAP THE 2 TO ADD IT\nTO ITS NEIGHBOURS", p.Text("TutorialText"));
			Assert.True(p.Active("CellContainer/4/ClickMe"));
			Assert.True(p.Active("MoveIndicator"));
			Assert.Equal("tletter_tap", p.Get<UISprite>("IconContainer/0").spriteName);
			// A tap on cell 0 instead of the marked cell 4 must leave cell 0 at -2.
			p.Do("tap CellContainer/0", "wait 0.6");
			Assert.Equal(-2, p.Cell(0));
			// A tenth of a second after cell 4 is tapped, its click effect is showing, and 5 s
			// later the tutorial reports every cell zero.
			p.Do("tap CellContainer/4", "wait 0.1");
			Assert.True(p.Active("CellContainer/4/ClickEffectContainer"));
			p.Do("wait 5");
			Assert.Equal("WELL DONE!\nEVERY CELL IS NOW ZERO", p.Text("TutorialText"));

			p.Open(0, 1);
			// In tutorial level 1, a tap on cell 1 is called wrong and asks for undo; cell 8 then
			// reads 2 after its tap, and the undo disables the wrong text and brings back the
			// hint.
			p.Do("tap CellContainer/1", "wait 0.6");
			Assert.Equal("WHOOPS! NOT THAT ONE.\nTAP UNDO", p.Text("TextWrong"));
			p.Do("tap CellContainer/8", "wait 0.6");
			Assert.Equal(2, p.Cell(8));
			p.Do("tap btnUndo", "wait 0.6");
			Assert.False(p.Get<UILabel>("TextWrong").enabled);
			Assert.Equal("START WITH THE 2", p.Text("TutorialText"));
		}
	}

	[Fact]
	public void Job07_ProgressUnlocksTheNextLevelAndDifficultiesAndSurvivesARestart()
	{
		using (Play p = new Play()) {
			// Solving level 29 unlocks further difficulties: difficulty 0 opens both MODERATE and
			// TOUGH, so the test skips difficulty 1; difficulty 2 opens IMPOSSIBLE, and difficulty
			// 3 ends the game.
			p.Open(0, 29);
			p.Solve(0, 29);
			p.Do("wait 0.2");
			Assert.Equal("NO SWEAT COMPLETED!\n\nMODERATE, TOUGH UNLOCKED", p.Text("TutorialText"));
			p.Open(2, 29);
			p.Solve(2, 29);
			p.Do("wait 0.2");
			Assert.Equal("TOUGH COMPLETED!\n\nIMPOSSIBLE UNLOCKED", p.Text("TutorialText"));
			p.Open(3, 29);
			p.Solve(3, 29);
			p.Do("wait 0.2");
			Assert.Equal("CONGRATULATION!\n\nYOU COMPLETED ALL PUZZLES!", p.Text("TutorialText"));
			p.Open(3, 3);
			p.Solve(3, 3);

			// After restarting into the menu, every title has lost its locked underscore. On
			// difficulty 3's page, the level after solved level 3 is active and level 5 is
			// inactive, even though level 29 is solved too.
			p.Restart("SceneZero");
			Assert.Equal(new[] { "lev_0", "lev_1", "lev_2", "lev_3" }, Enumerable.Range(0, 4).Select(i => p.Get<UISprite>("LevelContainer/" + i + "/GraphTitle").spriteName));
			p.Do("tap LevelContainer/3", "wait 0.5");
			Assert.Equal(DataConfig.STATUS_ACTIVE, p.Get<BtnDotScript>("ContainerLevel/LevelContainer/4").Status);
			Assert.Equal(DataConfig.STATUS_INACTIVE, p.Get<BtnDotScript>("ContainerLevel/LevelContainer/5").Status);
		}
	}

	[Fact]
	public void Job08_ContinueOpensTheNextLevelAndCloseReturnsToItsLevelPage()
	{
		using (Play p = new Play()) {
			// Continue after solving MODERATE level index 3 opens index 4, shown as 5.
			p.Open(1, 3);
			p.Solve(1, 3);
			p.Do("wait 3", "tap Container/btnStart", "wait 1.5");
			Assert.Equal("MODERATE - 5", p.Text("Container/TxtLevel"));
			// Closing returns to the menu's level page at x = -320, with the MODERATE title and
			// level 4 selected, placed at x = 120.
			p.Do("tap btnClose", "wait 0.5");
			Assert.Equal("SceneZero", Engine.CurrentScene);
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			Assert.Equal("levselect_1", p.Get<UISprite>("spriteLevelTitle").spriteName);
			Assert.True(p.Active("ContainerLevel/LevelContainer/4/selected"));
			Assert.Equal(120f, p.Find("ContainerLevel/LevelContainer/4").transform.localPosition.x);
			p.Do("drag PageContainer 100 0", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);

			// After the last level, 29, continue goes back to the menu's first page rather than
			// into another level.
			p.Open(1, 29);
			p.Solve(1, 29);
			p.Do("wait 3", "tap Container/btnStart", "wait 0.5");
			Assert.Equal("SceneZero", Engine.CurrentScene);
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
		}
	}

	[Fact]
	public void Job09_TheThirtiethLevelSharesAndAsksOnceToRate()
	{
		using (Play p = new Play()) {
			// Finishing level 29 of difficulty 0 offers a share button and, on continue, the
			// rating alert.
			p.Open(0, 29);
			p.Solve(0, 29);
			p.Do("wait 3", "tap Container/btnShare");
			Assert.Contains("[analytics] LinkShareInGame", p.Said());
			p.Do("tap Container/btnStart", "wait 0.5");
			Assert.Contains("[alert] Love Zero?", p.Said());
			// Remind me later opens no store page, and the same alert comes back on the next
			// finish.
			p.Do("answer Remind me later");
			Assert.DoesNotContain("[store]", p.Said());

			p.Open(0, 29);
			p.Solve(0, 29);
			p.Do("wait 3", "tap Container/btnStart", "wait 0.5");
			Assert.Contains("[alert] Love Zero?", p.Said());
			// Sure! opens the store link; after that, even across a restart, the alert does not
			// come back.
			p.Do("answer Sure!");
			Assert.Contains("[store] YOUR_STORE_APP_ID", p.Said());

			p.Restart();
			p.Open(0, 29);
			p.Solve(0, 29);
			p.Do("wait 3", "tap Container/btnStart", "wait 0.5");
			Assert.DoesNotContain("[alert]", p.Said());
		}
	}

	[Fact]
	public void Job10_AnalyticsCountDurationMovesAndRestarts()
	{
		using (Play p = new Play()) {
			p.Open(1, 2);
			// Two rounds of tap then restart, followed by one tap and close: the close event
			// counts only the move made since the last restart, and refresh=2 for the two
			// restarts.
			p.Do("tap CellContainer/0", "wait 0.6", "tap btnRestart", "wait 0.6", "tap CellContainer/0", "wait 0.6", "tap btnRestart", "wait 0.6");
			p.Do("tap CellContainer/1", "wait 1", "tap btnClose");
			Assert.Matches(@"\[analytics\] CloseN_1_2 duration=\d+(\.\d+)? moves=1 refresh=2", p.Said());
		}
	}

	[Fact]
	public void Job11_SoundOffPlaysNothingAndStaysOff()
	{
		using (Play p = new Play()) {
			p.Do("tap btnStart", Menu);
			p.Said();
			// Turning sound off stops the looping music and hides the toggle's right mark;
			// entering a level afterwards prints no audio line at all.
			p.Do("tap btnSound");
			Assert.Contains("[audio] stop zero_game_bgm", p.Said());
			Assert.False(p.Active("btnSound/right"));
			p.Do("tap LevelContainer/0", "wait 0.5", "tap ContainerLevel/LevelContainer/0", "wait 1");
			Assert.DoesNotContain("[audio]", p.Said());

			// The setting survives a restart: the menu plays no music until the toggle is tapped
			// again, which starts the music and lets the difficulty tap play its sound.
			p.Restart();
			p.Do("tap btnStart", Menu);
			Assert.DoesNotContain("[audio] play", p.Said());
			p.Do("tap btnSound", "tap LevelContainer/0");
			string said = p.Said();
			Assert.Contains("[audio] play zero_game_bgm (loop)", said);
			Assert.Contains("[audio] play zero_game_forward_sfx", said);
		}
	}

	[Fact]
	public void Job12_PagerSlidesToModesSetsAndLevels()
	{
		using (Play p = new Play("ScenePager")) {
			// Dragging left pages to x = -320 and dragging right pages back to 0; the start button
			// on the first page also pages to -320.
			p.Do("drag PageContainer -100 0", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			p.Do("drag PageContainer 100 0", "wait 0.5", "tap PageContainer/Container/btnStart", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			p.Do("drag PageContainer 100 0", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
			p.Do("tap PageContainer/Container/btnStart", "wait 0.5");
			// The level container holds 16 entries, and entry 8 shows levelselection_pm.
			Assert.Equal(16, p.Find("levelContainer").transform.childCount);
			Assert.Equal("levelselection_pm", p.Get<UISprite>("levelContainer/8").spriteName);
			// Entry 1 pages in one screen, to -320, and entry 8 two screens, to -640, labelled
			// SYMBOLS O1; the two back buttons return to x = 0.
			p.Do("tap levelContainer/1", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			p.Do("tap levelContainer/8", "wait 0.5");
			Assert.Equal(-640f, p.Find("PageContainer").transform.localPosition.x);
			Assert.Equal("SYMBOLS O1", p.Text("TxtLevelLabel"));
			p.Do("tap ContainerLevel/btnBack", "wait 0.5", "tap ContainerMode/btnBack", "wait 0.5");
			Assert.Equal(0f, p.Find("PageContainer").transform.localPosition.x);
			p.Do("drag PageContainer -100 0", "wait 0.5");
			Assert.Equal(-320f, p.Find("PageContainer").transform.localPosition.x);
			// Level 0, then grid cell 0, start the game in number mode.
			p.Do("tap levelContainer/0", "wait 0.5", "tap GridContainer/0", "wait 0.1");
			Assert.Equal("SceneGamePM", Engine.CurrentScene);
			Assert.Equal(DataConfig.MODE_NUMBER, GamePMNoAd.mode);
		}
	}

	[Fact]
	public void Job13_MergedSelectionRendersSetsOpensLevelsAndReselectsOnReturn()
	{
		using (Play p = new Play("SceneSetSelect")) {
			// Eight sets are listed, and set 1 is locked at first.
			Assert.Equal(8, p.Find("SetContainer").transform.childCount);
			Assert.Equal("levelselection_number_locked", p.Get<UISprite>("SetContainer/1").spriteName);
			// With levels 0 to 4 saved as finished, reopening set 0 selects level 5, the first
			// unfinished one.
			for (int i = 0; i < 5; i++) ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, i);
			p.Do("tap SetContainer/1", "tap SetContainer/0");
			Assert.True(p.Active("ContainerSet/LevelContainer/5/selected"));
			// Level 9 is not open yet, so its tap leaves the selection scene loaded.
			p.Do("tap ContainerSet/LevelContainer/9");
			Assert.Equal("SceneSetSelect", Engine.CurrentScene);
			p.Do("tap ContainerSet/LevelContainer/2", "wait 1.5");
			Assert.Equal("NO SWEAT - 3", p.Text("Container/TxtLevel"));
			// Reloading the selection after closing the game reselects the level last played, 2,
			// and not level 5.
			p.Do("tap btnClose", "scene SceneSetSelect");
			Assert.True(p.Active("ContainerSet/LevelContainer/2/selected"));
			Assert.False(p.Active("ContainerSet/LevelContainer/5/selected"));
		}
	}

	[Fact]
	public void Job14_FoldableListOpensOnePanelAndRestacks()
	{
		using (Play p = new Play("SceneDiffList")) {
			// Only panel 0 starts open, and panel 2's grid has 30 levels laid out strictly left to
			// right.
			ContainerDifficulty[] panels = Enumerable.Range(0, 4).Select(i => p.Get<ContainerDifficulty>("BtnAlignContainer/" + i)).ToArray();
			Assert.Equal(new[] { true, false, false, false }, panels.Select(c => c.isOpen));
			Transform grid = p.Find("BtnAlignContainer/2/Scroll/Grid").transform;
			Assert.Equal(30, grid.childCount);
			Assert.All(Enumerable.Range(1, 29), i => Assert.True(grid.GetChild(i).localPosition.x > grid.GetChild(i - 1).localPosition.x));
			float y = panels[2].transform.localPosition.y;
			// The tap on panel 3 comes 0.1 s after the one on panel 2 and has no effect. Only
			// panel 2 ends open, 143 high and 72 higher than before, while panel 0's scroll has
			// faded to 0.
			p.Do("tap BtnAlignContainer/2", "wait 0.1", "tap BtnAlignContainer/3", "wait 1");
			Assert.Equal(new[] { false, false, true, false }, panels.Select(c => c.isOpen));
			Assert.Equal(143f, panels[2].BtnHeight, 2);
			Assert.Equal(y + 72f, panels[2].transform.localPosition.y, 2);
			Assert.Equal(0f, p.Get<UIPanel>("BtnAlignContainer/0/Scroll").alpha);
			Assert.Equal("TOUGH", p.Text("BtnAlignContainer/2/TxtDifficulty"));
		}
	}

	[Fact]
	public void Job15_DifficultyButtonsFollowProgress()
	{
		using (Play p = new Play("SceneDiffButtons")) {
			// At first only difficulty 0 is unlocked; finishing its level 29 unlocks difficulties
			// 1 and 2 but not 3, as in Job07.
			Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(0, 4).Select(i => p.Active("UI Root/" + i + "/Lock")));
			Assert.Equal("MODERATE", p.Text("UI Root/1/TxtDiff"));
			ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, 29);
			p.Do("scene SceneDiffButtons");
			Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => p.Active("UI Root/" + i + "/Lock")));
		}
	}

	[Fact]
	public void Job16_PageGridOpensAroundFinishedLevelsAndPreviews()
	{
		using (Play p = new Play("ScenePageGrid")) {
			// At first level 0 is active and level 1 inactive. Once level 0 is finished, it shows
			// complete and exactly levels 1, 5 and 6 become active.
			Assert.Equal(new[] { DataConfig.STATUS_ACTIVE, DataConfig.STATUS_INACTIVE }, new[] { 0, 1 }.Select(i => p.Get<BtnDotScript>("GridContainer/" + i).Status));
			Assert.Equal("TUTORIAL", p.Text("TxtLevelLabel"));
			ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, 0);
			p.Do("scene ScenePageGrid");
			Assert.Equal(DataConfig.STATUS_COMPLETE, p.Get<BtnDotScript>("GridContainer/0").Status);
			Assert.Equal(new[] { 1, 5, 6 }, Enumerable.Range(0, 30).Where(i => p.Get<BtnDotScript>("GridContainer/" + i).Status == DataConfig.STATUS_ACTIVE));
			// Tapping level 6 previews it, with 2 moves and preview cell 1 at -2, and start opens
			// it as NO SWEAT - 7.
			p.Do("tap GridContainer/6");
			Assert.Equal("MOVES 2", p.Text("TxtLevelLabel"));
			Assert.Equal("-2", p.Text("PreviewContainer/1/CellNumber/NumValue"));
			p.Do("tap btnStartLevel", "wait 1.5");
			Assert.Equal("NO SWEAT - 7", p.Text("Container/TxtLevel"));

			// Level 1 opens as a tutorial, and solving it reports LevelTutorial for number mode.
			p.Do("scene ScenePageGrid", "tap GridContainer/1", "tap btnStartLevel", "wait 1.5");
			Assert.True(GamePMNoAd.isTutorial);
			p.Solve(0, 1);
			Assert.Contains("[analytics] LevelTutorial mode=MODE_NUMBER", p.Said());
		}
	}

	[Fact]
	public void Job17_TheGameBorrowsTheCachedCellsAndGivesThemBack()
	{
		using (Play p = new Play()) {
			// In the game the cache root is empty, and board cell 4 is the very object at entry 4
			// of the cached cell list; closing puts all 36 back under the cache root.
			p.Do("tap btnStart", Menu, "tap LevelContainer/0", "wait 0.5", "tap ContainerLevel/LevelContainer/0", "wait 1");
			Assert.Equal(0, p.Find("UI RootforCache").transform.childCount);
			Assert.Same(DataConfig.i.allCellList[4], p.Find("CellContainer").transform.GetChild(4).gameObject);
			p.Do("tap btnClose", "wait 0.5");
			Assert.Equal(36, p.Find("UI RootforCache").transform.childCount);
			Assert.All(DataConfig.i.allCellList, c => Assert.Same(p.Find("UI RootforCache").transform, c.transform.parent));
		}
	}

	[Fact]
	public void Job18_EarlyStageSpreadsWinsLocksAndRefreshes()
	{
		using (Play p = new Play("SceneLevelSelect")) {
			// Level 6 of the early stage allows 2 moves.
			p.Do("tap UI Root(LevelSelect)/6", "wait 0.1");
			Assert.Equal("Moves : 2", p.Text("LabelMoves"));
			// 0.3 s after cell 5 is tapped, neighbour cell 4 is at the enlarge alpha; 0.3 s later
			// cell 5 reads 0 and cell 4 reads -1.
			p.Do("tap BtnCell5", "wait 0.3");
			Assert.Equal(ConfigContainer.EnlargeAlpha, p.Get<UISprite>("BtnCell4/bg").alpha);
			p.Do("wait 0.3");
			Assert.Equal("[b]0[/b]", p.Get<UILabel>("BtnCell5/Label").text);
			Assert.Equal("[b]-1[/b]", p.Get<UILabel>("BtnCell4/Label").text);
			// Tapping cell 0 wins the level and shows btnNext.
			p.Do("tap BtnCell0", "wait 0.6");
			Assert.True(p.Active("btnNext"));
			// On the next level, two taps use up both moves without a win. The next button stays
			// hidden and the board stops taking taps until refresh restores 2 moves and cell 0's
			// value of 2.
			p.Do("tap btnNext", "tap BtnCell3", "wait 0.6", "tap BtnCell0", "wait 0.6");
			Assert.Equal("Moves : 0", p.Text("LabelMoves"));
			Assert.False(p.Active("btnNext"));
			Assert.False(p.Get<GameContainerScript>("GameContainer").isClickable);
			p.Do("tap BtnRefresh");
			Assert.Equal("Moves : 2", p.Text("LabelMoves"));
			Assert.Equal("[b]2[/b]", p.Get<UILabel>("BtnCell0/Label").text);
		}
	}

	[Fact]
	public void Job19_InventoryEquipsListedAndRandomItemsAndSlotsSwap()
	{
		using (Play p = new Play("SceneInventory")) {
			// A sword and leather armor are equipped at the start.
			Assert.Equal("Sword", p.Text("SlotWeapon/Label"));
			Assert.Equal("Leather Armor", p.Text("SlotBody/Label"));
			// The random button equips something in one of the four slots and prints it.
			p.Do("tap BtnRandom", "wait 0.1");
			Assert.Matches(@"\[inventory\] (Weapon|Body|Head|Shield): \w", p.Said());
			// Tapping the weapon slot empties it; tapping the body slot and then the weapon slot
			// fills the weapon slot again.
			p.Do("tap SlotWeapon", "wait 0.1");
			Assert.Equal(string.Empty, p.Text("SlotWeapon/Label"));
			p.Do("tap SlotBody", "tap SlotWeapon", "wait 0.1");
			Assert.NotEqual(string.Empty, p.Text("SlotWeapon/Label"));
		}
	}
}
