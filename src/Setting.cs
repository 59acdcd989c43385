/*
 * Restores the recording switch and screen filter from PlayerPrefs, shows them in the UI, then
 * works out whether Everyplay recording is supported. A stored supportRecord answer is reused.
 * Without one, Start subscribes SetEveryPlay to Everyplay.ReadyForRecording, which stores and
 * displays the answer once recording is ready. recordSwitch and isSupported are static, so
 * switch_Yes and switch_No write recordSwitch directly.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	public UISprite fliterScene;
	float filterValue;

	public UILabel showSwitch;

	public static bool isSupported = true; // platform is supported and ready
	public static bool recordSwitch = true;
	public GameObject checkSupportUI;

	public UITable mainTable;

	/// <summary>
	/// Runs in Awake so the static switch is set from storage before Start shows it. With no stored
	/// key it keeps its default of true, and any stored value other than 1 means off.
	/// </summary>
	void Awake() {
		string switchKey = "switchRecord";
		if (PlayerPrefs.HasKey (switchKey)) {
			int switchValue = PlayerPrefs.GetInt (switchKey);

			if (switchValue == 1) {
				recordSwitch = true;
			} else {
				recordSwitch = false;
			}
		}
	}

	// Use this for initialization
	void Start () {
		if (recordSwitch) {
			showSwitch.text = "YES";
		} else {
			showSwitch.text = "NO";
		}

		if (PlayerPrefs.HasKey ("FilterValue")) {
			filterValue = PlayerPrefs.GetFloat ("FilterValue");
		} else {
			filterValue = 1.0f;
			PlayerPrefs.SetFloat ("FilterValue", filterValue);
		}
		// Stored 1 gives alpha 0 and stored 0 gives 0.5; the tween's start alpha gets the same
		// value.
		fliterScene.color = new Color(0, 0, 0, 0.5f - (0.5f * filterValue));
		fliterScene.gameObject.GetComponent<TweenColor> ().from.a = 0.5f - (0.5f * filterValue);

		string supportKey = "supportRecord";

		if (PlayerPrefs.HasKey (supportKey)) {
			int supportValue = PlayerPrefs.GetInt (supportKey);
			
			if (supportValue == 1) {
				isSupported = true;
				checkSupportUI.GetComponent<CheckSupport>().support.text = "The actual recording feature is supported on the current device.";
			} else {
				isSupported = false;
				checkSupportUI.GetComponent<CheckSupport>().support.text = "The actual recording feature is not supported on the current device.";
			}
		} else {
			// The handler is added only while no answer is stored; once SetEveryPlay saves one,
			// later runs take the branch above.
			Everyplay.ReadyForRecording += SetEveryPlay;
		}

	}

	/// <summary>
	/// A false isReady changes nothing, leaving isSupported at its prior value and supportRecord
	/// unstored.
	/// </summary>
	void SetEveryPlay(bool isReady) {
		string supportKey = "supportRecord";
		
		if (isReady) {
			isSupported = Everyplay.IsRecordingSupported();
			if (isSupported) {
				PlayerPrefs.SetInt (supportKey, 1);
				checkSupportUI.GetComponent<CheckSupport>().support.text = "The actual recording feature is supported on the current device.";
			} else {
				PlayerPrefs.SetInt (supportKey, 0);
				checkSupportUI.GetComponent<CheckSupport>().support.text = "The actual recording feature is not supported on the current device.";
			}
		}
	}

}
