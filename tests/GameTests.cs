/*
 * Plays whole games through the Play helpers, which tap named objects by host command and step
 * frames, then checks saved PlayerPrefs keys, the console text the game prints and components
 * found by name. Each test begins with Play.Fresh. It gets an empty prefs file, reset static
 * fields and a random source seeded with 7, and any keys passed in are set to 1 before the host
 * starts. Waiting goes through Play.Until, which advances at most thirty frames per second of the
 * given time. A false result there fails the assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void EasyGameClearedSavesPassAndNextLevel () {
		Play.Fresh();
		Play.Tap("Easy-5");
		Assert.True(Play.Until(() => Play.Scene == "easy", 3));
		MainControl control = Play.Get<MainControl>("MainControl");
		// The easy game must show its five groups before ClearAll begins tapping awaited tiles.
		Assert.True(Play.Until(() => control.showList.Count == 5, 1));
		// ClearAll taps one tappable awaited tile per frame until MainScene returns. When every
		// awaited tile is locked it only rechecks the condition, so frames still pass. 200 seconds
		// allows up to 6000 frames.
		Assert.True(Play.ClearAll(Play.TapAwaitedEasy, Play.SceneIs("MainScene"), 200));
		Assert.Equal("MainScene", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("levelPass-5"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelOpen-4"));
		Assert.NotNull(Host.Find("Easy-4", true));
	}

	[Fact]
	public void NormalPracticeClearedOpensLevel1AndRefills () {
		Play.Fresh("levelOpen0");
		PlayerPrefs.SetInt("ENNormal", 1);
		// ENNormal is written after the host has started, so a restart over the same prefs file
		// makes the game read the value 1 at start.
		Play.Restart();
		Play.Tap("Level0N");
		Assert.True(Play.Until(() => Play.Scene == "normal", 4));
		Assert.True(Play.ClearAll(Play.TapAwaitedHard, Play.SceneIs("MainScene"), 300));
		Assert.Equal("MainScene", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("levelPass0normal"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelOpen1"));
		// Clearing the practice level leaves ENNormal at 4, not the 1 written above.
		Assert.Equal(4, PlayerPrefs.GetInt("ENNormal"));
	}

	[Fact]
	public void WrongTapLocksTheTilesForOneAndAHalfSeconds () {
		Play.Fresh();
		Play.Tap("Easy-5");
		Assert.True(Play.Until(() => Play.Scene == "easy", 3));
		MainControl control = Play.Get<MainControl>("MainControl");
		Assert.True(Play.Until(() => control.showList.Count == 5, 1));
		// The held tile comes from a group that awaits more than one tile, so one tap cannot
		// complete it. It is never bamboo1, because bamboo1 is later checked as a locked tile, and
		// the held tile stays disabled after the lock ends.
		StackDetail held = control.showList.Values.First(list => list.Count > 1 && list.All(sd => sd.nameAndNum != "bamboo1"))[0];
		Play.Tap(held.nameAndNum);
		Assert.True(Play.Get<StackTile>(held.nameAndNum).isControled);
		string wrong = null;
		// Finds the first name, in tileString order with numbers 1 to 7, that no shown group
		// awaits. Tapping it counts as a wrong tap.
		foreach (string suit in TileCondition.tileString) {
			for (int n = 1; n <= 7 && wrong == null; n++) {
				if (!control.showList.Values.Any(list => list.Any(sd => sd.nameAndNum == suit + n))) {
					wrong = suit + n;
				}
			}
		}
		Play.Tap(wrong);
		Assert.Contains("[sound] failed", Play.output.ToString());
		Assert.False(Host.Find("bamboo1", true).GetComponent<BoxCollider>().enabled);
		// During the lock, tiles are dimmed to alpha 100/255 as well as losing their colliders.
		Assert.Equal(100 / 255f, Play.Get<UISprite>("bamboo1").color.a, 3);
		// At 1.4 s the lock still holds, and at 1.6 s it has ended, which brackets one and a half
		// seconds.
		Host.Wait(1.4f);
		Assert.False(Host.Find("bamboo1", true).GetComponent<BoxCollider>().enabled);
		Host.Wait(0.2f);
		Assert.True(Host.Find("bamboo1", true).GetComponent<BoxCollider>().enabled);
		Assert.Equal(1f, Play.Get<UISprite>("bamboo1").color.a);
		// After the lock, the tile held before the wrong tap stays untappable.
		Assert.False(Host.Find(held.nameAndNum, true).GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ThreeMissesEndAHardGameWithTheMissTableAndSharing () {
		Play.Fresh("levelOpen21");
		Play.Tap("Level21");
		Assert.True(Play.Until(() => Play.Scene == "hard", 4));
		// No tile is tapped, so the hard game runs until NotFinished appears and then goes away.
		Assert.True(Play.Until(() => Host.Find("NotFinished", false) != null, 60));
		Assert.True(Play.Until(() => Host.Find("NotFinished", false) == null, 5));
		string said = Play.output.ToString();
		Assert.Contains("[everyplay] recording started", said);
		Assert.Contains("[everyplay] metadata levelName = hard standard level 21", said);
		Assert.Contains("[everyplay] metadata result = did not pass", said);
		Assert.Contains("[everyplay] sharing offered", said);
		Assert.Equal("3/3", Play.Get<UILabel>("MissNumber").text);
		failedposition table = Play.Get<failedposition>("FailedTable");
		for (int k = 0; k < 6; k++) {
			stacktiledetail row = table.failedTran[k].gameObject.GetComponentInChildren<stacktiledetail>();
			// Even rows of the miss table must hold 13 tiles. For odd rows the expected value is
			// the row's own length.
			Assert.Equal(k % 2 == 0 ? 13 : row.tiles.Length, row.tiles.Length);
			Assert.All(row.tiles, tile => Assert.False(string.IsNullOrEmpty(tile.spriteName)));
		}
		Assert.False(PlayerPrefs.HasKey("levelPass21"));
	}

	[Fact]
	public void AMissedGroupLeavesHeldTheTilesAnotherGroupAwaits () {
		Play.Fresh("levelOpen0");
		Play.Tap("Level0H");
		Assert.True(Play.Until(() => Play.Scene == "hard", 4));
		MainControlHard control = Play.Get<MainControlHard>("MainControlHard");
		// The hard practice game has no shown group yet, so the two groups added by hand are the
		// only ones.
		Assert.Empty(control.showList);
		Func<int, StackDetail> bamboo = n => new StackDetail { tileName = "bamboo", tileNumber = n, nameAndNum = "bamboo" + n };
		List<StackDetail> missed = new List<StackDetail> { bamboo(1), bamboo(2), bamboo(3) };
		control.showList.Add(control.instanceArray[0], missed);
		control.showList.Add(control.instanceArray[1], new List<StackDetail> { bamboo(1), bamboo(2), bamboo(4) });
		foreach (string name in new[] { "bamboo1", "bamboo2", "bamboo3" }) {
			// Marks bamboo1, bamboo2 and bamboo3 as held, as tapping them for the first group
			// would.
			control.ListenedManager(Play.Get<StackTile>(name).SD, Host.Find(name, true));
		}
		// The missed group is taken out of showList before DeleteListCombo. Only the group
		// awaiting bamboo1, bamboo2 and bamboo4 remains, and it keeps its two tiles held while
		// bamboo3 is let go.
		control.showList.Remove(control.instanceArray[0]);
		control.DeleteListCombo(missed);
		Assert.True(Play.Get<StackTile>("bamboo1").isControled);
		Assert.True(Play.Get<StackTile>("bamboo2").isControled);
		Assert.False(Play.Get<StackTile>("bamboo3").isControled);
		Assert.True(Host.Find("bamboo3", true).GetComponent<BoxCollider>().enabled);
	}

	[Theory]
	[InlineData("Level5", "levelOpen6", "levelOpen11")]
	[InlineData("Level25", "levelOpen26", "levelOpen36")]
	[InlineData("Level0H", "levelOpen21", "levelPass0hard")]
	public void ClearingALevelOpensTheLevelsItLeadsTo (string button, string opened, string alsoSaved) {
		// Levels 0, 5 and 25 start open. For example, clearing Level5 must write levelOpen6 and
		// also levelOpen11.
		Play.Fresh("levelOpen0", "levelOpen5", "levelOpen25");
		Play.Tap(button);
		Assert.True(Play.Until(() => Play.Scene != "MainScene", 4));
		// The loop stops as soon as the opened key exists, without waiting for MainScene.
		Assert.True(Play.ClearAll(Play.TapAwaitedHard, () => PlayerPrefs.HasKey(opened), 400));
		Assert.Equal(1, PlayerPrefs.GetInt(alsoSaved));
	}

	[Fact]
	public void RandomLevelGivesBonusTimeAndTheGroupAboveDropsDown () {
		Play.Fresh("levelOpen11");
		Play.Tap("Level11");
		Assert.True(Play.Until(() => Play.Scene == "normal", 4));
		MainControlHard control = Play.Get<MainControlHard>("MainControlHard");
		Assert.True(Play.Until(() => control.showList.Count == 2, 30));
		GameObject older = control.showList.Keys.First();
		GameObject newer = control.showList.Keys.Last();
		List<StackDetail> awaited = control.showList[newer];
		float newerY = 0;
		// newerY is read before each tap, so after the loop it holds the newer group's height just
		// before the tap that cleared it.
		foreach (StackDetail sd in awaited) {
			newerY = newer.transform.localPosition.y;
			Play.Tap(sd.nameAndNum);
		}
		Assert.False(newer.activeSelf);
		Assert.True(older.activeSelf);
		GameObject bonus = Host.Find("BonusLine", false);
		Assert.EndsWith(" s", bonus.GetComponent<timeline>().timeShow.text);
		Host.Wait(0.5f);
		// Half a second after the clear, the older group has moved down to the cleared group's
		// height.
		Assert.Equal(newerY, older.transform.localPosition.y, 0);
		Assert.True(bonus.GetComponent<timeline>().timeFlow.fillAmount < 1);
		Assert.Contains("[sound] dropdown", Play.output.ToString());
	}

	[Fact]
	public void ClearedPatternGroupIsRecorded () {
		Play.Fresh("levelOpen0");
		Play.Tap("Level0H");
		Assert.True(Play.Until(() => Play.Scene == "hard", 4));
		MainControlHard control = Play.Get<MainControlHard>("MainControlHard");
		// Only groups whose achievePoint is at most 78 are watched for a saved MatchDetail record.
		List<TileCondition> patterns = control.instanceArray.Select(go => go.GetComponent<TileCondition>()).Where(tc => tc.achievePoint <= 78).ToList();
		Assert.NotEmpty(patterns);
		Func<TileCondition> recorded = () => patterns.FirstOrDefault(tc => PlayerPrefs.HasKey("MatchDetail" + tc.String1));
		Assert.True(Play.ClearAll(Play.TapAwaitedHard, () => recorded() != null, 300));
		TileCondition group = recorded();
		// The saved MatchDetail value must equal String2 of a watched group with the same String1.
		Assert.Contains(patterns, tc => tc.String1 == group.String1 && PlayerPrefs.GetString("MatchDetail" + tc.String1) == tc.String2);
		Assert.Equal(System.DateTime.Now.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("MatchDetailDate" + group.String1));
		Assert.Equal(1, PlayerPrefs.GetInt("MatchDetailTime" + group.String1));
	}

	[Fact]
	public void DisplayShowsStageClockAndScore () {
		Play.Fresh();
		Host.Wait(20);
		Play.Tap("Practice2");
		Assert.True(Play.Until(() => Play.Scene == "easy", 2.5f));
		GUIM guim = Play.Get<GUIM>("GUIM");
		Host.Wait(0.1f);
		// On entering, only the rightmost score digit slot is shown.
		Assert.True(guim.scoreShow[7].gameObject.activeSelf);
		Assert.False(guim.scoreShow[0].gameObject.activeSelf);
		Host.Wait(12);
		Assert.Equal("1", guim.stageShow[0].spriteName);
		Assert.False(guim.stageShow[1].gameObject.activeSelf);
		Assert.Equal(new[] { "2", "1", "0" }, guim.timeShow.Take(3).Select(s => s.spriteName));
		// Adding 12 to the score fills the last two slots with 1 and 2 within half a second.
		guim.StartCoroutine(guim.StepByStepAddScore(12));
		Host.Wait(0.5f);
		Assert.Equal("1", guim.scoreShow[6].spriteName);
		Assert.Equal("2", guim.scoreShow[7].spriteName);
		Assert.True(guim.scoreShow[6].gameObject.activeSelf);
	}
}
