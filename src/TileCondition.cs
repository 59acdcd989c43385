using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One group of tiles. FindCorrect deals a complete set of melds less one tile and lists the tiles
/// that complete it again; CheckTheSameAchieve names the patterns of a 13-tile group.
/// </summary>
public class TileCondition : MonoBehaviour {

	// suit order; word tiles are numbered 1-7, the others 1-9
	public static string[] tileString = new string[]{"bamboo", "dot", "wan", "word"};

	public UISprite[] tileUnion;
	public GameObject rootTile;

	public List<StackDetail> listUnion = new List<StackDetail>();
	public List<StackDetail> listListen = new List<StackDetail>();

	public int tileChange;
	public bool specialMode;
	public int achievePoint = 200;
	public bool isStandBy = true;
	public int sortNumber;

	public string String1 = string.Empty;
	public string String2 = string.Empty;
	public string String3 = string.Empty;
	public string String4 = string.Empty;

	// patterns by rank, the lowest first
	static string[] patternName = new string[]{"AllHonors", "FullFlush", "AllPungs", "HalfFlush"};
	static int[] patternRank = new int[]{11, 22, 49, 50};

	public void FindCorrect () {
		String1 = string.Empty;
		String2 = string.Empty;
		String3 = string.Empty;
		String4 = string.Empty;
		int[,] counts = new int[4, 10];
		List<int> suits = PickSuits ();

		if (tileUnion.Length == 13 && Random.Range (0, 10) == 0) {
			// six pairs and a single, which waits for seven pairs
			specialMode = true;
			for (int i = 0; i < 7; i++) {
				int suit, number;
				do {
					suit = suits[Random.Range (0, suits.Count)];
					number = Random.Range (1, MaxNumber (suit) + 1);
				} while (counts[suit, number] > 0);
				counts[suit, number] = i < 6 ? 2 : 1;
			}
		} else {
			int size = tileUnion.Length + 1;
			if (size % 3 == 2) {
				AddRandomSet (counts, suits, 2);
			}
			for (int i = 0; i < size / 3; i++) {
				AddRandomSet (counts, suits, 3);
			}
			TakeOutRandomTile (counts);
		}

		listUnion = TilesOf (counts);
		listListen = FindListen ();
		if (specialMode) {
			achievePoint = 19;
			String1 = "SevenPairs";
			String2 = TileNames ();
		}
	}

	/// <summary>
	/// The lowest-ranked pattern of a 13-tile group sets achievePoint, String1 and String2; a second
	/// one sets String3 and String4.
	/// </summary>
	public void CheckTheSameAchieve () {
		if (listUnion.Count != 13) {
			return;
		}
		for (int i = 0; i < patternName.Length; i++) {
			if (!ShowsPattern (patternName[i])) {
				continue;
			}
			if (String1 == string.Empty) {
				achievePoint = patternRank[i];
				String1 = patternName[i];
				String2 = TileNames ();
			} else if (String3 == string.Empty) {
				String3 = patternName[i];
				String4 = TileNames ();
			}
		}
	}

	bool ShowsPattern (string pattern) {
		bool[] used = new bool[4];
		int suitsUsed = 0;
		foreach (StackDetail sd in listUnion) {
			int suit = System.Array.IndexOf (tileString, sd.tileName);
			if (!used[suit]) {
				used[suit] = true;
				suitsUsed++;
			}
		}
		if (pattern == "AllHonors") {
			return suitsUsed == 1 && used[3];
		}
		if (pattern == "FullFlush") {
			return suitsUsed == 1 && !used[3];
		}
		if (pattern == "HalfFlush") {
			return suitsUsed == 2 && used[3];
		}
		// AllPungs: one awaited tile completes the group as pungs and a pair
		int[,] counts = CountsOf (listUnion);
		foreach (StackDetail sd in listListen) {
			int suit = System.Array.IndexOf (tileString, sd.tileName);
			counts[suit, sd.tileNumber]++;
			int pairs = 0;
			bool pungs = true;
			foreach (int count in counts) {
				if (count == 2) {
					pairs++;
				} else if (count != 0 && count != 3) {
					pungs = false;
				}
			}
			counts[suit, sd.tileNumber]--;
			if (pungs && pairs == 1) {
				return true;
			}
		}
		return false;
	}

	// from 1 to tileChange different suits, picked at random
	List<int> PickSuits () {
		List<int> suits = new List<int>();
		int amount = Random.Range (1, Mathf.Min (tileChange, 4) + 1);
		while (suits.Count < amount) {
			int suit = Random.Range (0, 4);
			if (!suits.Contains (suit)) {
				suits.Add (suit);
			}
		}
		return suits;
	}

