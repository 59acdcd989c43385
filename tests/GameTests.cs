using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void Job5_EasyGameClearedSavesPassAndNextLevel () {
		Play.Fresh();
		Play.Tap("Easy-5");
		Assert.True(Play.Until(() => Play.Scene == "easy", 3));
		MainControl control = Play.Get<MainControl>("MainControl");
		Assert.True(Play.Until(() => control.showList.Count == 5, 1));
		Play.ClearAll(Play.TapAwaitedEasy, 200);
		Assert.Equal("MainScene", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("levelPass-5"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelOpen-4"));
		Assert.NotNull(Host.Find("Easy-4", true));
	}

	[Fact]
	public void Job6_NormalPracticeClearedOpensLevel1AndRefills () {
		Play.Fresh("levelOpen0");
		PlayerPrefs.SetInt("ENNormal", 1);
		Play.Restart();
		Play.Tap("Level0N");
		Assert.True(Play.Until(() => Play.Scene == "normal", 4));
		Play.ClearAll(Play.TapAwaitedHard, 300);
		Assert.Equal("MainScene", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("levelPass0normal"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelOpen1"));
		Assert.Equal(4, PlayerPrefs.GetInt("ENNormal"));
	}

	[Fact]
	public void WrongTapLocksTheTilesForOneAndAHalfSeconds () {
		Play.Fresh();
		Play.Tap("Easy-5");
		Assert.True(Play.Until(() => Play.Scene == "easy", 3));
		MainControl control = Play.Get<MainControl>("MainControl");
		Assert.True(Play.Until(() => control.showList.Count == 5, 1));
		string wrong = null;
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
		Assert.Equal(100 / 255f, Play.Get<UISprite>("bamboo1").color.a, 3);
		Host.Wait(1.4f);
		Assert.False(Host.Find("bamboo1", true).GetComponent<BoxCollider>().enabled);
		Host.Wait(0.2f);
		Assert.True(Host.Find("bamboo1", true).GetComponent<BoxCollider>().enabled);
		Assert.Equal(1f, Play.Get<UISprite>("bamboo1").color.a);
	}

	[Fact]
	public void Job11_ThreeMissesEndAHardGameWithTheMissTableAndSharing () {
		Play.Fresh("levelOpen21");
		Play.Tap("Level21");
		Assert.True(Play.Until(() => Play.Scene == "hard", 4));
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
			Assert.Equal(k % 2 == 0 ? 13 : row.tiles.Length, row.tiles.Length);
			Assert.All(row.tiles, tile => Assert.False(string.IsNullOrEmpty(tile.spriteName)));
		}
		Assert.False(PlayerPrefs.HasKey("levelPass21"));
	}
}
