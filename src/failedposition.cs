using UnityEngine;

/// <summary>
/// The six slots of the miss table: for each miss, the group's tiles, then the tiles it waited for.
/// </summary>
public class failedposition : MonoBehaviour {

	public Transform[] failedTran = new Transform[6];
}
