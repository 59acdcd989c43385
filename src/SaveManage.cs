/*
 * Holds inspector references and a static int shared by every instance; Awake does nothing.
 */
using UnityEngine;

public class SaveManage : MonoBehaviour {

	public UITable selectTable;
	public GameObject adsRoot;
	public static int adRemove;

	void Awake() {

	}
}
