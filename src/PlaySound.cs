/*
 * On click, plays one clip on this object's AudioSource and resets that source's pitch to 1.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public AudioClip firstSound;

	void OnClick () {
		GetComponent<AudioSource>().PlayOneShot(firstSound);
		GetComponent<AudioSource>().pitch = 1;
	}

}
