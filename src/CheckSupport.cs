using UnityEngine;

/// <summary>
/// Holds the label that Setting fills with whether recording is supported.
/// </summary>
public class CheckSupport : MonoBehaviour {

	public UILabel support;
}
