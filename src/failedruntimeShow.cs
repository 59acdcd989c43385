using UnityEngine;

/// <summary>
/// Holds the countdown label of the penalty circle.
/// </summary>
public class failedruntimeShow : MonoBehaviour {

	public UILabel runtimeLlabel;
}
