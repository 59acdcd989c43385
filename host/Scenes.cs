/*
 * Builds each scene's objects in code instead of loading them from files. Register gives
 * Engine.AddScene one builder per scene name, and normal and hard share the Game builder. Every
 * builder starts with Root and Filter, lays out nodes through the Node, Sprite, Label and Button
 * helpers, and fills the public fields of the game scripts with the objects it has just made.
 * Objects that are cloned at run time are built without a parent and handed to Engine.MakePrefab.
 * Every builder except the empty GUIDEScene one ends by adding the disabled fade to the filter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene builders: what the engine's scene files would hold, just the objects, components and
/// field values the scripts use, under a root scaled 2/1280 so that 1 local unit is 1 pixel.
/// GUIDEScene is empty: its art is not in the project.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Host.Start calls this before Engine.Load("MainScene"), so the names must be registered
	/// before any scene is loaded.
	/// </summary>
	public static void Register () {
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("easy", Easy);
		Engine.AddScene("normal", Game);
		Engine.AddScene("hard", Game);
		Engine.AddScene("GUIDEScene", () => { });
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are in the parent's local units. Under
	/// the root, 1 unit is 1 pixel; under the 0.1-scaled Levels node, an offset of 520 is 52
	/// pixels. A null parent leaves the object at the top of the scene, which is how the prefabs
	/// are made.
	/// </summary>
	static GameObject Node (string name, Transform parent, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(1, 1, 1);
		return go;
	}

	static UISprite Sprite (string name, Transform parent, float x, float y, string spriteName) {
		UISprite sprite = Node(name, parent, x, y).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static UILabel Label (string name, Transform parent, float x, float y, string text) {
		UILabel label = Node(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The 60 by 40 BoxCollider is what the UICamera raycast and Host.Tap look for. Its centre
	/// stays at zero, so Tap aims at the object's own position. The sprite takes the object's name.
	/// </summary>
	static GameObject Button (string name, Transform parent, float x, float y) {
		GameObject go = Node(name, parent, x, y);
		go.AddComponent<UISprite>().spriteName = name;
		go.AddComponent<BoxCollider>().size = new Vector3(60, 40, 0);
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>
	/// The tween stays idle until some script sets enabled to true.
	/// </summary>
	static T Disabled<T> (GameObject go) where T : UITweener {
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Host.Find and Show skip inactive objects, so an object hidden here can't be tapped or listed
	/// until a script activates it.
	/// </summary>
	static GameObject Inactive (GameObject go) {
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The MainCamera tag is what lets Camera.main in Host.Tap find this camera. The UICamera on it
	/// turns Fire1 presses into OnClick. With the 2/1280 scale, a node at x 640 sits at world x 1.
	/// </summary>
	static Transform Root () {
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>();
		Transform root = new GameObject("UI Root").transform;
		root.localScale = new Vector3(2f / 1280, 2f / 1280, 2f / 1280);
		return root;
	}

	/// <summary>The fade filter: a black sprite whose TweenColor turns it opaque.</summary>
	static UISprite Filter (Transform root) {
		UISprite filter = Sprite("Filter", root, 0, 0, "filter");
		// Alpha 0 keeps the filter invisible until the fade or a dimming script changes it.
		filter.color = new Color(0, 0, 0, 0);
		return filter;
	}

	/// <summary>
	/// Added after the scripts that set the filter's dimming each frame, so that the fade, once
	/// enabled, is applied after them.
	/// </summary>
	static void Fade (UISprite filter, float duration) {
		TweenColor fade = Disabled<TweenColor>(filter.gameObject);
		fade.from = new Color(0, 0, 0, 0);
		fade.to = new Color(0, 0, 0, 1);
		fade.duration = duration;
	}

	static void MainScene () {
		Transform root = Root();
		UISprite filter = Filter(root);
		// The loading label is a child of the filter and the bar is a child of the label, so
		// deactivating the label also hides the bar.
		Loading loading = filter.gameObject.AddComponent<Loading>();
		loading.tweenFilter = filter;
		loading.loadingGameobject = Label("Loading", filter.transform, 0, -500, "").gameObject;
		loading.loadingBar = Sprite("LoadingBar", loading.loadingGameobject.transform, 0, -40, "bar");
		Node("WatchAd", root, 0, 0).AddComponent<WatchAd>();

		AudioClip click = new AudioClip("click");
		SetManage setManage = Node("SetManage", root, 0, 0).AddComponent<SetManage>();
		Transform levels = Node("Levels", root, -330, 600).transform;
		// For example, column 12 sits at 12 × 520 = 6240 local units, which is 624 pixels right of
		// x -330.
		levels.localScale = new Vector3(0.1f, 0.1f, 1);
		// Buttons go 13 to a row: i % 13 is the column and i / 13 is the row, so i = 14 lands at
		// (520, -700) local, or (52, -70) pixels. Indices 0 and 21 get fixed names, and the rest
		// are named by levelManageSum[i, 0]. Flags: 0–20 are normal, 21 and up are hard, 0 and 21
		// are practice, and 11–20 and 37 up are random.
		for (int i = 0; i < SetManage.number; i++) {
			int value = setManage.levelManageSum[i, 0];
			string name = i == 0 ? "Level0N" : i == 21 ? "Level0H" : "Level" + value;
			LevelManage level = LevelButton(name, levels, (i % 13) * 520, -(i / 13) * 700, filter, click);
			level.isNormal = i < 21;
			level.isHard = i >= 21;
			level.isnormalPractice = i == 0;
			level.ishardPractice = i == 21;
			level.isRandom = (i >= 11 && i <= 20) || i >= 37;
			setManage.levelManageObject[i] = level.gameObject;
		}
		Transform easyLevels = Node("EasyLevels", root, -200, 330).transform;
		easyLevels.localScale = new Vector3(0.1f, 0.1f, 1);
		// levelValue runs from -5 to -1, and x = (value + 5) × 800 places them from 0 to 3200
		// local, which is 0 to 320 pixels.
		for (int value = -5; value <= -1; value++) {
			LevelManage level = LevelButton("Easy" + value, easyLevels, (value + 5) * 800, 0, filter, click);
			level.levelValue = value;
			level.isEasy = true;
		}
		// Each button is named by a tile count, but practice.length receives the index 0–4, not
		// the count. For example, Practice7 gets length 2 and sits at x -40.
		int[] practiceTiles = { 2, 4, 7, 10, 13 };
		for (int length = 0; length < 5; length++) {
			enterPractice practice = Button("Practice" + practiceTiles[length], root, -200 + length * 80, 260).AddComponent<enterPractice>();
			practice.length = length;
			practice.tweenFilter = filter.gameObject;
			practice.clickSound = click;
		}

		// the settings panel
		Setting setting = Node("Settings", root, 0, 150).AddComponent<Setting>();
		setting.fliterScene = filter;
		setting.showSwitch = Label("SwitchLabel", setting.transform, -150, 50, "");
		setting.checkSupportUI = Node("CheckSupport", setting.transform, 0, 50);
		setting.checkSupportUI.AddComponent<CheckSupport>().support = Label("SupportLabel", setting.checkSupportUI.transform, 0, 0, "");
		// Both switch buttons write to the same SwitchLabel that Setting holds.
		switch_Yes yes = Button("SwitchYes", setting.transform, -200, 0).AddComponent<switch_Yes>();
		yes.showSwitch = setting.showSwitch;
		yes.audioSource = click;
		switch_No no = Button("SwitchNo", setting.transform, -120, 0).AddComponent<switch_No>();
		no.showSwitch = setting.showSwitch;
		no.audioSource = click;
		saveSound sound = Node("SoundSlider", setting.transform, -40, 0).AddComponent<saveSound>();
		sound.soundVolume = sound.gameObject.AddComponent<UISlider>();
		// A tap reaches SaveSetting through UICamera, which sends OnClick to this object, and
		// UIButton, which runs every action in onClick.
		Button("SaveSound", setting.transform, -40, -60).AddComponent<UIButton>().onClick.Add(sound.SaveSetting);
		saveFilter dimming = Node("FilterSlider", setting.transform, 40, 0).AddComponent<saveFilter>();
		dimming.fliterControl = dimming.gameObject.AddComponent<UISlider>();
		dimming.fliterScene = filter;
		Button("SaveFilter", setting.transform, 40, -60).AddComponent<UIButton>().onClick.Add(dimming.SaveSetting);

		// the achievements table and its buttons
		Transform area = Node("AchievementArea", root, 0, -100).transform;
		GameObject table = Node("AchievementTable", area, 0, 0);
		setting.mainTable = table.AddComponent<UITable>();
		TileShow tileShow = table.AddComponent<TileShow>();
		// The entry names match the keys eachAchievement reads ("MatchDetail" plus the name) and
		// the pattern names TileCondition stores in String1 and String3.
		foreach (string pattern in new string[] { "AllHonors", "SevenPairs", "FullFlush", "AllPungs", "HalfFlush" }) {
			eachAchievement entry = Node(pattern, table.transform, 0, 0).AddComponent<eachAchievement>();
			entry.detail = Label("Detail", entry.transform, 0, 0, "");
			tileShow.gameObjectlist.Add(entry.gameObject);
		}
		// Reposition runs after every entry has been added, so the table lays out all five.
		setting.mainTable.Reposition();
		foreach (string name in new string[] { "SortOut", "GUIDE" }) {
			MainClick mainClick = Button(name, root, name == "SortOut" ? 200 : 280, 150).AddComponent<MainClick>();
			mainClick.clickSound = click;
			mainClick.maintable = table;
			mainClick.fliter = filter;
		}
		// The viewport camera is not under the root. Its corners are under the area, at 300 pixels
		// either side and from 50 above to 450 below its centre.
		GameObject viewport = new GameObject("UIViewport");
		viewport.AddComponent<Camera>();
		UIViewport viewportCamera = viewport.AddComponent<UIViewport>();
		viewportCamera.topLeft = Node("TopLeft", area, -300, 50).transform;
		viewportCamera.bottomRight = Node("BottomRight", area, 300, -450).transform;

		Button("Rate", root, -200, -600).AddComponent<Rate>().audioSource = click;
		Button("PlaySound", root, -100, -600).AddComponent<PlaySound>().firstSound = new AudioClip("music");
		Fade(filter, 1.4f);
	}

	/// <summary>
	/// The label and the back sprite share y -256, and the pass label sits at -400. All are in the
	/// button's local units, so under the 0.1-scaled parents they fall 25.6 and 40 pixels below it.
	/// </summary>
	static LevelManage LevelButton (string name, Transform parent, float x, float y, UISprite filter, AudioClip click) {
		GameObject go = Node(name, parent, x, y);
		go.AddComponent<UISprite>().spriteName = "level";
		go.AddComponent<AudioSource>();
		LevelManage level = go.AddComponent<LevelManage>();
		level.clickSound = click;
		level.nomoretimesSound = new AudioClip("nomoretimes");
		level.tweenFilter = filter;
		level.levelLabel = Label("Label", go.transform, 0, -256, "");
		level.backtiles = Sprite("Back", go.transform, 0, -256, "back");
		level.passLabel = Label("Pass", go.transform, 0, -400, "PASS");
		return level;
	}

	/// <summary>The four rows of tiles to tap: bamboo, dot and wan 1-9, word 1-7.</summary>
	static Transform[] TileRows (Transform root) {
		// Rows sit at y -300, -400, -500 and -600. Tile x = -312 + (number - 1) × 78 gives -312 to
		// 312 for nine tiles and -312 to 156 for the seven word tiles. The 70-wide colliders leave
		// an 8-unit gap between neighbours. Each tile's name and sprite are the suit name plus its
		// number, and each carries a hidden combo badge.
		Transform[] rows = new Transform[4];
		for (int suit = 0; suit < 4; suit++) {
			rows[suit] = Node(TileCondition.tileString[suit], root, 0, -300 - suit * 100).transform;
			for (int number = 1; number <= (suit == 3 ? 7 : 9); number++) {
				GameObject tile = Sprite(TileCondition.tileString[suit] + number, rows[suit], -312 + (number - 1) * 78, 0, TileCondition.tileString[suit] + number).gameObject;
				tile.AddComponent<StackTile>();
				tile.AddComponent<BoxCollider>().size = new Vector3(70, 90, 0);
				Inactive(Sprite("combo", tile.transform, 0, 30, "combo").gameObject);
			}
		}
		return rows;
	}

	/// <summary>The group prefabs of 2, 4, 7, 10 and 13 tiles.</summary>
	static GameObject[] Groups (int count) {
		// count only sets the array length. The loop fills five entries, one per size, so callers
		// pass 5.
		GameObject[] groups = new GameObject[count];
		int[] sizes = { 2, 4, 7, 10, 13 };
		for (int i = 0; i < sizes.Length; i++) {
			GameObject group = Node("Group" + sizes[i], null, 0, 0);
			TileCondition condition = group.AddComponent<TileCondition>();
			condition.rootTile = group;
			condition.tileUnion = new UISprite[sizes[i]];
			for (int k = 0; k < sizes[i]; k++) {
				// x = (k - size / 2) × 60, so the two tiles of Group2 sit at -60 and 0, and
				// Group13 runs from -390 to 330.
				condition.tileUnion[k] = Sprite("Tile" + k, group.transform, (k - sizes[i] / 2f) * 60, 0, "");
			}
			Engine.MakePrefab(group);
			groups[i] = group;
		}
		return groups;
	}

	static GameObject Particle () {
		GameObject particle = Node("Particle", null, 0, 0);
		Node("Spark", particle.transform, 0, 0);
		Engine.MakePrefab(particle);
		return particle;
	}

	static UISprite[] Digits (string name, Transform parent, float y, int count) {
		Transform row = Node(name, parent, 0, y).transform;
		UISprite[] digits = new UISprite[count];
		for (int i = 0; i < count; i++) {
			// Index 0 is the rightmost digit at x 200, and each later index is 45 further left.
			digits[i] = Sprite(name + i, row, 200 - i * 45, 0, "0");
		}
		return digits;
	}

	/// <summary>The digits of a GUIM or GUIMHard display, and the ten textures named by digit.</summary>
	static void Display (Transform display, out Texture[] scoreNumber, out UISprite[] stageShow, out UISprite[] scoreShow, out UISprite[] timeShow, out UISprite[] commaShow) {
		// Texture i is named after the digit i, so scoreNumber can be indexed by digit value.
		scoreNumber = new Texture[10];
		for (int i = 0; i < 10; i++) {
			scoreNumber[i] = new Texture(i.ToString());
		}
		// The rows go down 50 at a time and hold 3, 8, 4 and 2 digits.
		stageShow = Digits("Stage", display, 0, 3);
		scoreShow = Digits("Score", display, -50, 8);
		timeShow = Digits("Time", display, -100, 4);
		commaShow = Digits("Comma", display, -150, 2);
	}

	static void OptionPanel (Transform root, UISprite filter) {
		Option option = Node("Option", root, 0, -180).AddComponent<Option>();
		option.fliterScene = filter;
		option.soundVolume = Node("SoundSlider", option.transform, -100, 0).AddComponent<UISlider>();
		option.fliterControl = Node("FilterSlider", option.transform, 0, 0).AddComponent<UISlider>();
		// Saving is wired through UIButton, the same way as the settings panel in MainScene.
		Button("SaveOption", option.transform, 100, 0).AddComponent<UIButton>().onClick.Add(option.SaveSetting);
	}

	static void Easy () {
		Transform root = Root();
		UISprite filter = Filter(root);
		GameObject display = Node("GUIM", root, 0, 600);
		GUIM guim = display.AddComponent<GUIM>();
		Display(display.transform, out guim.scoreNumber, out guim.stageShow, out guim.scoreShow, out guim.timeShow, out guim.commaShow);

		GameObject main = Node("MainControl", root, 0, 0);
		main.AddComponent<AudioSource>();
		MainControl control = main.AddComponent<MainControl>();
		control.failedManager = Sprite("FailedBar", root, 0, -435, "failedbar").gameObject;
		control.runtimeLabel = Label("RuntimeLabel", control.failedManager.transform, 0, 0, "");
		// This is the red the penalty circle's label in Game also uses.
		control.runtimeLabel.color = new Color32(228, 0, 18, 255);
		control.containerReady = Node("Ready", root, 0, -717);
		control.particleComplete = Particle();
		control.cameraParticle = Node("ParticleCamera", root, 0, 0);
		control.cameraParticle.AddComponent<Camera>();
		control.filter = filter.gameObject;
		// The label starts inactive at y 800. Its drop tween starts from that point and runs 0.5 s
		// once enabled.
		control.finished = Inactive(Label("Finished", root, 0, 800, "FINISHED").gameObject);
		TweenPosition drop = Disabled<TweenPosition>(control.finished);
		drop.from = new Vector3(0, 800, 0);
		drop.duration = 0.5f;
		control.stageNumber = Label("StageNumber", root, 250, 600, "");
		control.tilesLevel = Label("TilesLevel", root, -250, 600, "");
		control.touchTile = new AudioClip("touch");
		control.completedSound = new AudioClip("completed");
		control.failedSound = new AudioClip("failed");
		control.clearSound = new AudioClip("clear");
		for (int j = 0; j < 5; j++) {
			// Window j sits at y 460 - 130j on layer 8 + j, so window 0 is at 460 on layer 8 and
			// window 4 at -60 on layer 12. The assignment fills the containerWindow array
			// MainControl already holds.
			control.containerWindow[j] = Node("Window" + j, root, 0, 460 - j * 130);
			control.containerWindow[j].layer = 8 + j;
		}
		control.GroupTiles = Groups(5);
		control.controlTransform = TileRows(root);
		OptionPanel(root, filter);
		Fade(filter, 1.5f);
	}

	/// <summary>The normal and hard levels, told apart by the values LevelManage sets.</summary>
	static void Game () {
		Transform root = Root();
		UISprite filter = Filter(root);
		GameObject display = Node("GUIMHard", root, 0, 600);
		GUIMHard guim = display.AddComponent<GUIMHard>();
		Display(display.transform, out guim.scoreNumber, out guim.stageShow, out guim.scoreShow, out guim.timeShow, out guim.commaShow);

		GameObject main = Node("MainControlHard", root, 0, 0);
		main.AddComponent<AudioSource>();
		MainControlHard control = main.AddComponent<MainControlHard>();
		control.containerWindow = Node("Window", root, 0, 0);
		control.containerReady = Node("Ready", root, 0, -717);
		GameObject[] groups = Groups(5);
		for (int i = 0; i < groups.Length; i++) {
			// Unlike Easy, which replaces GroupTiles, this copies each group into the array
			// MainControlHard already holds, so that array needs at least five slots.
			control.GroupTiles[i] = groups[i];
		}
		control.finished = Inactive(Label("Finished", root, 0, 800, "FINISHED").gameObject);
		Disabled<TweenPosition>(control.finished).from = new Vector3(0, 800, 0);
		control.notFinished = Inactive(Label("NotFinished", root, 0, 800, "NOT FINISHED").gameObject);
		Disabled<TweenPosition>(control.notFinished).from = new Vector3(0, 800, 0);
		Disabled<TweenScale>(control.notFinished);
		control.filter = filter.gameObject;
		control.particleComplete = Particle();
		control.cameraParticle = Node("ParticleCamera", Node("ParticleRoot", root, 0, 0).transform, 0, 0);
		control.cameraParticle.AddComponent<Camera>();
		control.miss = Sprite("Miss", root, 0, 200, "miss");
		control.touchTile = new AudioClip("touch");
		control.completedSound = new AudioClip("completed");
		control.failedSound = new AudioClip("failed");
		control.bonusSound = new AudioClip("bonus");
		control.missSound = new AudioClip("miss");
		control.clearSound = new AudioClip("clear");
		control.notclearSound = new AudioClip("notclear");
		control.standbySound = new AudioClip("standby");
		control.dropdownSound = new AudioClip("dropdown");
		control.missnumberText = Label("MissNumber", root, 250, 550, "");
		control.leveltopText = Label("LevelTop", root, -250, 550, "");
		control.stageNumber = Label("StageNumber", root, 250, 600, "");
		control.failedTable = Node("FailedTable", root, 0, 100);
		failedposition slots = control.failedTable.AddComponent<failedposition>();
		for (int k = 0; k < 6; k++) {
			// Six slots, 80 pixels apart, going down from the table's origin.
			slots.failedTran[k] = Node("Slot" + k, control.failedTable.transform, 0, -k * 80).transform;
		}
		control.failMenu = Node("FailMenu", root, 0, 100);
		Disabled<TweenScale>(control.failMenu);

		// Built without a parent and made a prefab, like the penalty circle and the miss rows.
		GameObject bonusLine = Node("BonusLine", null, 0, 0);
		timeline line = bonusLine.AddComponent<timeline>();
		line.timeFlow = Sprite("TimeFlow", bonusLine.transform, 0, 0, "timeflow");
		line.timeShow = Label("TimeShow", bonusLine.transform, 0, 30, "");
		Engine.MakePrefab(bonusLine);
		control.bonustimeLine = bonusLine;

		UISprite circle = Sprite("FailedCircle", null, 0, 0, "failedcircle");
		circle.gameObject.AddComponent<failedruntimeShow>().runtimeLlabel = Label("RuntimeLabel", circle.transform, 0, 0, "");
		circle.GetComponent<failedruntimeShow>().runtimeLlabel.color = new Color32(228, 0, 18, 255);
		Engine.MakePrefab(circle.gameObject);
		control.failedManager = circle.gameObject;

		control.recordingUI = Sprite("Recording", root, 300, 600, "rec").gameObject;
		control.showFailed = new GameObject[13];
		// Row n holds n tile sprites, 60 apart, and is stored at n - 1, so showFailed[3] is the
		// 4-tile row.
		for (int n = 1; n <= 13; n++) {
			GameObject row = Node("MissRow" + n, null, 0, 0);
			row.AddComponent<UIGrid>();
			stacktiledetail detail = row.AddComponent<stacktiledetail>();
			detail.tiles = new UISprite[n];
			for (int k = 0; k < n; k++) {
				detail.tiles[k] = Sprite("Tile" + k, row.transform, k * 60, 0, "");
			}
			Engine.MakePrefab(row);
			control.showFailed[n - 1] = row;
		}
		control.filterStandBy = Sprite("StandBy", root, -300, 0, "standby");
		control.controlTransform = TileRows(root);
		OptionPanel(root, filter);
		Fade(filter, 1.5f);
	}
}
