// The console program that plays the engine's part: it registers the scenes and prefabs, loads
// the first scene, steps frames of 1/60 s and reads the player's commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: tap PATH | drag PATH DX DY | wait SECONDS | show [PATH] | answer BUTTON | scene NAME | quit";

	public static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "SceneSplash");
		Run(Console.In);
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>Registers the scenes, loads the first and runs the frame where its scripts start.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.LoadLevel(scene);
		Engine.Step();
		Engine.Step();
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null) {
			try {
				if (!Command(line.Trim())) return;
			}
			catch (Exception e) {
				Console.Error.WriteLine("error: " + e);
			}
		}
	}

	/// <summary>Carries out one command; false on quit.</summary>
	public static bool Command(string line)
	{
		if (line.Length == 0) return true;
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		switch (verb) {
		case "tap":
			Tap(rest);
			break;
		case "drag":
			string[] parts = rest.Split(' ');
			float dx = float.Parse(parts[parts.Length - 2], CultureInfo.InvariantCulture);
			float dy = float.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture);
			Drag(string.Join(" ", parts.Take(parts.Length - 2)), dx, dy);
			break;
		case "wait":
			Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
			break;
		case "show":
			Console.Out.Write(Show(rest));
			break;
		case "answer":
			if (!NPBinding.UI.Answer(rest)) Console.Out.WriteLine("no open alert with the button " + rest);
			Engine.Step();
			break;
		case "scene":
			Engine.LoadLevel(rest);
			Engine.Step();
			Engine.Step();
			break;
		case "quit":
			return false;
		default:
			Console.Out.WriteLine(Usage);
			break;
		}
		return true;
	}

	/// <summary>Object names joined by '/' from any active object; a number is the child at that
	/// index. Null when no active object is there.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]);
		foreach (string name in names.Skip(1)) {
			if (go == null) return null;
			Transform t = int.TryParse(name, out int index)
				? (index < go.transform.childCount ? go.transform.GetChild(index) : null)
				: Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).FirstOrDefault(c => c.gameObject.name == name && c.gameObject.activeSelf);
			go = t == null ? null : t.gameObject;
		}
		return go != null && go.activeInHierarchy ? go : null;
	}

	static GameObject Target(string path)
	{
		GameObject go = Find(path);
		if (go == null) Console.Out.WriteLine("no active object at " + path);
		return go;
	}

	/// <summary>A tap as NGUI sends it: press, release, click.</summary>
	public static void Tap(string path)
	{
		GameObject go = Target(path);
		if (go == null) return;
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
		Engine.Step();
	}

	public static void Drag(string path, float dx, float dy)
	{
		GameObject go = Target(path);
		if (go == null) return;
		go.SendMessage("OnDrag", new Vector2(dx, dy));
		go.SendMessage("OnDragEnd");
		Engine.Step();
	}

	/// <summary>The host's screen: the active objects with their positions, label texts (without
	/// NGUI's colour marks), sprite names and alpha.</summary>
	public static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path.Length > 0) {
			GameObject go = Target(path);
			if (go != null) Show(go, 0, sb);
		}
		else {
			foreach (GameObject root in Engine.Roots) {
				// the cell cache sits off screen
				if (root.name == "UI RootforCache") sb.Append(root.name + " (" + root.transform.childCount + " cells kept)\n");
				else Show(root, 0, sb);
			}
		}
		return sb.ToString();
	}

	static void Show(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeInHierarchy) return;
		sb.Append(new string(' ', depth * 2)).Append(go.name);
		Vector3 pos = go.transform.localPosition;
		if (pos.x != 0 || pos.y != 0) sb.Append(" at (" + Mathf.RoundToInt(pos.x) + ", " + Mathf.RoundToInt(pos.y) + ")");
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) sb.Append(" [" + sprite.spriteName + "]");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && label.text.Length > 0) sb.Append(" \"" + Plain(label.text).Replace("\n", "\\n") + "\"" + (label.color.ToString() == "ffffff" ? string.Empty : " #" + label.color));
		UIRect rect = go.GetComponent<UIRect>();
		if (rect != null && rect.alpha < 0.995f) sb.Append(" alpha " + rect.alpha.ToString("0.00", CultureInfo.InvariantCulture));
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null && panel.height < 1f) {
			sb.Append(" (clipped shut)\n");
			return;
		}
		sb.Append('\n');
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
	}

	public static string Plain(string text)
	{
		return Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-|/?b)\]", string.Empty);
	}
}
