using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does, on a prefs file of its own, sends the host's commands and
/// reads what it printed and shows.
/// </summary>
public sealed class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "zero-test-" + Guid.NewGuid() + ".txt");
	readonly TextWriter console = Console.Out;
	StringWriter output;

	public Play(string scene = "SceneSplash") { Launch(scene); }

	static Dictionary<FieldInfo, object> firstValues;
	static HashSet<FieldInfo> emptyFirst;

	/// <summary>A new start of the program: every static goes back to its first value (collections
	/// that started empty are emptied), the prefs file stays.</summary>
	public void Launch(string scene = "SceneSplash")
	{
		if (firstValues == null) {
			firstValues = new Dictionary<FieldInfo, object>();
			emptyFirst = new HashSet<FieldInfo>();
			foreach (Assembly asm in new[] { typeof(GamePMNoAd).Assembly, typeof(Engine).Assembly }) {
				foreach (Type t in asm.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.IsEnum && !t.IsInterface)) {
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsLiteral || f.IsInitOnly) continue;
						firstValues[f] = f.GetValue(null);
						if (firstValues[f] is ICollection c && c.Count == 0) emptyFirst.Add(f);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
			if (emptyFirst.Contains(first.Key)) {
				if (first.Value is IList list) list.Clear(); else ((IDictionary)first.Value).Clear();
			}
			first.Key.SetValue(null, first.Value);
		}
		PlayerPrefs.FilePath = prefs;
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start(scene);
	}

	public void Restart(string scene = "SceneSplash")
	{
		PlayerPrefs.Save();
		Launch(scene);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	/// <summary>What the devices printed since the last call.</summary>
	public string Said()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	public GameObject Find(string path)
	{
		GameObject go = Program.Find(path);
		Assert.True(go != null, "no active object at " + path);
		return go;
	}

	public T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }

	public bool Active(string path) { return Program.Find(path) != null; }

	public string Text(string path) { return Program.Plain(Get<UILabel>(path).text); }

	/// <summary>Opens the game scene at a level, as the menu hands it on, and waits for the board.</summary>
	public void Open(int page, int level, string mode = DataConfig.MODE_NUMBER)
	{
		string[] diffs = { DataConfig.DIFF_NOSWEAT, DataConfig.DIFF_MODERATE, DataConfig.DIFF_TOUGH, DataConfig.DIFF_IMPOSSIBLE };
		GamePMNoAd.difficulty = diffs[page];
		GamePMNoAd.pageIndex = page;
		GamePMNoAd.level = level;
		GamePMNoAd.mode = mode;
		Do("scene SceneGamePM", "wait 1.5");
	}

	/// <summary>Taps the board's cells in the order that solves it: createSeq backwards.</summary>
	public void Solve(int page, int level)
	{
		foreach (string cell in DataConfig.i.GetLevelData(DataConfig.MODE_NUMBER, page, level).createSeq.Split(',').Reverse()) Do("tap CellContainer/" + cell, "wait 0.6");
	}

	public int Cell(int index) { return Find("CellContainer").transform.GetChild(index).GetComponent<CellPMScript>().numValue; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
