/*
 * Tests TileCondition's dealing, wait finding and pattern scoring on bare components with no
 * scene. Group makes a component with a given number of sprite slots and a tileChange value. Hand
 * fills listUnion from names by taking the last character as tileNumber and the rest as tileName,
 * then calls FindListen. Waits joins the resulting wait names. Deal tests seed
 * UnityEngine.Random.source so FindCorrect deals the same groups each run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TileConditionTests {

	static TileCondition Group (int size, int tileChange) {
		TileCondition group = new GameObject("Group").AddComponent<TileCondition>();
		group.tileUnion = new UISprite[size];
		group.tileChange = tileChange;
		return group;
	}

	static TileCondition Hand (string tiles) {
		TileCondition group = Group(tiles.Split(' ').Length, 4);
		// For example, "wan5" gives tileName "wan" and tileNumber 5. Only one-digit numbers split
		// correctly.
		group.listUnion = tiles.Split(' ').Select(name => new StackDetail { tileName = name.Substring(0, name.Length - 1), tileNumber = name[name.Length - 1] - '0', nameAndNum = name }).ToList();
		group.listListen = group.FindListen();
		return group;
	}

	static string Waits (string tiles) {
		return string.Join(" ", Hand(tiles).listListen.Select(sd => sd.nameAndNum));
	}

	[Fact]
	public void DealtGroupsHaveTheirSizeAtMostFourOfATileAndSortedTiles () {
		UnityEngine.Random.source = new System.Random(3);
		string order = string.Join(" ", TileCondition.tileString.SelectMany(suit => Enumerable.Range(1, 9).Select(n => suit + n)));
		// For each size, 200 groups are dealt, alternating tileChange 1 and 4.
		foreach (int size in new[] { 2, 4, 7, 10, 13 }) {
			for (int i = 0; i < 200; i++) {
				TileCondition group = Group(size, i % 2 == 0 ? 1 : 4);
				group.FindCorrect();
				List<string> tiles = group.listUnion.Select(sd => sd.nameAndNum).ToList();
				Assert.Equal(size, tiles.Count);
				Assert.All(tiles.GroupBy(t => t), same => Assert.True(same.Count() <= 4));
				// Dealt tiles must be sorted by suit in tileString order, then by number.
				Assert.Equal(tiles.OrderBy(t => order.IndexOf(t + " ")), tiles);
				Assert.NotEmpty(group.listListen);
				// Each wait tile must be held fewer than four times in the group.
				Assert.All(group.listListen, sd => Assert.True(tiles.Count(t => t == sd.nameAndNum) < 4));
				if (group.tileChange == 1) {
					// A group dealt with tileChange 1 uses a single suit.
					Assert.Single(group.listUnion.Select(sd => sd.tileName).Distinct());
				}
				// Numbers run from 1 to 9, and up to 7 for word tiles.
				Assert.All(group.listUnion.Concat(group.listListen), sd => Assert.InRange(sd.tileNumber, 1, sd.tileName == "word" ? 7 : 9));
			}
		}
	}

	[Fact]
	public void WaitsOfKnownHands () {
		// For example, the pair wan5 with dot2 dot3 waits on dot1 or dot4.
		Assert.Equal("dot1 dot4", Waits("dot2 dot3 wan5 wan5"));
		Assert.Equal("word5", Waits("bamboo1 bamboo2 bamboo3 word5"));
		// With three of bamboo1 and bamboo9 and a run between them, every bamboo number is a wait.
		Assert.Equal("bamboo1 bamboo2 bamboo3 bamboo4 bamboo5 bamboo6 bamboo7 bamboo8 bamboo9", Waits("bamboo1 bamboo1 bamboo1 bamboo2 bamboo3 bamboo4 bamboo5 bamboo6 bamboo7 bamboo8 bamboo9 bamboo9 bamboo9"));
		Assert.Equal("wan2 wan3", Waits("wan1 wan1 wan1 wan3"));
		// A hand that already holds four wan1 has no wait.
		Assert.Equal("", Waits("wan1 wan1 wan1 wan1 wan5 word1 word3"));
	}

	[Fact]
	public void SevenPairsWaitAndSpecialDeal () {
		Assert.Equal("word1", Waits("dot1 dot1 dot3 dot3 dot5 dot5 dot7 dot7 wan2 wan2 wan4 wan4 word1"));
		// When two tiles are unpaired, the seven-pairs hand has no wait.
		Assert.Equal("", Waits("dot1 dot1 dot3 dot3 dot5 dot5 dot7 dot7 wan2 wan2 wan4 wan6 word1"));
		UnityEngine.Random.source = new System.Random(5);
		List<TileCondition> special = new List<TileCondition>();
		for (int i = 0; i < 300; i++) {
			TileCondition group = Group(13, 4);
			group.FindCorrect();
			if (group.specialMode) {
				special.Add(group);
			}
		}
		// Seeded with 5, between 10 and 60 of 300 thirteen-tile deals must come out as special
		// deals.
		Assert.InRange(special.Count, 10, 60);
		foreach (TileCondition group in special) {
			Assert.Equal(new[] { 1, 2, 2, 2, 2, 2, 2 }, group.listUnion.GroupBy(sd => sd.nameAndNum).Select(same => same.Count()).OrderBy(n => n));
			Assert.Equal(19, group.achievePoint);
			Assert.Equal("SevenPairs", group.String1);
			Assert.Equal(string.Join(" ", group.listUnion.Select(sd => sd.nameAndNum)), group.String2);
		}
	}

	[Theory]
	[InlineData("word1 word1 word1 word2 word2 word2 word3 word3 word3 word4 word4 word4 word5", 11, "AllHonors", "AllPungs")]
	[InlineData("bamboo1 bamboo1 bamboo1 bamboo2 bamboo3 bamboo4 bamboo5 bamboo6 bamboo7 bamboo8 bamboo9 bamboo9 bamboo9", 22, "FullFlush", "")]
	[InlineData("dot1 dot1 dot1 dot5 dot5 dot5 dot9 word2 word2 word2 word6 word6 word6", 49, "AllPungs", "HalfFlush")]
	[InlineData("dot1 dot2 dot3 dot5 dot6 dot7 wan2 wan3 wan4 word2 word2 word2 word6", 200, "", "")]
	[InlineData("dot1 dot2 dot3 dot5 dot6 dot7 dot7", 200, "", "")]
	public void PatternsAndTheirRanks (string tiles, int point, string first, string second) {
		TileCondition group = Hand(tiles);
		// String1 and String3 name the first and second pattern found. String2 and String4 repeat
		// the tiles only when a name is set. Hands with no pattern score 200.
		group.CheckTheSameAchieve();
		Assert.Equal(point, group.achievePoint);
		Assert.Equal(first, group.String1);
		Assert.Equal(first == "" ? "" : tiles, group.String2);
		Assert.Equal(second, group.String3);
		Assert.Equal(second == "" ? "" : tiles, group.String4);
	}
}
