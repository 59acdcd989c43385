using UnityEngine;

/// <summary>
/// Holds the bar and the label of the bonus time line.
/// </summary>
public class timeline : MonoBehaviour {

	public UISprite timeFlow;
	public UILabel timeShow;
}
