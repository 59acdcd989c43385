using UnityEngine;

/// <summary>
/// Entries left for the normal and hard levels. Each entry spends one and clearing a practice level
/// refills them; both are saved as ENNormal and ENHard.
/// </summary>
public class WatchAd : MonoBehaviour {

	public static int enternormalNumber;
	public static int enterhardNumber;

	public static int normalMax = 5;
	public static int hardMax = 5;

	/// <summary>
	/// Loads the saved counters; with nothing saved the counter starts at its cap.
	/// </summary>
	void Awake () {
		if (PlayerPrefs.HasKey ("ENNormal")) {
			enternormalNumber = PlayerPrefs.GetInt ("ENNormal");
		} else {
			enternormalNumber = normalMax;
		}
		if (PlayerPrefs.HasKey ("ENHard")) {
			enterhardNumber = PlayerPrefs.GetInt ("ENHard");
		} else {
			enterhardNumber = hardMax;
		}
	}
}
