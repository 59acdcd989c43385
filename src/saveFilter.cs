/*
 * Loads the stored filter value into a slider at start, storing 1.0 first if none exists. Each
 * frame it then sets a dark overlay's alpha, and its tween's start alpha, from the slider.
 * SaveSetting stores the slider value under FilterValue.
 */
using UnityEngine;

public class saveFilter : MonoBehaviour {
	
	public UISlider fliterControl;
	public UISprite fliterScene;
	private float filterValue;
	
	TweenColor tweenColor;

	// Use this for initialization
	void Start () {
		tweenColor = fliterScene.gameObject.GetComponent<TweenColor>();
		
		if (PlayerPrefs.HasKey ("FilterValue")) {
			filterValue = PlayerPrefs.GetFloat ("FilterValue");
		} else {
			filterValue = 1.0f;
			PlayerPrefs.SetFloat ("FilterValue", filterValue);
		}	
	
		fliterControl.value = filterValue;
	}

	// Update is called once per frame
	void Update () {
		// Slider 1 makes the overlay fully clear, and slider 0 gives alpha 0.5; for example, 0.6
		// gives 0.2.
		fliterScene.color = new Color (0, 0, 0, 0.5f - (0.5f * fliterControl.value));
		tweenColor.from.a = 0.5f - (0.5f * fliterControl.value);

	}
	
	public void SaveSetting () {
		PlayerPrefs.SetFloat ("FilterValue", fliterControl.value);
		Debug.Log ("FilterValue :" + fliterControl.value);
	}
}
