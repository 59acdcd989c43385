using UnityEngine;

/// <summary>
/// Holds the tile sprites of one row of the miss table.
/// </summary>
public class stacktiledetail : MonoBehaviour {

	public UISprite[] tiles;
}
