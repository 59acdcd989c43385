/*
 * On click, shows NO, plays a clip and turns the recording switch off, both in Setting's static
 * field and as 0 under switchRecord.
 */
using UnityEngine;

public class switch_No : MonoBehaviour {

	public UILabel showSwitch;
	
	public AudioClip audioSource;

	void OnClick () {
		showSwitch.text = "NO";
		GetComponent<AudioSource>().PlayOneShot(audioSource);
		Setting.recordSwitch = false;
		Debug.Log (Setting.recordSwitch);

		PlayerPrefs.SetInt ("switchRecord", 0);
	}
	
}
