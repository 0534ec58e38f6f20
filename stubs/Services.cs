// Stand-in for Unity's static services (Time, Input, Screen, Application, Resources, PlayerPrefs), set and read
// by the Host. Art is a blank placeholder named after its path. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Unlike Unity's measured time, this counts frames only: frame 50 gives 50 × 0.02 = 1.0
		/// second.
		/// </summary>
		public static float time { get { return (float)(frameCount * (double)Host.step); } }
	}

	public static class Input
	{
		static Touch[] sTouches = new Touch[0];
		static KeyCode[] sKeys = new KeyCode[0];
		static Vector2? sClickAt;

		internal static void set(Touch[] _touches, KeyCode[] _keys, Vector2? _clickAt)
		{
			sTouches = _touches ?? new Touch[0];
			sKeys = _keys ?? new KeyCode[0];
			sClickAt = _clickAt;
		}

		public static int touchCount { get { return sTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
		public static Vector3 mousePosition { get { return sClickAt ?? Vector2.zero; } }

		public static bool GetKey(KeyCode _key) { return Array.IndexOf(sKeys, _key) >= 0; }
		/// <summary>
		/// Unlike Unity, only button 0 is ever reported, and it reads as released in any frame that
		/// was given a click point.
		/// </summary>
		public static bool GetMouseButtonUp(int _button) { return _button == 0 && sClickAt.HasValue; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static bool fullScreen { get; private set; } = true;
		public static int sleepTimeout { get; set; }

		// A short fixed list standing for the display's modes.
		public static Resolution[] resolutions
		{
			get { return new Resolution[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } }; }
		}

		public static void SetResolution(int _width, int _height, bool _fullScreen)
		{
			width = _width;
			height = _height;
			fullScreen = _fullScreen;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;

		// At the end of the frame every object not kept by DontDestroyOnLoad goes, and the host builds the scene.
		public static void LoadLevel(string _name) { World.sLoad = _name; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static Object Load(string _path)
		{
			if (World.sPrefabs.ContainsKey(_path)) return World.sPrefabs[_path];
			if (_path.StartsWith("Sounds/")) return Load(_path, typeof(AudioClip));
			if (_path.StartsWith("Materials/")) return Load(_path, typeof(Material));
			return Load(_path, typeof(Texture2D));
		}

		public static Object Load(string _path, Type _type)
		{
			if (_type == typeof(GameObject)) return World.sPrefabs.ContainsKey(_path) ? World.sPrefabs[_path] : null;
			string key = _type.Name + ":" + _path;
			// A missing asset gives a blank placeholder cached under type and path, not null as in
			// Unity; only GameObject lookups can give null.
			if (!sLoaded.ContainsKey(key))
			{
				Object asset = (Object)Activator.CreateInstance(_type);
				asset.name = _path;
				sLoaded[key] = asset;
			}
			return sLoaded[key];
		}
	}

	// The values live in a small file that Save writes and the next run reads.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues = new Dictionary<string, string>();
		static string sPath;

		internal static void load(string _path)
		{
			sPath = _path;
			sValues.Clear();
			if (_path == null || !File.Exists(_path)) return;
			foreach (string line in File.ReadAllLines(_path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) sValues[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static bool HasKey(string _key) { return sValues.ContainsKey(_key); }
		public static int GetInt(string _key) { return GetInt(_key, 0); }
		public static int GetInt(string _key, int _defaultValue)
		{
			int value;
			return (sValues.ContainsKey(_key) && int.TryParse(sValues[_key], out value)) ? value : _defaultValue;
		}
		public static void SetInt(string _key, int _value) { sValues[_key] = _value.ToString(); }
		public static string GetString(string _key, string _defaultValue) { return sValues.ContainsKey(_key) ? sValues[_key] : _defaultValue; }
		/// <summary>
		/// Newlines become spaces here so each pair stays on one line of the save file; Unity keeps
		/// the string as given.
		/// </summary>
		public static void SetString(string _key, string _value) { sValues[_key] = _value.Replace('\n', ' '); }

		public static void Save()
		{
			if (sPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in sValues) lines.Add(pair.Key + "\t" + pair.Value);
			string folder = Path.GetDirectoryName(Path.GetFullPath(sPath));
			Directory.CreateDirectory(folder);
			File.WriteAllLines(sPath, lines);
		}
	}
}
