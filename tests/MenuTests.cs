/*
 * Checks the main menu and settings: level buttons drawn from saved progress keys, entry counts
 * spent on entering levels, the achievements table, the recording switch, sliders and the viewport
 * camera. Settings tests write PlayerPrefs and then call Play.Restart. Restart keeps the prefs
 * file but resets static fields, so these tests prove that values are read back on start. Sound,
 * link and recording side effects are checked in the console text Play captures.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void LevelSelectShowsSavedProgress () {
		Play.Fresh("levelOpen1", "levelPass0normal");
		// An open level whose previous normal level is passed gets a gold back tile and a white
		// sprite, with its number shown.
		Assert.Equal((Color)new Color32(238, 192, 0, 255), Play.Get<LevelManage>("Level1").backtiles.color);
		Assert.Equal(Color.white, Play.Get<UISprite>("Level1").color);
		Assert.Equal("1", Play.Get<LevelManage>("Level1").levelLabel.text);
		Assert.True(Play.Get<LevelManage>("Level1").levelLabel.gameObject.activeSelf);
		// Level22 is not open, so its sprite is red and its number hidden.
		Assert.Equal((Color)new Color32(238, 0, 0, 255), Play.Get<UISprite>("Level22").color);
		Assert.False(Play.Get<LevelManage>("Level22").levelLabel.gameObject.activeSelf);
		Assert.True(Play.Get<LevelManage>("Level0N").passLabel.gameObject.activeSelf);
		// Only the normal pass of level 0 is saved, so the hard button shows no pass label.
		Assert.False(Play.Get<LevelManage>("Level0H").passLabel.gameObject.activeSelf);
	}

	[Fact]
	public void EnteringALevelSpendsAnEntryAndLoads () {
		Play.Fresh("levelOpen1");
		Play.Tap("Level1");
		Host.Wait(0.3f);
		// It takes two taps on Level1, 0.3 s apart, to enter it. After the second tap ENNormal
		// holds 4.
		Play.Tap("Level1");
		Assert.Equal(4, PlayerPrefs.GetInt("ENNormal"));
		Assert.True(Play.Until(() => Play.Get<UILabel>("Loading") != null, 2.5f));
		Assert.StartsWith("LOADING", Play.Get<UILabel>("Loading").text);
		Assert.True(Play.Until(() => Play.Scene == "normal", 1));
		Assert.Equal("LEVEL 1", Play.Get<UILabel>("LevelTop").text);
		GUIMHard display = Play.Get<GUIMHard>("GUIMHard");
		Host.Wait(0.1f);
		Assert.True(display.scoreShow[7].gameObject.activeSelf);
		Assert.Equal("0", display.timeShow[0].spriteName);
	}

	[Fact]
	public void WithNoEntryLeftTheLevelRefusesAndStays () {
		Play.Fresh("levelOpen21");
		// ENHard is set to 0 and then a restart follows, so the game starts with no hard entries
		// left.
		PlayerPrefs.SetInt("ENHard", 0);
		Play.Restart();
		Play.Tap("Level21");
		Assert.Contains("[sound] nomoretimes", Play.output.ToString());
		Host.Wait(3);
		Assert.Equal("MainScene", Play.Scene);
		// A refused entry leaves ENHard at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ENHard"));
	}

	[Fact]
	public void FirstEasyLevelOpenAtFirstStartAndTheNextLocked () {
		Play.Fresh();
		Play.Tap("Easy-4");
		Host.Wait(2.5f);
		Assert.Equal("MainScene", Play.Scene);
		// At a first start Easy-4 is locked. Tapping it plays no sound and loads nothing.
		Assert.DoesNotContain("[sound]", Play.output.ToString());
		Play.Tap("Easy-5");
		Assert.True(Play.Until(() => Play.Scene == "easy", 2.5f));
		Host.Wait(0.1f);
		Assert.Equal("2 tiles", Play.Get<UILabel>("TilesLevel").text);
	}

	[Fact]
	public void PracticeLevelSpendsNoEntry () {
		Play.Fresh("levelOpen0");
		Play.Tap("Level0H");
		Assert.True(Play.Until(() => Play.Scene == "hard", 3));
		// Entering the hard practice level writes no ENHard key and leaves enterhardNumber at 5.
		Assert.False(PlayerPrefs.HasKey("ENHard"));
		Assert.Equal(5, WatchAd.enterhardNumber);
	}

	[Fact]
	public void PracticeButtonLoadsEasyWithItsGroupSize () {
		Play.Fresh();
		Play.Tap("Practice7");
		Assert.True(Play.Until(() => Play.Scene == "easy", 2.5f));
		Host.Wait(0.1f);
		Assert.Equal("7 tiles", Play.Get<UILabel>("TilesLevel").text);
		MainControl control = Play.Get<MainControl>("MainControl");
		// Every dealt group in the practice game holds as many tiles as the button's number.
		Assert.All(control.mainList.Keys, group => Assert.Equal(7, group.GetComponent<TileCondition>().listUnion.Count));
	}

	[Fact]
	public void AchievementsTableShowsRecordsAndSortOutHidesTheRest () {
		Play.Fresh();
		PlayerPrefs.SetString("MatchDetailFullFlush", "dot1 dot1 dot2");
		PlayerPrefs.SetString("MatchDetailDateFullFlush", "2026/12/13");
		PlayerPrefs.SetInt("MatchDetailTimeFullFlush", 2);
		Play.Restart();
		// The detail label shows the saved tiles, a newline, the saved date, two spaces, and x
		// followed by the count.
		Assert.Equal("dot1 dot1 dot2\n2026/12/13  x2", Play.Get<eachAchievement>("FullFlush").detail.text);
		Play.Tap("SortOut");
		// The first SortOut tap keeps only achievements that have a record, moving FullFlush to
		// height 0. A second tap shows the rest again.
		Assert.NotNull(Host.Find("FullFlush", false));
		Assert.Null(Host.Find("AllHonors", false));
		Assert.Equal(0f, Play.Get<Transform>("FullFlush").localPosition.y);
		Play.Tap("SortOut");
		Assert.NotNull(Host.Find("AllHonors", false));
	}

	[Fact]
	public void RecordingSwitchIsSavedAndReloaded () {
		Play.Fresh();
		Assert.Equal("YES", Play.Get<UILabel>("SwitchLabel").text);
		Play.Tap("SwitchNo");
		Assert.Equal("NO", Play.Get<UILabel>("SwitchLabel").text);
		Play.Restart();
		Assert.Equal("NO", Play.Get<UILabel>("SwitchLabel").text);
		// The saved NO survives a restart and sets Setting.recordSwitch to false.
		Assert.False(Setting.recordSwitch);
		Play.Tap("SwitchYes");
		Play.Restart();
		Assert.Equal("YES", Play.Get<UILabel>("SwitchLabel").text);
	}

	[Fact]
	public void SupportCheckIsCached () {
		Play.Fresh();
		Assert.Equal(1, PlayerPrefs.GetInt("supportRecord"));
		PlayerPrefs.SetInt("supportRecord", 0);
		Play.Restart();
		// The first start writes supportRecord 1. After a restart the saved 0 is used as it
		// stands, so support reads false.
		Assert.False(Setting.isSupported);
		Assert.Contains("not supported", Play.Get<UILabel>("SupportLabel").text);
	}

	[Fact]
	public void SlidersApplyLiveAndAreSaved () {
		Play.Fresh();
		Host.Execute("slide SoundSlider 0.2");
		// On the menu, slider 0.2 gives a volume of 0.6 and filter slider 0.4 gives alpha 0.3. The
		// saved values are the slider positions themselves.
		Assert.Equal(0.6f, AudioListener.volume, 4);
		Play.Tap("SaveSound");
		Host.Execute("slide FilterSlider 0.4");
		Assert.Equal(0.3f, Play.Get<UISprite>("Filter").color.a, 4);
		Play.Tap("SaveFilter");
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SoundValue"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("FilterValue"));
		Play.Restart();
		Assert.Equal(0.3f, Play.Get<TweenColor>("Filter").from.a, 4);
		Assert.Equal(0.4f, Play.Get<UISlider>("FilterSlider").value);
		Play.Tap("Practice2");
		Assert.True(Play.Until(() => Play.Scene == "easy", 2.5f));
		Host.Wait(0.1f);
		Host.Execute("slide SoundSlider 0.7");
		// In the easy scene the sound slider sets the volume directly, so 0.7 gives 0.7.
		// SaveOption stores that value.
		Assert.Equal(0.7f, AudioListener.volume);
		Play.Tap("SaveOption");
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundValue"));
	}

	[Fact]
	public void GuideFadesOutAndOpensTheGuide () {
		Play.Fresh();
		Play.Tap("GUIDE");
		Host.Wait(1);
		Assert.True(Play.Get<UISprite>("Filter").color.a > 0.5f);
		Assert.True(Play.Until(() => Play.Scene == "GUIDEScene", 1));
	}

	[Fact]
	public void RateOpensTheStorePageAndPlaySoundPlays () {
		Play.Fresh();
		Play.Tap("Rate");
		Host.Wait(0.3f);
		Assert.Contains("[url] market://details?id=", Play.output.ToString());
		Play.Tap("PlaySound");
		Assert.Contains("[sound] music", Play.output.ToString());
	}

	[Fact]
	public void ViewportCameraFollowsItsAnchors () {
		Play.Fresh();
		Camera cam = Play.Get<Camera>("UIViewport");
		// The viewport rect starts at x = 60/720 with height 500/1280. Moving AchievementArea to
		// the origin changes y to 190/1280.
		Assert.Equal(60f / 720, cam.rect.x, 4);
		Assert.Equal(500f / 1280, cam.rect.height, 4);
		Play.Get<Transform>("AchievementArea").localPosition = new Vector3(0, 0, 0);
		Host.Wait(0.1f);
		Assert.Equal(190f / 1280, cam.rect.y, 4);
		Play.Get<Transform>("TopLeft").gameObject.SetActive(false);
		Host.Wait(0.1f);
		// Hiding the TopLeft anchor turns the viewport camera off.
		Assert.False(cam.enabled);
	}
}
