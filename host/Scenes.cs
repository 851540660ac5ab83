// The scenes and prefabs the scripts name, built in code in place of the engine's scene and prefab
// files: just the objects the scripts look up, with the components they get and the values a scene
// would set in the inspector.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds every scene and prefab from code. Each builder creates the objects it needs and adds the
/// script components to them. The child names and positions matter, because the scripts and
/// Program.Find look objects up by name under their parents.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before Engine.LoadLevel, which can only load a name registered here. The prefab
	/// names are the ones the scripts load by name, for example PreviewRenderer loading "CellPM"
	/// through Resources.Load.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("SceneSplash", Splash);
		Engine.RegisterScene("SceneZero", Menu);
		Engine.RegisterScene("SceneGamePM", Game);
		Engine.RegisterScene("ScenePager", Pager);
		Engine.RegisterScene("SceneSetSelect", SetSelect);
		Engine.RegisterScene("SceneDiffList", DiffList);
		Engine.RegisterScene("SceneDiffButtons", DiffButtons);
		Engine.RegisterScene("ScenePageGrid", PageGrid);
		Engine.RegisterScene("SceneLevelSelect", LevelSelect);
		Engine.RegisterScene("SceneStage", Stage);
		Engine.RegisterScene("SceneInventory", Inventory);

		Engine.RegisterPrefab("CellPM", CellPM);
		// TLetter is a single sprite with no parent and no script.
		Engine.RegisterPrefab("TLetter", () => Sprite("TLetter", null, "tletter"));
		Engine.RegisterPrefab("GraphicDiffSelect", GraphicDiffSelect);
		Engine.RegisterPrefab("BtnLevelDot", BtnLevelDot);
		Engine.RegisterPrefab("BtnDiffContainer", BtnDiffContainer);
		Engine.RegisterPrefab("LevelContainer", LevelContainer);
		Engine.RegisterPrefab("BtnSetSelect", BtnSetSelect);
		Engine.RegisterPrefab("BtnSetLevel", BtnSetLevel);
	}

	// ---- helpers ----

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x and y are measured from the parent. A null
		// parent makes the object a scene root.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	/// <summary>
	/// The text defaults to empty, and Program.Show prints nothing for a label with empty text, so
	/// such labels appear in its listing by name only.
	/// </summary>
	static GameObject Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// The text goes on a child named "Label". Lookups such as FindChild("Label") in the inventory
	/// slots and in SetSelectMerged rely on that name.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		GameObject go = Sprite(name, parent, "button", x, y);
		Label("Label", go, text);
		return go;
	}

	/// <summary>A tween set up in the inspector: it waits, disabled, until a script plays it.</summary>
	static T Tween<T>(GameObject go, Action<T> setup = null) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		// A disabled tween does not advance, so it stays still until something plays it.
		tween.enabled = false;
		tween.duration = 0.3f;
		// setup runs after the 0.3 s default is set, so it can override it, as GraphicDiffSelect
		// does with 0.5 s.
		if (setup != null) setup(tween);
		return tween;
	}

	// ---- prefabs ----

	static GameObject CellPM()
	{
		GameObject go = Obj("CellPM", null);
		go.AddComponent<UIWidget>();
		go.AddComponent<CellPMScript>();
		Sprite("CellPlus", go, "cell_plus");
		Sprite("CellMinus", go, "cell_minus");
		Sprite("CellZero", go, "cell_zero");
		Label("NumValue", Sprite("CellNumber", go, "cell_number"));
		Sprite("ClickEffect", go, "click_effect");
		Sprite("EffectGuide", go, "effect_guide");
		// The hint pulse scales from 0.8 to 1.1 over the default 0.3 s.
		Tween<TweenScale>(Sprite("HintEffect", go, "hint_effect"), t => { t.from = new Vector3(0.8f, 0.8f, 1); t.to = new Vector3(1.1f, 1.1f, 1); });
		Sprite("ClickMe", go, "click_me");
		Tween<TweenScale>(Sprite("EffectSurround", go, "effectsurrounding1"), t => { t.from = new Vector3(0.5f, 0.5f, 1); t.to = new Vector3(1.5f, 1.5f, 1); });
		GameObject arrows = Obj("ClickEffectContainer", go);
		// Adds one arrow sprite per direction in ZeroUtil.GetDirList. Each is named after its
		// direction, uses the sprite "arrow_" plus that direction and has its own Label child.
		foreach (string dir in ZeroUtil.GetDirList()) Label("Label", Sprite(dir, arrows, "arrow_" + dir));
		return go;
	}

	static GameObject GraphicDiffSelect()
	{
		GameObject go = Sprite("GraphicDiffSelect", null, "diff_button");
		go.AddComponent<GraphicDiffSelectScript>();
		// txtLocked sits 24 units below the button and fades from 0 to 1 over 0.5 s.
		Tween<TweenAlpha>(Label("txtLocked", go, "", 0, -24), t => { t.from = 0; t.to = 1; t.duration = 0.5f; });
		Sprite("GraphTitle", go, "lev_0");
		return go;
	}

	static GameObject BtnLevelDot()
	{
		GameObject go = Sprite("BtnLevelDot", null, "dot");
		go.AddComponent<BtnDotScript>();
		// The selected mark grows from zero size to full size over 0.3 s.
		Tween<TweenScale>(Sprite("selected", go, "dot_selected"), t => { t.from = new Vector3(0, 0, 1); t.to = new Vector3(1, 1, 1); });
		Label("TxtLevel", go);
		return go;
	}

	static GameObject BtnDiffContainer()
	{
		GameObject go = Obj("BtnDiffContainer", null);
		go.AddComponent<UIWidget>();
		go.AddComponent<ContainerDifficulty>();
		Label("TxtDifficulty", go);
		// The scroll panel and barTop share y = -43, so the bar marks the top edge of the clipped
		// grid. The grid cells are 72 by 72.
		GameObject scroll = Obj("Scroll", go, 0, -43);
		scroll.AddComponent<UIPanel>();
		UIGrid grid = Obj("Grid", scroll).AddComponent<UIGrid>();
		grid.cellWidth = 72;
		grid.cellHeight = 72;
		Sprite("barTop", go, "bar", 0, -43);
		Sprite("barBottom", go, "bar");
		return go;
	}

	static GameObject LevelContainer()
	{
		GameObject go = Obj("LevelContainer", null);
		go.AddComponent<LevelSelectDifficulty>();
		Label("TxtLevel", go);
		Label("LabelGlow", go);
		return go;
	}

	static GameObject BtnSetSelect()
	{
		GameObject go = Sprite("BtnSetSelect", null, "levelselection_number");
		go.AddComponent<SetSelectButton>();
		GameObject effect = Sprite("SelectEffect", go, "select_effect");
		// SelectEffect carries two tweens at once: it fades from 1 to 0 while it grows from 1 to
		// 1.5 times its size, both over 0.3 s.
		Tween<TweenAlpha>(effect, t => { t.from = 1; t.to = 0; });
		Tween<TweenScale>(effect, t => { t.from = new Vector3(1, 1, 1); t.to = new Vector3(1.5f, 1.5f, 1); });
		Sprite("UnlockAnim", go, "levelselection_number_locked");
		Label("Label", go);
		return go;
	}

	static GameObject BtnSetLevel()
	{
		// SetSelectMerged.Refresh later swaps this sprite for "levelselection_pm" or a "_locked"
		// variant, depending on the mode and whether the set is open.
		GameObject go = Sprite("BtnSetLevel", null, "levelselection_number");
		go.AddComponent<SetSelectMerged>();
		Label("Label", go);
		return go;
	}

	// ---- scenes ----

	static void Splash()
	{
		// Program.Show recognises this exact name and prints only the number of children kept
		// here, not the objects themselves.
		Obj("UI RootforCache", null).AddComponent<CacheScript>();
		GameObject root = Obj("UI Root (Splash)", null);
		GameObject btn = Button("btnStart", root, "START");
		btn.AddComponent<BtnStartSplash>();
		// A fill amount of 0 makes the start button's fill begin empty.
		Sprite("btnBg", btn, "button_fill").GetComponent<UISprite>().fillAmount = 0;
	}

	static void Menu()
	{
		GameObject root = Obj("UI Root", null);
		GameObject page = Obj("PageContainer", root);
		page.AddComponent<GameMain>();
		GameObject container = Obj("Container", page);
		// The text carries NGUI colour marks. Program.Plain removes "[ffffff]" and "[-]", so the
		// show command prints it as "ZERO".
		Label("TxtTitle", container, "ZER[ffffff]O[-]", 0, 220);
		Obj("LevelContainer", container);
		Button("btnInfo", container, "i", 130, -220).AddComponent<BtnInfoScript>();

		GameObject info = Obj("ContainerInfo", page);
		info.AddComponent<UIWidget>();
		info.AddComponent<PageInfo>();
		Button("btnContactus", info, "CONTACT US", 0, 60);
		Button("btnFacebook", info, "FACEBOOK", 0, 0);
		Button("btnShare", info, "SHARE", 0, -60);
		Button("btnBack", info, "BACK", 0, -120);

		// This page sits 320 units to the right of the first one. In Pager, the pages sit at x 0,
		// 320 and 640.
		GameObject level = Obj("ContainerLevel", page, 320);
		level.AddComponent<DiffLevelRenderer>();
		Sprite("bg", level, "bg");
		Sprite("spriteLevelTitle", level, "levselect_0", 0, 220);
		Obj("LevelContainer", level);
		Sprite("closex", Sprite("btnBack", level, "close_circle", 0, -220), "closex");

		// btnSound hangs from the root, not from PageContainer, so moving the page container does
		// not move it.
		GameObject sound = Sprite("btnSound", root, "sound", -130, -220);
		Sprite("left", sound, "sound_left");
		Sprite("right", sound, "sound_right");
		sound.AddComponent<BtnSoundScript>();
	}

	static void Game()
	{
		GameObject root = Obj("UI Root (Game)", null);
		GameObject c = Obj("Container", root);
		c.AddComponent<GamePMNoAd>();
		Sprite("bg", c, "bg");
		Sprite("closex", Sprite("btnClose", c, "close_circle", -130, 220), "closex");
		// The restart icon rotates to -360 degrees about z, which is one full turn.
		Tween<TweenRotation>(Sprite("btnRestart", c, "restart", 130, 220), t => t.to = new Vector3(0, 0, -360));
		Label("Label", Sprite("btnUndo", c, "undo", -70, -200));
		Label("Label", Sprite("btnRedo", c, "redo", 70, -200));
		Label("TxtLevel", c, "", 0, 180);
		Label("TxtMoves", c, "", 0, 150);
		Obj("CellContainer", c);
		GameObject cont = Button("btnStart", c, "CONTINUE", 0, -150);
		// The CONTINUE ring fades between alpha 0.3 and 1 over one second.
		Tween<TweenAlpha>(Sprite("Sprite", cont, "continue_ring"), t => { t.from = 0.3f; t.to = 1; t.duration = 1; });
		GameObject complete = Obj("TxtCompleteContainer", c, 0, 150);
		// The UIWidget gives this container an alpha for its TweenAlpha to fade from 0 to 1.
		complete.AddComponent<UIWidget>();
		Tween<TweenAlpha>(complete, t => { t.from = 0; t.to = 1; t.duration = 0.5f; });
		Label("TxtComplete", complete);
		Obj("IconContainer", Label("TutorialText", c, "", 0, 120));
		Label("TextWrong", c, "", 0, -120);
		Label("TxtIntroLevel", c);
		Button("btnShare", c, "SHARE", 0, -200);
		// MoveIndicator hangs from the root, outside Container.
		Sprite("MoveIndicator", root, "move_indicator", 0, 150);
	}

	static void Pager()
	{
		GameObject root = Obj("UI Root", null);
		GameObject page = Obj("PageContainer", root);
		page.AddComponent<MainPageScript>();
		Button("btnStart", Obj("Container", page), "START");
		GameObject modes = Obj("ContainerMode", page, 320);
		modes.AddComponent<ModeSelection>();
		Button("btnBack", modes, "BACK", 0, -220);
		Obj("levelContainer", modes);
		GameObject level = Obj("ContainerLevel", page, 640);
		level.AddComponent<SetRenderer>();
		Button("btnBack", level, "BACK", 0, -220);
		Obj("GridContainer", level);
		Label("TxtLevelLabel", level, "", 0, 180);
		Sprite("btnSound", root, "sound", -130, -220);
	}

	static void SetSelect()
	{
		GameObject go = Obj("ContainerSet", Obj("UI Root", null));
		// Sets the mode here, as it would be set in the inspector, before the script starts.
		go.AddComponent<SetLevelSelectionMerged>().mode = DataConfig.MODE_NUMBER;
		Label("txtMode", go, "", 0, 220);
		Label("txtDescription", go, "", 0, 190);
		Obj("SetContainer", go, 0, 150);
		Obj("LevelContainer", go);
		Button("linktonumber", go, "NUMBERS", -100, -220);
		Button("linktosymbol", go, "SYMBOLS", 100, -220);
	}

	static void DiffList()
	{
		GameObject go = Obj("DifficultyList", Obj("UI Root", null));
		go.AddComponent<LevelRenderDifficulty>();
		Obj("BtnAlignContainer", go);
	}

	static void DiffButtons()
	{
		GameObject root = Obj("UI Root", null);
		string[] diffs = { DataConfig.DIFF_NOSWEAT, DataConfig.DIFF_MODERATE, DataConfig.DIFF_TOUGH, DataConfig.DIFF_IMPOSSIBLE };
		for (int i = 0; i < diffs.Length; i++) {
			// The four containers share one name and stack downward by 70 units: y = 140, 70, 0
			// and -70 for no sweat through impossible. Because the names are equal, Program.Find
			// reaches a given one by index, for example "UI Root/2" for the tough container.
			GameObject go = Obj("DiffContainer", root, 0, 140 - 70 * i);
			go.AddComponent<DiffContainer>().difficulty = diffs[i];
			Sprite("bg", go, "diff_bg");
			Label("TxtDiff", go);
			Sprite("Lock", go, "lock");
			// Every container gets the same fixed message text.
			Label("TxtMessage", go, "COMPLETE TOUGH TO UNLOCK");
		}
	}

	static void PageGrid()
	{
		GameObject go = Obj("LevelPage", Obj("UI Root", null));
		LevelRenderer renderer = go.AddComponent<LevelRenderer>();
		renderer.mode = DataConfig.MODE_NUMBER;
		renderer.page = 0;
		Label("TxtPageLabel", go, "", 0, 220);
		Obj("GridContainer", go, 0, 80);
		Obj("PreviewContainer", go, 0, -120).AddComponent<PreviewRenderer>();
		Label("TxtLevelLabel", go, "", 0, -40);
		Button("btnStartLevel", go, "START", 0, -220);
	}

	static void LevelSelect()
	{
		GameObject root = Obj("UI Root(LevelSelect)", null);
		root.AddComponent<ScriptSceneLevel>();
		// The nine buttons form a 3x3 grid. Column i % 3 and row i / 3 give x = -60, 0 or 60 and y
		// = 60, 0 or -60; for example i = 5 gives (60, 0).
		for (int i = 0; i < 9; i++) Button("BtnLevel", root, "", -60 + 60 * (i % 3), 60 - 60 * (i / 3)).AddComponent<BtnLevelSelectScript>();
	}

	static void Stage()
	{
		GameObject go = Obj("GameContainer", Obj("UI Root(Stage)", null));
		go.AddComponent<GameContainerScript>();
		for (int i = 0; i < 9; i++) {
			// Each cell's name and its index both carry i, laid out in the same 3x3 grid as the
			// level buttons.
			GameObject cell = Obj("BtnCell" + i, go, -60 + 60 * (i % 3), 60 - 60 * (i / 3));
			cell.AddComponent<BtnCell>().index = i;
			GameObject bg = Sprite("bg", cell, "cell_bg");
			Tween<TweenScale>(bg);
			Tween<TweenColor>(bg);
			Label("Label", cell);
		}
		Button("btnNext", go, "NEXT", 60, -150);
		Button("BtnRefresh", go, "REFRESH", -60, -150);
		Label("LabelMoves", go, "", 0, 150);
	}

	static void Inventory()
	{
		GameObject root = Obj("UI Root (Inventory)", null);
		// InvDatabase.FindByID reads each database's items at the moment it is called, so
		// assigning the list after AddComponent still makes the items findable.
		root.AddComponent<InvDatabase>().items = new List<InvBaseItem> {
			new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon },
			new InvBaseItem { id16 = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon },
			new InvBaseItem { id16 = 3, name = "Leather Armor", slot = InvBaseItem.Slot.Body },
			new InvBaseItem { id16 = 4, name = "Helmet", slot = InvBaseItem.Slot.Head },
			new InvBaseItem { id16 = 5, name = "Buckler", slot = InvBaseItem.Slot.Shield },
		};
		GameObject player = Obj("Player", root);
		InvEquipment equipment = player.AddComponent<InvEquipment>();
		// The ids 1 and 3 refer to the Sword and the Leather Armor in the list above.
		player.AddComponent<EquipItems>().itemIDs = new[] { 1, 3 };
		// The random-item button and all four slots share this one InvEquipment.
		Button("BtnRandom", root, "RANDOM ITEM", 0, -150).AddComponent<EquipRandomItem>().equipment = equipment;
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head };
		for (int i = 0; i < slots.Length; i++) {
			// Slot objects are named from the enum, for example "SlotWeapon", and placed at x =
			// -90, -30, 30 and 90.
			GameObject go = Button("Slot" + slots[i], root, "", -90 + 60 * i, 0);
			UIEquipmentSlot slot = go.AddComponent<UIEquipmentSlot>();
			slot.equipment = equipment;
			slot.slot = slots[i];
			// UIItemSlot.Update writes to this label every frame without a null check, so it has
			// to be set here before the first frame runs.
			slot.label = go.transform.FindChild("Label").GetComponent<UILabel>();
		}
	}
}
