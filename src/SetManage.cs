/*
 * Copies a fixed table of per-level parameters into the LevelManage component of each of 52 level
 * objects when the scene wakes. Row i of levelManageSum feeds levelManageObject[i]. Its eight
 * columns map in order to level value, min and max listen, speed, bonus time, punish time, min
 * length and max length. The table has two blocks, 21 rows then 31, and every row of the second
 * block has both lengths at 4.
 */
using UnityEngine;

public class SetManage : MonoBehaviour {

	/// <summary>
	/// Must match the table's row count and the number of assigned level objects, because Awake
	/// indexes both from 0 to number - 1.
	/// </summary>
	public const int number = 52;
	public GameObject []levelManageObject = new GameObject[number];

	// level, min listen, max listen, speed, bonus, punish, min length, max length
	public int[,] levelManageSum = new int[,]{
		{ 0, 1, 2, 0, 0, 1, 0, 2},  //1
		{ 1, 1, 2, 0, 0, 1, 0, 1},  //2
		{ 2, 1, 3, 0, 0, 2, 1, 2},  //3
		{ 3, 1, 3, 1, 0, 1, 0, 2},  //4
		{ 4, 2, 3, 1, 0, 2, 1, 2},  //5
		{ 5, 2, 3, 1, 0, 3, 1, 3},  //6
		{ 6, 1, 3, 2, 0, 2, 0, 3},  //7
		{ 7, 2, 3, 2, 0, 3, 1, 3},  //8
		{ 8, 2, 4, 2, 0, 4, 2, 3},  //9
		{ 9, 2, 4, 3, 0, 3, 1, 3},  //10
		{10, 3, 4, 3, 0, 4, 2, 3},  //11
		{11, 1, 2, 0, 1, 1, 0, 1},  //12
		{12, 1, 3, 0, 2, 2, 0, 2},  //13
		{13, 1, 3, 1, 1, 1, 0, 2},  //14
		{14, 2, 3, 1, 3, 3, 0, 3},  //15
		{15, 1, 3, 2, 2, 2, 1, 2},  //16
		{16, 2, 3, 2, 3, 3, 1, 3},  //17
		{17, 1, 4, 3, 2, 2, 1, 3},  //18
		{18, 2, 5, 3, 4, 4, 2, 3},  //19
		{19, 2, 4, 4, 3, 3, 1, 3},  //20
		{20, 3, 5, 4, 4, 4, 2, 3},  //21

		{ 0, 1, 2, 0, 0, 1, 4, 4},  //1
		{21, 1, 2, 0, 0, 1, 4, 4},  //2
		{22, 1, 3, 0, 0, 2, 4, 4},  //3
		{23, 2, 3, 0, 0, 3, 4, 4},  //4
		{24, 1, 3, 1, 0, 1, 4, 4},  //5
		{25, 2, 3, 1, 0, 2, 4, 4},  //6
		{26, 2, 4, 1, 0, 3, 4, 4},  //7
		{27, 3, 13, 1, 0, 4, 4, 4},  //8
		{28, 1, 3, 2, 0, 1, 4, 4},  //9
		{29, 2, 4, 2, 0, 2, 4, 4},  //10
		{30, 2, 13, 2, 0, 3, 4, 4},  //11
		{31, 3, 13, 2, 0, 4, 4, 4},  //12
		{32, 2, 4, 3, 0, 1, 4, 4},  //13
		{33, 2, 5, 3, 0, 2, 4, 4},  //14
		{34, 3, 13, 3, 0, 3, 4, 4},  //15
		{35, 4, 13, 3, 0, 4, 4, 4},  //16
		{36, 1, 2, 0, 2, 1, 4, 4},  //17
		{37, 1, 3, 0, 2, 2, 4, 4},  //18
		{38, 2, 3, 0, 2, 3, 4, 4},  //19
		{39, 1, 3, 1, 3, 1, 4, 4},  //20
		{40, 2, 3, 1, 3, 2, 4, 4},	//21
		{41, 2, 4, 1, 3, 3, 4, 4},  //22
		{42, 2, 3, 2, 4, 1, 4, 4},  //23
		{43, 2, 4, 2, 4, 2, 4, 4},  //24
		{44, 3, 5, 2, 4, 3, 4, 4},  //25
		{45, 2, 4, 3, 5, 2, 4, 4},  //26
		{46, 3, 5, 3, 5, 3, 4, 4},  //27
		{47, 4, 13, 3, 5, 4, 4, 4},  //28
		{48, 2, 5, 4, 6, 2, 4, 4},  //29
		{49, 3, 5, 4, 6, 3, 4, 4},  //30
		{50, 4, 13, 4, 6, 4, 4, 4},  //31
	};
	
	void Awake () {
		// Example: i = 22 reads row {21, 1, 2, 0, 0, 1, 4, 4}, so that object gets levelValue 21,
		// minListen 1, maxListen 2, speed 0, bonus 0, punish 1 and both lengths 4. Rows 0 and 21
		// both carry level value 0.
		for (int i = 0; i < number; i++) {
			levelManageObject [i].GetComponent<LevelManage> ().levelValue = levelManageSum [i, 0]; // level
			levelManageObject [i].GetComponent<LevelManage> ().minListen = levelManageSum [i, 1]; // min listen
			levelManageObject [i].GetComponent<LevelManage> ().maxListen = levelManageSum [i, 2]; // max listen
			levelManageObject [i].GetComponent<LevelManage> ().speedLevel = levelManageSum [i, 3]; // speed 
			levelManageObject [i].GetComponent<LevelManage> ().bonustimeLevel = levelManageSum [i, 4]; // bonus
			levelManageObject [i].GetComponent<LevelManage> ().punishtimeLevel = levelManageSum [i, 5]; // PUNISH
			levelManageObject [i].GetComponent<LevelManage> ().minLength = levelManageSum [i, 6]; // min length
			levelManageObject [i].GetComponent<LevelManage> ().maxLength = levelManageSum [i, 7]; // max length
		}
	}
}
