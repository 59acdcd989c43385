/*
 * Splits the GameObject's name on wake into a tile name and a final single-digit number, kept in a
 * StackDetail. For example, an object named Bamboo3 gives tileName Bamboo, tileNumber 3 and
 * nameAndNum Bamboo3.
 */
using UnityEngine;

public class StackDetail{
	public string tileName;
	public string nameAndNum;
	public int tileNumber;
}
	
public class StackTile : MonoBehaviour {

	public StackDetail SD;
	public bool isControled;

	void Awake() {
		int nameLength = gameObject.name.Length;

		SD = new StackDetail ();

		SD.tileName = gameObject.name.Substring (0, nameLength - 1);
		SD.tileNumber = int.Parse (gameObject.name.Substring (nameLength - 1, 1));
		SD.nameAndNum = SD.tileName + SD.tileNumber.ToString ();
	}
	
}
