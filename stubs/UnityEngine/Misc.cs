// Stand-in for the rest of the game engine that the scripts use: PlayerPrefs kept in a text file,
// audio that prints what it plays, textures, the debug log and the three attributes. Not the real
// engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>Kept in the file named by PLAYERPREFS, else playerprefs.txt; written at each Set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string loadedPath;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (Path != loadedPath)
				{
					loadedPath = Path;
					values.Clear();
					if (File.Exists(loadedPath))
					{
						foreach (string line in File.ReadAllLines(loadedPath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(loadedPath, lines);
		}

		static string Get(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : null;
		}

		public static bool HasKey(string key) { return Get(key) != null; }

		/// <summary>
		/// A stored value that is not an integer, such as one written by SetFloat, throws here,
		/// while the engine returns the default.
		/// </summary>
		public static int GetInt(string key) { return HasKey(key) ? int.Parse(Get(key), CultureInfo.InvariantCulture) : 0; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Get(key), CultureInfo.InvariantCulture) : 0f; }

		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return Get(key) ?? string.Empty; }

		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;

		/// <summary>
		/// Pitch, volume and loop are never read here; the engine plays the clip with them.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Texture : Object
	{
		public Texture(string name)
		{
			this.name = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component here, unlike the engine.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
