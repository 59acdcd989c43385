using UnityEngine;

/// <summary>
/// One entry of the achievements table, named after its pattern. It is matched once MainControlHard
/// has saved a record of that pattern, and then shows the saved tiles, date and count.
/// </summary>
public class eachAchievement : MonoBehaviour {

	public bool isMatched;

	public UILabel detail;

	void Awake () {
		string detailKey = "MatchDetail" + gameObject.name;
		isMatched = PlayerPrefs.HasKey (detailKey);
		if (isMatched) {
			detail.text = PlayerPrefs.GetString (detailKey) + "\n" + PlayerPrefs.GetString ("MatchDetailDate" + gameObject.name) + "  x" + PlayerPrefs.GetInt ("MatchDetailTime" + gameObject.name).ToString ();
		}
	}
}
