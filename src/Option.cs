/*
 * Loads the stored filter and sound values into two sliders at start. Every frame after that, it
 * drives the global audio volume and a dark overlay's transparency from those sliders. SaveSetting
 * writes the current slider values back to PlayerPrefs. Start caches tweenColor, which Update
 * relies on.
 */
using UnityEngine;

public class Option : MonoBehaviour {

	// sound volume
	public UISlider soundVolume;
	public UISprite fliterScene;
	public UISlider fliterControl;
	private TweenColor tweenColor;
	
	private float filterValue;

	private float soundValue;

	// Use this for initialization
	void Start () {
		tweenColor = fliterScene.gameObject.GetComponent<TweenColor>();
		
		// A missing key gets a default that is also stored at once, so later reads of the key find
		// a value.
		if (PlayerPrefs.HasKey ("FilterValue")) {
			filterValue = PlayerPrefs.GetFloat ("FilterValue");
		} else {
			filterValue = 1.0f;
			PlayerPrefs.SetFloat ("FilterValue", filterValue);
		}
		
		if (PlayerPrefs.HasKey ("SoundValue")) {
			soundValue = PlayerPrefs.GetFloat ("SoundValue");
		} else {
			soundValue = 0.5f;
			PlayerPrefs.SetFloat ("SoundValue", soundValue);
		}
		
		soundVolume.value = soundValue;
		fliterControl.value = filterValue;
	}

	// Update is called once per frame
	void Update () {
		AudioListener.volume = soundVolume.value;
		
		// Alpha runs from 0.5 at slider 0 down to 0 at slider 1. For example, slider 0.4 gives 0.5
		// - 0.2 = 0.3. The tween's start alpha is kept equal to the sprite's alpha.
		fliterScene.color = new Color (0, 0, 0, 0.5f - (0.5f * fliterControl.value));
		tweenColor.from.a = 0.5f - (0.5f * fliterControl.value);
	}
	
	/// <summary>
	/// Only this call persists slider changes; moving a slider alone affects just the running
	/// session.
	/// </summary>
	public void SaveSetting () {
		Debug.Log ("save");
		PlayerPrefs.SetFloat ("FilterValue", fliterControl.value);
		PlayerPrefs.SetFloat ("SoundValue", soundVolume.value);
		
		Debug.Log ("FilterValue :" + fliterControl.value);
		Debug.Log ("SoundValue :" + soundVolume.value);
	}
}
