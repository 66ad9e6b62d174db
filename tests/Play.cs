using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a freshly loaded main menu, with its own PlayerPrefs file.</summary>
public abstract class Play : IDisposable
{
	// Where the menu's buttons, the end screen's button and the Medusa are, in pixels from the top left.
	protected const string HowToPlay = "273 525", Start = "670 525", Easy = "199 171", Standard = "333 231",
		Hard = "467 171", Xtrem = "605 231", Godlike = "735 171", ReturnMainMenu = "480 525", Medusa = "480 320";

	protected Play()
	{
		Engine.PlayerPrefsPath = Path.GetTempFileName();
		Engine.QuitRequested = false;
		Scenes.Add();
		Load("MainMenu");
	}

	public void Dispose()
	{
		File.Delete(Engine.PlayerPrefsPath);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frames(2);
	}

	protected static void Frames(int count)
	{
		Commands.Run("wait " + (count * Commands.Step).ToString(CultureInfo.InvariantCulture));
	}

	protected static void Tap(string position)
	{
		Commands.Run("tap " + position);
	}

	/// <summary>A ship copied from the scene's template, put there and left to touch what it meets.</summary>
	protected static void Place(string ship, float x, float z)
	{
		UnityEngine.Object.Instantiate(GameObject.Find(ship), new Vector3(x, 10, z), Quaternion.identity);
		Frames(1);
	}

	/// <summary>Runs frames until an active object of that name is found, 20 s at most.</summary>
	protected static GameObject WaitFor(string name)
	{
		for (int i = 0; i < 1000 && GameObject.Find(name) == null; i++)
			Frames(1);
		return GameObject.Find(name);
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static bool Plays(string effect)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().Any(p => p.name == effect && p.isPlaying);
	}

	protected static int Membranes()
	{
		return GameObject.FindGameObjectsWithTag("Membrane").Length;
	}

	protected static float Distance(Vector3 a, Vector3 b)
	{
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	protected static void LoseGame()
	{
		Tap(Start);
		for (int i = 0; i < 3; i++)
			Place("Ennemy", 0, 0);
	}
}
