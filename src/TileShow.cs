using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the entries of the achievements table, one eachAchievement each.
/// </summary>
public class TileShow : MonoBehaviour {

	public List<GameObject> gameObjectlist = new List<GameObject>();
}
