/*
 * Handles two menu buttons by their object name. Each click plays a sound and flips ishide.
 * SortOut hides or shows every unmatched tile in TileShow's list, and GUIDE fades the screen, then
 * loads the guide scene 1.5 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainClick : MonoBehaviour {

	public AudioClip clickSound;

	public GameObject maintable;

	public UISprite fliter;

	private List<GameObject> tempGameObject;

	private bool ishide;

	void OnClick() {
		if(ishide) {
			ishide = false;
		}else {

			ishide = true;
		}
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		this.GetComponent<AudioSource>().PlayOneShot(clickSound);
		this.GetComponent<AudioSource>().pitch = 1f;
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		if(this.gameObject.name == "SortOut"){
			int j = 0;
			tempGameObject = maintable.GetComponent<TileShow>().gameObjectlist;
			foreach(GameObject t in tempGameObject) {
				if(!t.GetComponent<eachAchievement>().isMatched) {
					if(!ishide) {
						
						t.SetActive(true);
					}else {
						
						t.SetActive(false);
					}
				}else {
					j++;
				}
			}
			// The table is re-laid out only when at least one matched tile exists, as counted in
			// j.
			if(j>0){
				maintable.GetComponent<UITable>().Reposition();
			}
		}

		if(this.gameObject.name == "GUIDE"){
			StartCoroutine(EnterToGUIDE());
		}
	}

	IEnumerator EnterToGUIDE () { 
	
		fliter.GetComponent<TweenColor>().enabled = true;

		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("GUIDEScene");
		
	}
}
