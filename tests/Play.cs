using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host as a player would.</summary>
static class Play {

	public static StringWriter output;
	static Dictionary<FieldInfo, object> initial;

	/// <summary>A first start: empty PlayerPrefs file, then the program starts as a new process would.</summary>
	public static void Fresh (params string[] savedKeys) {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Restart(savedKeys);
	}

	/// <summary>The program starts again over the same PlayerPrefs file; static fields begin anew.</summary>
	public static void Restart (params string[] savedKeys) {
		if (initial == null) {
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(MainControl).Assembly.GetTypes()) {
				if (!type.ContainsGenericParameters) {
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (!field.IsLiteral && !field.IsInitOnly) {
							initial[field] = field.GetValue(null);
						}
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initial) {
			pair.Key.SetValue(null, pair.Value);
			if (pair.Value is IList && !(pair.Value is Array)) {
				((IList)pair.Value).Clear();
			}
		}
		UnityEngine.Random.source = new System.Random(7);
		foreach (string key in savedKeys) {
			PlayerPrefs.SetInt(key, 1);
		}
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
		Host.Wait(0.1f);
	}

	public static void Tap (string name) {
		Host.Execute("tap " + name);
	}

	public static T Get<T> (string name) where T : class {
		GameObject go = Host.Find(name, false);
		return go == null ? null : go.GetComponent<T>();
	}

	public static string Scene { get { return Engine.sceneName; } }

	/// <summary>Frames go by until the condition holds, at most the given game time.</summary>
	public static bool Until (Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 30; i++) {
			if (condition()) {
				return true;
			}
			Engine.Frame();
		}
		return condition();
	}

	static bool Tappable (string tile) {
		GameObject go = Host.Find(tile, true);
		return go != null && go.GetComponent<BoxCollider>().enabled;
	}

	/// <summary>Taps an awaited tile of an easy game's shown group, if one can be tapped.</summary>
	public static bool TapAwaitedEasy () {
		foreach (List<StackDetail> awaited in Get<MainControl>("MainControl").showList.Values) {
			foreach (StackDetail sd in awaited) {
				if (Tappable(sd.nameAndNum)) {
					Tap(sd.nameAndNum);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Taps an awaited tile of the oldest shown group of a normal or hard game.</summary>
	public static bool TapAwaitedHard () {
		MainControlHard control = Get<MainControlHard>("MainControlHard");
		foreach (KeyValuePair<GameObject, List<StackDetail>> kv in control.showList) {
			foreach (StackDetail sd in kv.Value) {
				if (Tappable(sd.nameAndNum)) {
					Tap(sd.nameAndNum);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>Clears every group as it comes, until done.</summary>
	public static bool ClearAll (Func<bool> tapAwaited, Func<bool> done, float seconds) {
		return Until(() => done() || !tapAwaited() && done(), seconds);
	}

	public static Func<bool> SceneIs (string scene) {
		return () => Scene == scene;
	}
}
