/*
 * Grid and text helpers shared by the game. Grid cells are numbered row by row, index = row * cols
 * + col. isExist says whether a neighbour in one of eight directions stays on the grid,
 * GetIndexDirect gives that neighbour's index, and GetAffected combines both to list every in-grid
 * neighbour. The rest builds NGUI colour markup that shows the letter O in another colour, parses
 * and caches hex colours, builds level ids, and fills the message and direction lists on demand,
 * which Reset can also rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZeroUtil {

	public static string DIR_LEFT = "left";
	public static string DIR_RIGHT = "right";
	public static string DIR_UP = "up";
	public static string DIR_DOWN = "down";
	/// <summary>
	/// Per the offsets in GetIndexDirect and isExist, DIR_7 is up-left, DIR_9 up-right, DIR_1
	/// down-left and DIR_3 down-right.
	/// </summary>
	public static string DIR_7 = "dir7";
	public static string DIR_1 = "dir1";
	public static string DIR_3 = "dir3";
	public static string DIR_9 = "dir9";

	private static List<string> GoodJobMessage;

	public static List<string> DirList;
	
	private static Hashtable HexColorTable = new Hashtable();

	private static Hashtable ColorTextMap = new Hashtable();

	public static void Reset(){

		ZeroUtil.GoodJobMessage = new List<string> ();
		GoodJobMessage.Add ("GOOD JOB!");
		GoodJobMessage.Add ("AWESOME!");
		GoodJobMessage.Add ("NOICE!");

		ZeroUtil.DirList = new List<string> ();
		DirList.Add (DIR_UP);
		DirList.Add (DIR_DOWN);
		DirList.Add (DIR_LEFT);
		DirList.Add (DIR_RIGHT);
		DirList.Add (DIR_1);
		DirList.Add (DIR_3);
		DirList.Add (DIR_7);
		DirList.Add (DIR_9);
	}
	

	/// <summary>
	/// With rows = cols = 3, the centre cell 4 yields all eight neighbours, while corner 0 yields
	/// only 1, 3 and 4, in the order of the array below.
	/// </summary>
	public static List<int> GetAffected(int index, int rows, int cols){
		List<int> arr = new List<int>();

		string[] DirList = new string[8] {DIR_LEFT, DIR_RIGHT, DIR_UP, DIR_DOWN,DIR_7, DIR_1, DIR_3, DIR_9};

		foreach(string d in DirList){
			if(isExist(index,d,rows,cols)){
				arr.Add(GetIndexDirect(index,d,rows,cols));
			}
		}

		return arr;
	}
	
	public static bool isExist(int index, string direction, int rows, int cols)
	{
		//INORDER : L->R->U->D
		if(direction==DIR_LEFT && index%cols==0)
		{
			return false;
		}
		if(direction==DIR_RIGHT && index%cols==cols-1)
		{
			return false;
		}
		if(direction==DIR_UP && index<cols)
		{
			return false;
		}
		if(direction==DIR_DOWN && index>=cols*(rows-1))
		{
			return false;
		}
		// A diagonal exists only when both of its straight components do, so edges and corners
		// drop it.
		if (direction == DIR_7) {
			return isExist(index, DIR_UP, rows, cols) && isExist (index, DIR_LEFT, rows, cols);
		}
		if (direction == DIR_9) {
			return isExist(index, DIR_UP, rows, cols) && isExist (index, DIR_RIGHT, rows, cols);
		}
		if (direction == DIR_1) {
			return isExist(index, DIR_DOWN, rows, cols) && isExist (index, DIR_LEFT, rows, cols);
		}
		if (direction == DIR_3) {
			return isExist(index, DIR_DOWN, rows, cols) && isExist (index, DIR_RIGHT, rows, cols);
		}
		return true;
	}

	private static int GetIndex(int index, int rowDelta, int colDelta, int rows, int cols){
		int currentRow = Mathf.FloorToInt (index / cols);
		int currentCol = index % cols;

		return (currentRow + rowDelta) * cols + (currentCol + colDelta);
	}

	private static int GetIndexDirect(int index, string dir, int rows, int cols){
		if (dir == DIR_LEFT) {
			return index - 1;
		}
		else if (dir == DIR_RIGHT) {
			return index + 1;
		}
		else if (dir == DIR_UP) {
			return index - cols;
		}
		else if (dir == DIR_DOWN) {
			return index + cols;
		}
		else if (dir == DIR_7) {
			return index - 1 - cols;
		}
		else if (dir == DIR_9) {
			return index + 1 - cols;
		}
		else if (dir == DIR_1) {
			return index - 1 + cols;
		}
		else if (dir == DIR_3) {
			return index +1 + cols;
		}

		return -1;
	}
	
	/// <summary>
	/// Turns a move between adjacent cells into a direction using k = from - to. With cols = 3,
	/// moving from 4 to 0 gives k = 4 = cols + 1, which is DIR_7. Any other difference leaves v
	/// empty. Here cols comes before rows, unlike the other grid helpers.
	/// </summary>
	public static string ValidateGuide(int from, int to, int cols, int rows){
		int k=from-to;
		string v=string.Empty;
		if(k==1)
		{
			v=ZeroUtil.DIR_LEFT;
		}
		else if(k==-1)
		{
			v=ZeroUtil.DIR_RIGHT;
		}
		else if(k==cols)
		{
			v=ZeroUtil.DIR_UP;
		}
		else if(k==-cols)
		{
			v=ZeroUtil.DIR_DOWN;
		}
		else if(k==cols-1)
		{
			v=ZeroUtil.DIR_9;
		}
		else if(k==cols+1)
		{
			v=ZeroUtil.DIR_7;
		}
		else if(k==-cols-1)
		{
			v=ZeroUtil.DIR_3;
		}
		else if(k==-cols+1)
		{
			v=ZeroUtil.DIR_1;
		}


		return v;
	}
	
	public static string GetWhiteZeroOnColor(string txt, string color){
		txt = "[" + color + "]" + txt + "[-]";
		// Closes the current colour around each O and reopens it afterwards, so "ZERO" becomes
		// [c]ZER[-][white]O[-][c][-], where c is the given colour.
		txt = txt.Replace ("O", "[-][" + ConfigContainer.RGBWhite + "]O[-][" + color + "]");
		return txt;
	}


	
	public static string GetWhiteZero(string txt){
		txt = "[" + ConfigContainer.RGBGreen + "]" + txt + "[-]";
		txt = txt.Replace ("O", "[" + ConfigContainer.RGBWhite + "]O[-]");
		
		return txt;
	}

	public static Color HexToColor(string hex){
		// Empty or non-six-character input falls back to FFFFFF. Each parsed colour is cached by
		// its hex string; for example, "FF8000" gives r = 255, g = 128, b = 0 at full alpha.
		if(hex == string.Empty || hex.Length != 6){
			hex = "FFFFFF";
		}
		
		if(HexColorTable[hex] != null){
			return (Color)HexColorTable[hex];
		}
		
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		Color color =  new Color32(r,g,b,255);
		HexColorTable[hex] = color;
		
		return color;
	}


	public static void LogResult(int page, int level, string mode, string status, int elapsed, int move){
	}


	//======DATA UTIL ====


	public static string GetLevelId(string mode, int pageIndex, int level){

		string prefix = string.Empty;
		// Ids look like P_2_4 for MODE_PM, page 2, level 4, or N_2_4 for MODE_NUMBER. Any other
		// mode gets no prefix, as in _2_4.
		if (mode == DataConfig.MODE_PM) {
			prefix = "P";
		} else if (mode == DataConfig.MODE_NUMBER) {
			prefix = "N";
		}
		return prefix + "_" + pageIndex + "_" + level;
	}

	public static string GetWhiteZeroedText(string text, string hexColor){
		text = "["+hexColor+"]"+text+"[-]";
		// Replaces the digit 0, not the letter O, across the whole wrapped string, colour tag
		// included.
		return text.Replace("0","[ffffff]O[-]");
	}

	public static string GetRandomGoodJob(){
		if (GoodJobMessage == null) {
			GoodJobMessage = new List<string> ();
			GoodJobMessage.Add ("GOOD JOB!");
			GoodJobMessage.Add ("AWESOME!");
			GoodJobMessage.Add ("NOICE!");
		}

		// Scales a float from 0 to 10 by 100 and takes it modulo the list size: 3.456 gives 345,
		// and 345 % 3 = 0, which selects "GOOD JOB!".
		int ind = (Mathf.FloorToInt(UnityEngine.Random.Range(0f,10f) * 100) % GoodJobMessage.Count);
		return GoodJobMessage [ind];
	}

	public static List<string> GetDirList(){
		if (DirList == null) {
			DirList = new List<string> ();
			DirList.Add (DIR_UP);
			DirList.Add (DIR_DOWN);
			DirList.Add (DIR_LEFT);
			DirList.Add (DIR_RIGHT);
			DirList.Add (DIR_1);
			DirList.Add (DIR_3);
			DirList.Add (DIR_7);
			DirList.Add (DIR_9);
		}
		return DirList;
	}

	public static string GetColorText(string text, string defaultColor, string oColor){
		// Results are cached by the plain concatenation of the three arguments, so the markup is
		// built once per combination.
		string key = text+defaultColor+oColor;
		if(ColorTextMap[key] !=null){
			return (string)ColorTextMap[key];
		}

		text = "[" + defaultColor + "]" + text + "[-]";
		
		string str = text;

		try {
			str = text.Replace ("O", "[-][" + oColor + "]O[-][" + defaultColor + "]");		}
		catch (ArgumentException) {
			return text;
		}

		ColorTextMap[key] = str;

		return str;
	}
	

}
