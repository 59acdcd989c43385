// Stand-in for the NGUI interface kit's tweeners: while enabled they move from `from` to `to` over
// their duration, then disable themselves. Not the real kit.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	protected float elapsed;

	void Update () {
		elapsed += Time.deltaTime;
		float factor = duration > 0 ? System.Math.Min(1f, elapsed / duration) : 1f;
		Apply(factor);
		if (factor >= 1f) {
			elapsed = 0;
			enabled = false;
		}
	}

	protected abstract void Apply (float factor);

	protected static float Lerp (float from, float to, float factor) {
		return from + (to - from) * factor;
	}

	protected static Vector3 Lerp (Vector3 from, Vector3 to, float factor) {
		return new Vector3(Lerp(from.x, to.x, factor), Lerp(from.y, to.y, factor), Lerp(from.z, to.z, factor));
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply (float factor) {
		GetComponent<UIWidget>().color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
	}

	/// <summary>Tweens the widget's colour from what it is now; adds the tweener where there is none.</summary>
	public static TweenColor Begin (GameObject go, float duration, Color color) {
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tween.from = go.GetComponent<UIWidget>().color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply (float factor) {
		transform.localPosition = Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void Apply (float factor) {
		transform.localScale = Lerp(from, to, factor);
	}
}
