/*
 * On click it plays a sound, starts a colour tween after 0.5 s, and 1.5 s later stores length for
 * the next scene and loads the scene named "easy".
 */
using UnityEngine;
using System.Collections;

public class enterPractice : MonoBehaviour {
    public int length;
    public GameObject tweenFilter;
    public AudioClip clickSound;

    void OnClick()
    {
        GetComponent<AudioSource>().PlayOneShot(clickSound);
        GetComponent<AudioSource>().pitch = 1;
        StartCoroutine(OnClickEnter());
    }

    IEnumerator OnClickEnter()
    {
        yield return new WaitForSeconds(0.5f);
        tweenFilter.GetComponent<TweenColor>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        // A static field, so the value carries over into the loaded scene.
        MainControl.easytileLength = length;
        Application.LoadLevel("easy");
    }
}
