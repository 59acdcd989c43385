/*
 * Shows a loading screen during a background scene load, keeping the filter black and updating the
 * bar each frame until the load finishes.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public UISprite tweenFilter;

	private AsyncOperation asyncScreen = null;

	public GameObject loadingGameobject;
	public UISprite loadingBar;


	void Start () {
		loadingGameobject.SetActive(false);
	}

	public IEnumerator DisplayLoading(string level) {
		Debug.Log("read");
		asyncScreen = Application.LoadLevelAsync(level);
		tweenFilter.color = new Color32(00, 00, 00, 255);
		loadingGameobject.SetActive(true);
		while(!asyncScreen.isDone) {
			tweenFilter.color = new Color32(00, 00, 00, 255);
			loadingBar.fillAmount = asyncScreen.progress;
			// For example, a progress of 0.45 shows LOADING 45%.
			loadingGameobject.GetComponent<UILabel>().text = "LOADING " + (int)(asyncScreen.progress * 100) + "%";
			yield return null;
		}
		
	}
}