	static int MaxNumber (int suit) {
		return suit == 3 ? 7 : 9;
	}

	// a pair (2), or a pung or chow (3), never more than four of a tile
	static void AddRandomSet (int[,] counts, List<int> suits, int length) {
		while (true) {
			int suit = suits[Random.Range (0, suits.Count)];
			if (length == 3 && suit != 3 && Random.Range (0, 2) == 0) {
				int first = Random.Range (1, 8);
				if (counts[suit, first] < 4 && counts[suit, first + 1] < 4 && counts[suit, first + 2] < 4) {
					counts[suit, first]++;
					counts[suit, first + 1]++;
					counts[suit, first + 2]++;
					return;
				}
			} else {
				int number = Random.Range (1, MaxNumber (suit) + 1);
				if (counts[suit, number] + length <= 4) {
					counts[suit, number] += length;
					return;
				}
			}
		}
	}

	static void TakeOutRandomTile (int[,] counts) {
		List<StackDetail> tiles = TilesOf (counts);
		StackDetail taken = tiles[Random.Range (0, tiles.Count)];
		counts[System.Array.IndexOf (tileString, taken.tileName), taken.tileNumber]--;
	}

	// every tile held fewer than four times that makes the group complete
	internal List<StackDetail> FindListen () {
		int[,] counts = CountsOf (listUnion);
		int size = listUnion.Count;
		List<StackDetail> listen = new List<StackDetail>();
		for (int suit = 0; suit < 4; suit++) {
			for (int number = 1; number <= MaxNumber (suit); number++) {
				if (counts[suit, number] >= 4) {
					continue;
				}
				counts[suit, number]++;
				if (IsComplete (counts, (size + 1) % 3 == 2) || (size == 13 && IsSevenPairs (counts))) {
					listen.Add (NewDetail (suit, number));
				}
				counts[suit, number]--;
			}
		}
		return listen;
	}

	// melds only, or melds and one pair; the lowest tile left starts a pair, a pung or a chow
	static bool IsComplete (int[,] tiles, bool needPair) {
		for (int suit = 0; suit < 4; suit++) {
			for (int number = 1; number <= 9; number++) {
				if (tiles[suit, number] == 0) {
					continue;
				}
				bool complete = false;
				if (needPair && tiles[suit, number] >= 2) {
					tiles[suit, number] -= 2;
					complete = IsComplete (tiles, false);
					tiles[suit, number] += 2;
				}
				if (!complete && tiles[suit, number] >= 3) {
					tiles[suit, number] -= 3;
					complete = IsComplete (tiles, needPair);
					tiles[suit, number] += 3;
				}
				if (!complete && suit != 3 && number <= 7 && tiles[suit, number + 1] > 0 && tiles[suit, number + 2] > 0) {
					tiles[suit, number]--;
					tiles[suit, number + 1]--;
					tiles[suit, number + 2]--;
					complete = IsComplete (tiles, needPair);
					tiles[suit, number]++;
					tiles[suit, number + 1]++;
					tiles[suit, number + 2]++;
				}
				return complete;
			}
		}
		return !needPair;
	}

	static bool IsSevenPairs (int[,] tiles) {
		int pairs = 0;
		foreach (int count in tiles) {
			if (count == 2) {
				pairs++;
			} else if (count != 0) {
				return false;
			}
		}
		return pairs == 7;
	}

	// sorted by suit order, then number
	static List<StackDetail> TilesOf (int[,] tiles) {
		List<StackDetail> list = new List<StackDetail>();
		for (int suit = 0; suit < 4; suit++) {
			for (int number = 1; number <= 9; number++) {
				for (int i = 0; i < tiles[suit, number]; i++) {
					list.Add (NewDetail (suit, number));
				}
			}
		}
		return list;
	}

	static int[,] CountsOf (List<StackDetail> tiles) {
		int[,] counts = new int[4, 10];
		foreach (StackDetail sd in tiles) {
			counts[System.Array.IndexOf (tileString, sd.tileName), sd.tileNumber]++;
		}
		return counts;
	}

	static StackDetail NewDetail (int suit, int number) {
		StackDetail sd = new StackDetail ();
		sd.tileName = tileString[suit];
		sd.tileNumber = number;
		sd.nameAndNum = sd.tileName + number.ToString ();
		return sd;
	}

	string TileNames () {
		List<string> names = new List<string>();
		foreach (StackDetail sd in listUnion) {
			names.Add (sd.nameAndNum);
		}
		return string.Join (" ", names.ToArray ());
	}
}
