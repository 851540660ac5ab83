/*
 * Tests the game's rules at two levels: pure helpers (neighbour spread, direction names, level
 * data replayed in memory) are called directly, while board, stage, progress and event behaviour
 * runs through Play, which starts the program, sends tap and wait commands and reads cells, labels
 * and printed lines. Each Play test opens its own program on a fresh prefs file and disposes it,
 * so progress saved in one test never reaches another. Statics changed inside a test, such as
 * GamePMNoAd.mode, go back to their first values on the next Launch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>The rules the jobs rest on: the spread, the board's end states, undo and redo, the
/// data, progress and events.</summary>
public class RuleTests
{
	[Fact]
	public void SpreadReachesTheNeighboursInsideTheGridOnly()
	{
		// Arguments are index, rows, cols. The result order is not fixed, so it is sorted before
		// comparing; corner 0 of a 3x3 grid has only three neighbours.
		Assert.Equal(new[] { 1, 3, 4 }, ZeroUtil.GetAffected(0, 3, 3).OrderBy(i => i));
		Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7, 8 }, ZeroUtil.GetAffected(4, 3, 3).OrderBy(i => i));
		// Index 7 sits on the right edge of a 4x4 grid, so 8, the first cell of the next row, must
		// not count as a neighbour.
		Assert.Equal(new[] { 2, 3, 6, 10, 11 }, ZeroUtil.GetAffected(7, 4, 4).OrderBy(i => i));
		Assert.Equal(new[] { 23, 24, 28 }, ZeroUtil.GetAffected(29, 6, 5).OrderBy(i => i));
		// Index 5 starts row 1 of a 5-column grid; 4, the end of row 0, must not count as a
		// neighbour.
		Assert.Equal(new[] { 0, 1, 6, 10, 11 }, ZeroUtil.GetAffected(5, 6, 5).OrderBy(i => i));
		// Cell 2 is the top-right corner, so the up-right direction (DIR_9, per the mapping in the
		// next test) leaves the grid.
		Assert.False(ZeroUtil.isExist(2, ZeroUtil.DIR_9, 3, 3));
		Assert.False(ZeroUtil.isExist(6, ZeroUtil.DIR_1, 3, 3));
		Assert.True(ZeroUtil.isExist(4, ZeroUtil.DIR_3, 3, 3));
	}

	[Fact]
	public void ValidateGuideNamesTheDirectionOfEachNeighbour()
	{
		Dictionary<int, string> around = new Dictionary<int, string> {
			{ 6, ZeroUtil.DIR_7 }, { 7, ZeroUtil.DIR_UP }, { 8, ZeroUtil.DIR_9 }, { 11, ZeroUtil.DIR_LEFT },
			{ 13, ZeroUtil.DIR_RIGHT }, { 16, ZeroUtil.DIR_1 }, { 17, ZeroUtil.DIR_DOWN }, { 18, ZeroUtil.DIR_3 }
		};
		// Around centre 12 of a 5x5 grid, each of the eight neighbours gets its own direction
		// name.
		Assert.All(around, n => Assert.Equal(n.Value, ZeroUtil.ValidateGuide(12, n.Key, 5, 5)));
		// A cell that does not touch 12 gets an empty string rather than a direction.
		Assert.Equal(string.Empty, ZeroUtil.ValidateGuide(12, 0, 5, 5));
	}

	[Fact]
	public void EveryBoardIsSolvedByItsCreateSeqBackwardsInItsMoves()
	{
		// Four pages of 30 number levels each; page p has 3 + p rows.
		for (int page = 0; page < 4; page++) {
			Assert.Equal(30, DataConfig.i.TotalLevels(page));
			for (int level = 0; level < 30; level++) {
				LevelData data = DataConfig.i.GetLevelData(DataConfig.MODE_NUMBER, page, level);
				Assert.Equal(3 + page, data.rows);
				string[] cells = data.Sets.Split(',');
				// Tapping the creation sequence backwards must undo the board, and its length is
				// the level's move count.
				int[] seq = data.createSeq.Split(',').Select(int.Parse).Reverse().ToArray();
				Assert.Equal(data.moves, seq.Length);
				foreach (int tap in seq) {
					int v = int.Parse(cells[tap]);
					Assert.NotEqual(0, v);
					foreach (int n in ZeroUtil.GetAffected(tap, data.rows, data.cols)) {
						// A tap adds its value to each neighbour, so a tapped 2 turns a
						// neighbouring -2 into 0; holes (" ") are skipped and stay holes.
						if (cells[n] != " ") cells[n] = (int.Parse(cells[n]) + v).ToString();
					}
					cells[tap] = "0";
				}
				// A solved board holds only zeros and holes; the page/level pair labels any
				// failure.
				Assert.All(cells, c => Assert.True(c == "0" || c == " ", page + "/" + level));
			}
		}
	}

	[Fact]
	public void TutorialStepsAndPageLettersComeFromTheData()
	{
		Assert.NotNull(DataConfig.i.GetTutorial(DataConfig.MODE_NUMBER, 0, 0, 1));
		// Level 0 of page 0 has a tutorial step 1 but no step 2, and PM mode has none there.
		Assert.Null(DataConfig.i.GetTutorial(DataConfig.MODE_NUMBER, 0, 0, 2));
		Assert.Null(DataConfig.i.GetTutorial(DataConfig.MODE_PM, 0, 0, 0));
		Assert.Equal("TTT11", DataConfig.i.GetSets(0).Substring(0, 5));
		Assert.Equal(30, DataConfig.i.GetSets(3).Length);
		// Level 29 is the last on page 1, so nothing follows it.
		Assert.False(DataConfig.i.HasNext(DataConfig.MODE_NUMBER, 1, 29));
	}

	[Fact]
	public void ATapOnZeroTakesNoMove()
	{
		using (Play p = new Play()) {
			p.Open(0, 5);
			p.Do("tap CellContainer/0", "wait 0.6");
			// An undo button at alpha 0.3 means no move was recorded, and neighbour 3 still holds
			// 2.
			Assert.Equal(0.3f, p.Get<UIWidget>("btnUndo").alpha);
			Assert.Equal(2, p.Cell(3));
		}
	}

	[Fact]
	public void OutOfMovesAndNoPossibleMovesEndTheBoard()
	{
		using (Play p = new Play()) {
			p.Open(0, 3);
			p.Do("tap CellContainer/0", "wait 0.6");
			Assert.Equal("OUT OF MOVES", p.Text("Container/TxtMoves"));

			p.Open(0, 6);
			p.Do("tap CellContainer/1", "wait 0.6");
			Assert.Equal("NO POSSIBLE MOVES!", p.Text("Container/TxtMoves"));
			int before = p.Cell(0);
			// Once no move is possible, further taps change no cell and the completion panel never
			// shows.
			p.Do("tap CellContainer/0", "wait 0.6");
			Assert.Equal(before, p.Cell(0));
			Assert.False(p.Active("Container/TxtCompleteContainer"));
		}
	}

	[Fact]
	public void TheLastEarlyStageLeadsNowhereAndRefreshesItself()
	{
		using (Play p = new Play("SceneStage")) {
			// The stage number is set before the scene reloads, so the scene starts on that stage.
			GameContainerScript.level = 30;
			p.Do("scene SceneStage", "wait 0.1");
			LevelData data = DataConfig.i.GetLevelData(DataConfig.MODE_NUMBER, 0, 29);
			foreach (string cell in data.createSeq.Split(',').Reverse()) p.Do("tap BtnCell" + cell, "wait 0.6");
			// Next leads nowhere on this stage, so the refresh after it must restore the starting
			// moves and all nine cell labels from Sets.
			p.Do("tap btnNext", "tap BtnRefresh");
			Assert.Equal("Moves : " + data.moves, p.Text("LabelMoves"));
			Assert.Equal(data.Sets.Split(','), Enumerable.Range(0, 9).Select(i => p.Text("BtnCell" + i + "/Label")));
		}
	}

	[Fact]
	public void UndoReplaysTheKeptTapsAndANewTapDropsTheRedo()
	{
		using (Play p = new Play()) {
			p.Open(0, 12);
			p.Do("tap CellContainer/2", "wait 0.6");
			int[] first = Enumerable.Range(0, 9).Select(p.Cell).ToArray();
			// Undo rebuilds the board as it stood after the first tap.
			p.Do("tap CellContainer/8", "wait 0.6", "tap btnUndo", "wait 0.6");
			Assert.Equal(first, Enumerable.Range(0, 9).Select(p.Cell).ToArray());
			p.Do("tap CellContainer/4", "wait 0.6");
			// A new tap after an undo clears the redo, dimming its button, and a redo then changes
			// nothing.
			Assert.Equal(0.3f, p.Get<UIWidget>("btnRedo").alpha);
			int[] now = Enumerable.Range(0, 9).Select(p.Cell).ToArray();
			p.Do("tap btnRedo", "wait 0.6");
			Assert.Equal(now, Enumerable.Range(0, 9).Select(p.Cell).ToArray());
		}
	}

	[Fact]
	public void SafeAddValueSumsNumbersCancelsSymbolsAndKeepsHoles()
	{
		using (Play p = new Play()) {
			p.Open(1, 3);
			GamePMNoAd game = p.Get<GamePMNoAd>("Container");
			MethodInfo add = typeof(GamePMNoAd).GetMethod("SafeAddValue", BindingFlags.Instance | BindingFlags.NonPublic);
			// SafeAddValue is private, so it is called by reflection on the live game.
			string Add(string origin, string value) { return (string)add.Invoke(game, new object[] { origin, value }); }
			Assert.Equal("1", Add("3", "-2"));
			Assert.Equal(" ", Add(" ", "2"));
			Assert.Equal(string.Empty, Add(string.Empty, "2"));
			// In PM mode, opposite signs cancel to 0, equal signs stay as one symbol (1 + 1 gives
			// 1), and 0 takes the added sign.
			GamePMNoAd.mode = DataConfig.MODE_PM;
			Assert.Equal("0", Add("-1", "1"));
			Assert.Equal("0", Add("1", "-1"));
			Assert.Equal("1", Add("1", "1"));
			Assert.Equal("-1", Add("0", "-1"));
			// Number mode is set back before the taps, so the board replays in its own mode.
			GamePMNoAd.mode = DataConfig.MODE_NUMBER;

			p.Do("tap CellContainer/5", "wait 0.6", "tap btnUndo", "wait 0.6", "tap btnRedo", "wait 0.6");
			// After the tap, undo and redo, cell 0 is still not active.
			Assert.False(p.Active("CellContainer/0"));
		}
	}

	[Fact]
	public void LevelsAndSetsOpenFromFinishedLevelsOfTheirOwnMode()
	{
		using (Play p = new Play("SceneDiffButtons")) {
			ZeroUserData data = ZeroUserData.i;
			Assert.True(data.IsLevelActive(DataConfig.MODE_NUMBER, 1, 0));
			Assert.False(data.IsLevelActive(DataConfig.MODE_NUMBER, 1, 5));
			data.SaveFinished(DataConfig.MODE_NUMBER, 1, 4);
			Assert.True(data.IsLevelActive(DataConfig.MODE_NUMBER, 1, 5));
			Assert.Equal(new[] { true, false }, new[] { 5, 6 }.Select(l => data.IsActive(DataConfig.MODE_NUMBER, 1, l)));
			// Progress counts per mode: PM finishes never open number levels or sets.
			Assert.False(data.IsLevelActive(DataConfig.MODE_PM, 1, 5));

			data.SaveFinished(DataConfig.MODE_PM, 0, 29);
			Assert.False(data.IsSetActive(DataConfig.MODE_NUMBER, 1));
			data.SaveFinished(DataConfig.MODE_NUMBER, 0, 29);
			// Finishing page 0 opens sets 0 to 2; set 3 needs page 2's level 29, and level 28 is
			// not enough.
			Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => data.IsSetActive(DataConfig.MODE_NUMBER, i)));
			data.SaveFinished(DataConfig.MODE_NUMBER, 2, 28);
			Assert.False(data.IsSetActive(DataConfig.MODE_NUMBER, 3));
			data.SaveFinished(DataConfig.MODE_NUMBER, 2, 29);
			Assert.True(data.IsSetActive(DataConfig.MODE_NUMBER, 3));
			Assert.False(data.IsSetActive(DataConfig.MODE_NUMBER, 4));
		}
	}

	[Fact]
	public void SaveFinishedKeepsEachIdOnce()
	{
		using (Play p = new Play("SceneDiffButtons")) {
			ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, 3);
			ZeroUserData.i.SaveFinished(DataConfig.MODE_PM, 0, 3);
			ZeroUserData.i.SaveFinished(DataConfig.MODE_NUMBER, 0, 3);
			// Ids are stored as mode letter, page and level, each appended after a comma; the
			// repeated number id is not added again.
			Assert.Equal(",N_0_3,P_0_3", ZeroUserData.i.GetRawLevelData());
		}
	}

	[Fact]
	public void LevelEventsAreNamedByModeAndOnlyFinishAndCloseAreSent()
	{
		using (Play p = new Play("SceneDiffButtons")) {
			// Clears what the program printed at start-up, so only the event lines remain.
			p.Said();
			ZeroAnalytics.SendLevelEvent(ZeroAnalytics.LevelFinished, 1, 2, DataConfig.MODE_PM, 3.5f, 4, 1);
			ZeroAnalytics.SendLevelEvent(ZeroAnalytics.LevelClose, 1, 2, DataConfig.MODE_NUMBER, 3.5f, 4, 1);
			ZeroAnalytics.SendLevelEvent(ZeroAnalytics.RateApp, 1, 2, DataConfig.MODE_NUMBER, 3.5f, 4, 1);
			// The event name begins Clear or Close, then the mode letter and page_level; RateApp
			// prints nothing. Carriage returns are removed so line endings do not matter.
			Assert.Equal("[analytics] ClearP_1_2 duration=3.5 moves=4 refresh=1\n[analytics] CloseN_1_2 duration=3.5 moves=4 refresh=1\n", p.Said().Replace("\r", string.Empty));
		}
	}
}
