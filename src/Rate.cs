/*
 * On click, plays a clip, then waits 0.2 seconds in a coroutine before opening a store page
 * through Application.OpenURL.
 */
using UnityEngine;
using System.Collections;

public class Rate : MonoBehaviour {

	public AudioClip audioSource;
	
	void OnClick() {
		GetComponent<AudioSource>().PlayOneShot(audioSource);
		StartCoroutine (OpenStorePage());
	}
	
	IEnumerator OpenStorePage() {
		yield return new WaitForSeconds (0.2f);
		Application.OpenURL("market://details?id=com.weldanix.mahjong.array.android");
	}
}
