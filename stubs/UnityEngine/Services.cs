// Stand-in for the Unity engine: time, input, immediate-mode GUI, screen, resources, saved preferences and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Moved on by the frame loop.</summary>
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>Positions in pixels from the bottom left.</summary>
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		/// <summary>True in the one frame of the press.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>Draws nothing: it notes what is drawn, and a button is true in the frame of a click inside it.</summary>
	public static class GUI
	{
		internal static Vector2? click;

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Press(position, "\"" + text + "\"");
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Press(position, Name(image));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.Gui.Add("texture " + position + " " + Name(image));
		}

		static bool Press(Rect position, string label)
		{
			Engine.Gui.Add("button " + position + " " + label);
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		static string Name(Texture image)
		{
			return image == null ? "(no texture)" : image.name;
		}
	}

	/// <summary>The stand-in's screen is 960 x 640 pixels.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }

		public static int height { get { return 640; } }
	}

	public static class Resources
	{
		/// <summary>The texture shipped under that name in the Resources folder beside the program, else null.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			return new Texture { name = path };
		}
	}

	/// <summary>Kept in the file Engine.PlayerPrefsPath, one key=value a line.</summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(Engine.PlayerPrefsPath, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(Engine.PlayerPrefsPath))
			{
				foreach (string line in File.ReadAllLines(Engine.PlayerPrefsPath))
				{
					int equals = line.IndexOf('=');
					if (equals > 0)
						prefs[line.Substring(0, equals)] = int.Parse(line.Substring(equals + 1));
				}
			}
			return prefs;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
