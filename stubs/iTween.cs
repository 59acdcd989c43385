// Stand-in for the iTween animation library: MoveTo and ScaleTo move the value frame by frame with
// the named easing after their delay, end exactly on the target, and can be paused and resumed.
// Not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		easeInQuint,
		easeOutQuint,
		easeInSine,
		easeInOutSine,
		easeInOutCubic,
		easeOutElastic,
		easeOutBounce
	}

	/// <summary>The tweens that are running.</summary>
	public static List<iTween> tweens = new List<iTween>();

	bool scale;
	bool isLocal;
	Hashtable args;
	float delay;
	float time = 1f;
	/// <summary>
	/// The library's default ease is easeOutExpo, which this enum lacks.
	/// </summary>
	EaseType ease = EaseType.easeOutQuint;
	float elapsed;
	bool begun;
	bool paused;
	Vector3 start;
	Vector3 target;

	/// <summary>Keys are read case-insensitively.</summary>
	public static Hashtable Hash (params object[] pairs) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			table[pairs[i]] = pairs[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, args, false);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, args, true);
	}

	public static void Pause (GameObject target) {
		foreach (iTween tween in TweensOn(target)) {
			tween.paused = true;
		}
	}

	public static void Resume (GameObject target) {
		foreach (iTween tween in TweensOn(target)) {
			tween.paused = false;
		}
	}

	/// <summary>The tweens on this object, whether it is active or not.</summary>
	static List<iTween> TweensOn (GameObject target) {
		List<iTween> found = new List<iTween>();
		foreach (Component c in target.components) {
			if (c is iTween) {
				found.Add((iTween)c);
			}
		}
		return found;
	}

	static void Launch (GameObject target, Hashtable args, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		// Only time, delay, easeType, islocal, x, y, z and scale are read, so callbacks such as
		// oncomplete never run, unlike the library.
		tween.args = args;
		tween.isLocal = scale || (args.ContainsKey("islocal") && (bool)args["islocal"]);
		if (args.ContainsKey("time")) {
			tween.time = Convert.ToSingle(args["time"]);
		}
		if (args.ContainsKey("delay")) {
			tween.delay = Convert.ToSingle(args["delay"]);
		}
		if (args.ContainsKey("easeType")) {
			// The ease must be given as the enum here; a name given as a string, which the library
			// accepts, throws InvalidCastException.
			tween.ease = (EaseType)args["easeType"];
		}
		tweens.Add(tween);
	}

	Vector3 Value {
		get { return scale ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
		set {
			if (scale) {
				transform.localScale = value;
			} else if (isLocal) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	/// <summary>At its start a tween takes over from a running one of the same kind on this object.</summary>
	void Begin () {
		begun = true;
		foreach (iTween other in TweensOn(gameObject)) {
			if (other != this && other.begun && other.scale == scale) {
				other.Finish(false);
			}
		}
		start = Value;
		target = start;
		if (scale) {
			target = (Vector3)args["scale"];
		} else {
			if (args.ContainsKey("x")) target.x = Convert.ToSingle(args["x"]);
			if (args.ContainsKey("y")) target.y = Convert.ToSingle(args["y"]);
			if (args.ContainsKey("z")) target.z = Convert.ToSingle(args["z"]);
		}
	}

	void Update () {
		if (paused) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			Begin();
		}
		float t = time > 0 ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		Value = start + (target - start) * Ease(t);
		if (t >= 1f) {
			Finish(true);
		}
	}

	void Finish (bool onTarget) {
		if (onTarget) {
			Value = target;
		}
		enabled = false;
		tweens.Remove(this);
		Destroy(this);
	}

	float Ease (float t) {
		switch (ease) {
		case EaseType.easeInQuint:
			return t * t * t * t * t;
		case EaseType.easeOutQuint:
			return 1 - (float)Math.Pow(1 - t, 5);
		case EaseType.easeInSine:
			return 1 - (float)Math.Cos(t * Math.PI / 2);
		case EaseType.easeInOutSine:
			return (1 - (float)Math.Cos(t * Math.PI)) / 2;
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
		case EaseType.easeOutElastic:
			return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		default:
			return Bounce(t);
		}
	}

	static float Bounce (float t) {
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
