using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the scenes, runs the frames at a fixed step of
/// 1/30 s from MainScene on, and passes on the player's typed commands, one a line.
/// </summary>
public static class Host {

	public static void Main () {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Execute(line);
		}
	}

	/// <summary>Loads MainScene and shows its first frame.</summary>
	public static void Start () {
		Scenes.Register();
		Engine.Load("MainScene");
		Engine.Frame();
	}

	/// <summary>tap NAME, wait SECONDS, slide NAME VALUE or show.</summary>
	public static void Execute (string line) {
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words[0] == "tap" && words.Length == 2) {
			Tap(words[1]);
		} else if (words[0] == "wait" && words.Length == 2) {
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		} else if (words[0] == "slide" && words.Length == 3) {
			GameObject go = Find(words[1], false);
			if (go == null || go.GetComponent<UISlider>() == null) {
				Console.WriteLine("no slider " + words[1]);
				return;
			}
			go.GetComponent<UISlider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
			Engine.Frame();
		} else if (words[0] == "show") {
			Show();
		} else {
			Console.WriteLine("commands: tap NAME, wait SECONDS, slide NAME VALUE, show, quit");
		}
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round(seconds / Engine.step); i++) {
			Engine.Frame();
		}
	}

	/// <summary>One frame with Fire1 down at the centre of the object's collider, else at its position.</summary>
	public static void Tap (string name) {
		GameObject go = Find(name, true) ?? Find(name, false);
		if (go == null) {
			Console.WriteLine("no object " + name);
			return;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		Vector3 point = box != null ? go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center) : go.transform.position;
		Engine.Press(Camera.main.WorldToScreenPoint(point));
		Engine.Frame();
	}

	/// <summary>The first active object of that name, if asked one that has a collider.</summary>
	public static GameObject Find (string name, bool withCollider) {
		foreach (GameObject go in Engine.Objects()) {
			if (go.name == name && go.activeInHierarchy && (!withCollider || go.GetComponent<BoxCollider>() != null)) {
				return go;
			}
		}
		return null;
	}

	static void Show () {
		Console.WriteLine("scene " + Engine.sceneName);
		foreach (GameObject go in Engine.Objects()) {
			if (!go.activeInHierarchy) {
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			Camera cam = go.GetComponent<Camera>();
			if (label != null) {
				Console.WriteLine(Path(go.transform) + " label \"" + label.text.Replace("\n", "\\n") + "\" " + label.color);
			}
			if (sprite != null) {
				Console.WriteLine(Path(go.transform) + " sprite " + sprite.spriteName + " " + sprite.color + " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
			}
			if (cam != null) {
				Console.WriteLine(Path(go.transform) + " camera " + cam.rect + (cam.enabled ? "" : " disabled"));
			}
		}
	}

	static string Path (Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
