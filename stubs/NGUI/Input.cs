// Stand-in for the NGUI interface kit's input: the camera that turns a Fire1 press into OnClick on
// the object its ray hits, and the button that runs the actions its scene wires. Not the real kit.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {

	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			RaycastHit hit;
			if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue)) {
				hit.collider.gameObject.SendMessage("OnClick");
			}
		}
	}
}

public class UIButton : MonoBehaviour {
	public List<System.Action> onClick = new List<System.Action>();

	void OnClick () {
		foreach (System.Action action in onClick) {
			action();
		}
	}
}
