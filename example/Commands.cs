using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The commands that the example takes, one a line; positions are pixels from the top-left corner of the
/// 960 x 640 screen, and the frames run at a fixed time step.
/// </summary>
public static class Commands
{
	public const float Step = 0.02f;
	const string Usage = "commands: tap X Y, drag X1 Y1 X2 Y2, escape, wait SECONDS, show";

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
				case "":
					break;
				case "tap":
					Engine.Click(new Vector2(Number(words, 1), Number(words, 2)));
					Frames(2);
					break;
				case "drag":
					// One finger held from the first point to the second, then lifted.
					for (int i = 0; i <= 20; i++)
					{
						float t = i / 20f;
						float x = Number(words, 1) + (Number(words, 3) - Number(words, 1)) * t;
						float y = Number(words, 2) + (Number(words, 4) - Number(words, 2)) * t;
						Engine.Touch(new Vector2(x, Screen.height - y));
						Frames(1);
					}
					Engine.Touch();
					Frames(1);
					break;
				case "escape":
					Engine.Press(KeyCode.Escape);
					Frames(2);
					break;
				case "wait":
					Frames((int)Math.Round(Number(words, 1) / Step));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine(Usage);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Usage);
		}
	}

	static float Number(string[] words, int index)
	{
		return float.Parse(words[index], CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
			Engine.Frame(Step);
	}

	/// <summary>The loaded scene, the GUI of the last frame, the camera, what is rendered and the effects that play.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (string item in Engine.Gui)
			Console.WriteLine("gui " + item);
		Console.WriteLine("camera " + Camera.mainCamera.transform.position);
		foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled))
		{
			TextMesh text = renderer.GetComponent<TextMesh>();
			string look = text != null ? "\"" + text.text.Replace("\n", " ") + "\"" : renderer.material.color.ToString();
			Console.WriteLine(renderer.name + " " + renderer.transform.position + " " + look);
		}
		foreach (ParticleSystem effect in UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().Where(p => p.isPlaying))
			Console.WriteLine("plays " + effect.name + " " + effect.transform.position);
	}
}
