/*
 * Static colours, alphas, a cell scale and timings, read directly as fields. The hex strings go
 * through ZeroUtil.HexToColor once, when the static fields are initialised. GetRandomColor picks
 * one of the five tap colours with equal chance, because the int overload of Random.Range excludes
 * its upper bound.
 */
using UnityEngine;

/// <summary>
/// Colours, alphas and timings of the cells and texts.
/// </summary>
public class ConfigContainer {
	public static string RGBWhite = "FFFFFF";
	public static string RGBGreen = "00e2b7";

	public static float DefaultAlpha = 0.1953125f;
	public static float EnlargeAlpha = 0.6f;

	public static Color NumPositive = ZeroUtil.HexToColor("00e2b7");
	public static Color NumZero = ZeroUtil.HexToColor("FFFFFF");
	public static Color NumNegative = ZeroUtil.HexToColor("ff5a5a");

	public static Vector3 CellScale = new Vector3(1.2f, 1.2f, 1f);

	public static float duration = 0.2f;
	public static float durationStay = 0.3f;

	static string[] tapColors = {"00e2b7", "ffb400", "4fc3f7", "ff5a5a", "b388ff"};

	public static Color GetRandomColor() {
		return ZeroUtil.HexToColor(tapColors[Random.Range(0, tapColors.Length)]);
	}
}
