/*
 * Holds a public list of StackDetail entries, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListenManager : MonoBehaviour {

	public List<StackDetail> gotoShow;
}
