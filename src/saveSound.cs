/*
 * Loads the stored volume into a slider, storing 0.5 first if none exists. Each frame it then sets
 * the global listener volume from the slider. SaveSetting stores the slider value.
 */
using UnityEngine;

public class saveSound : MonoBehaviour {

	// sound volume
	public UISlider soundVolume;

	private float soundFloat;
	
	// Use this for initialization
	void Start () {
		
		if (PlayerPrefs.HasKey ("SoundValue")) {
			soundFloat = PlayerPrefs.GetFloat ("SoundValue");
		} else {
			soundFloat = 0.5f;
			PlayerPrefs.SetFloat ("SoundValue", soundFloat);
		}
		
		soundVolume.value = soundFloat;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by 3, so the 0.5 default gives 1.5 and a full slider gives 3.
		AudioListener.volume = soundVolume.value * 3.0f;
	}
	
	public void SaveSetting () {
		PlayerPrefs.SetFloat ("SoundValue", soundVolume.value);
		Debug.Log ("SoundValue :" + soundVolume.value);
	}
	
}
