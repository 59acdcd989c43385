/*
 * On click, shows YES, plays a clip and turns Setting's static recording switch on. It stores 1
 * under switchRecord, which Setting.Awake reads on the next load.
 */
using UnityEngine;

public class switch_Yes : MonoBehaviour {

	public UILabel showSwitch;
	
	public AudioClip audioSource;

	void OnClick () {
		showSwitch.text = "YES";
		GetComponent<AudioSource>().PlayOneShot(audioSource);
		Setting.recordSwitch = true;
		Debug.Log (Setting.recordSwitch);

		PlayerPrefs.SetInt ("switchRecord", 1);
	}
	
}
