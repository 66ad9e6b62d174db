/*
 * Plays whole features of the game through the inputs a user gives: taps and drags at screen
 * positions, the escape key and frames of waiting, all sent as text commands through the base
 * class. Each test starts on a freshly loaded main menu with its own PlayerPrefs file. It then
 * reads what shows: text meshes, renderer and particle states, tagged objects, the GUI records,
 * saved PlayerPrefs and the loaded scene's name. Ships are placed by copying a scene template and
 * letting one frame pass, so they touch what they meet as in play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played as a user plays it.</summary>
public class Jobs : Play
{
	[Fact]
	public void TheMenuShowsStandardAndNoHighscoreWhileTheCameraCircles()
	{
		Assert.Equal("Standard", Text("LevelValue"));
		Assert.Equal("NA", Text("HighscoreValue"));
		Vector3 before = Camera.mainCamera.transform.position;
		// The camera must have moved more than one unit in 25 frames, yet still be 80 units from
		// CameraTarget to three decimals, so it circles rather than drifts.
		Frames(25);
		Vector3 after = Camera.mainCamera.transform.position;
		Assert.True(Distance(before, after) > 1);
		Assert.Equal(80, Distance(after, GameObject.Find("CameraTarget").transform.position), 3);
	}

	[Fact]
	public void ChoosingALevelShowsItOrLockedUntilMaxLevelOpensIt()
	{
		// The score is saved before the tap, and the label shows it, so choosing a level reads its
		// highscore.
		PlayerPrefs.SetInt("EasyHighscore", 42);
		Tap(Easy);
		Assert.Equal("Easy", Text("LevelValue"));
		Assert.Equal("42", Text("HighscoreValue"));
		Tap(Standard);
		Assert.Equal("Standard", Text("LevelValue"));
		// Standard has nothing saved in this test's fresh PlayerPrefs file, so its label reads NA.
		Assert.Equal("NA", Text("HighscoreValue"));
		foreach (string locked in new[] { Hard, Xtrem, Godlike })
		{
			Tap(locked);
			Assert.Equal("Locked!", Text("LevelValue"));
		}
		// With a locked level chosen, Start leaves the main menu loaded.
		Tap(Start);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// A maxLevel of 3 opens Hard, Xtrem and Godlike; each win raises it by one, as the Rules
		// tests show.
		PlayerPrefs.SetInt("maxLevel", 3);
		Tap(Hard);
		Assert.Equal("Hard", Text("LevelValue"));
		Tap(Xtrem);
		Assert.Equal("Xtrem", Text("LevelValue"));
		Tap(Godlike);
		Assert.Equal("Godlike", Text("LevelValue"));
		Tap(Start);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void HowToPlayHidesTheLabelsAndATapOrEscapeBringsTheMenuBack()
	{
		string[] labels = { "Level", "LevelValue", "Highscore", "HighscoreValue" };
		// Each pass closes the how-to-play screen one way: a tap at 10, 10 or the escape key.
		foreach (string back in new[] { "tap 10 10", "escape" })
		{
			Tap(HowToPlay);
			Assert.All(labels, l => Assert.False(GameObject.Find(l).renderer.enabled));
			Assert.Contains("texture (0, 0, 960 x 640) HowToPlayBackground", Engine.Gui);
			Commands.Run(back);
			// Escape here only closes the screen and asks for no quit, unlike escape on the bare
			// menu.
			Assert.False(Engine.QuitRequested);
			Assert.All(labels, l => Assert.True(GameObject.Find(l).renderer.enabled));
			// Seven GUI records is the menu's count, the same count checked after a return from a
			// game.
			Assert.Equal(7, Engine.Gui.Count);
		}
	}

	[Fact]
	public void StartLoadsTheGameWithItsScoreLifePointsHighscoreAndNineMembranes()
	{
		Tap(Start);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Score\n100", Text("Score"));
		Assert.Equal("3", Text("LifePoints"));
		Assert.Equal("Highscore\nNA", Text("Highscore"));
		Assert.Equal(9, Membranes());
	}

	[Fact]
	public void FriendsAndEnemiesComeFromEverySideAndFlyIn()
	{
		Tap(Start);
		HashSet<string> sides = new HashSet<string>();
		Dictionary<GameObject, float> distances = new Dictionary<GameObject, float>();
		Vector3 centre = new Vector3(0, 10, 0);
		// The loop runs until 60 different cloned ships have been seen.
		while (distances.Count < 60)
		{
			// A game over ends the spawning, so the scene is reloaded to keep ships coming.
			if (GameObject.Find("GameOver") != null)
				Load("Game");
			Frames(1);
			// Only clones count, since the templates that Place copies also carry these tags.
			foreach (GameObject ship in GameObject.FindGameObjectsWithTag("Ennemy").Concat(GameObject.FindGameObjectsWithTag("Friend")).Where(s => s.name.EndsWith("(Clone)")))
			{
				Vector3 p = ship.transform.position;
				float distance;
				// A ship seen before must be nearer the centre than in the last frame. A new one
				// is classed by where it first shows: x beyond 49 either way is left or right,
				// else z beyond 74 is top or bottom. Anything else records its position, which
				// fails the final check.
				if (distances.TryGetValue(ship, out distance))
					Assert.True(Distance(p, centre) < distance);
				else
					sides.Add(p.x < -49 ? "left" : p.x > 49 ? "right" : p.z > 74 ? "top" : p.z < -74 ? "bottom" : p.ToString());
				distances[ship] = Distance(p, centre);
			}
		}
		// Sorting makes the check independent of the set's order.
		Assert.Equal(new[] { "bottom", "left", "right", "top" }, sides.OrderBy(s => s));
	}

	[Fact]
	public void ADragAroundTheCentreTurnsTheRing()
	{
		Tap(Start);
		// From the right of the centre to above it: a quarter turn against the clock.
		Commands.Run("drag 630 320 480 170");
		// Membrane 0 starts where an enemy placed at x 32, z 0 hits it in other tests; the quarter
		// turn carries it to x 0, z 32, to two decimals.
		Vector3 membrane = GameObject.Find("0").transform.position;
		Assert.Equal(0, membrane.x, 2);
		Assert.Equal(32, membrane.z, 2);
	}

	[Fact]
	public void EnemiesOnAMembraneTurnItOrangeThenRedThenRemoveIt()
	{
		Tap(Start);
		Renderer membrane = GameObject.Find("0").renderer;
		Assert.Equal(new Color(0, 0, 1), membrane.material.color);
		Place("Ennemy", 32, 0);
		// One hit turns the membrane orange, a second red, and a third removes it.
		Assert.Equal(new Color(1, 0.39f, 0), membrane.material.color);
		Place("Ennemy", 32, 0);
		Assert.Equal(new Color(1, 0, 0), membrane.material.color);
		Place("Ennemy", 32, 0);
		Assert.Null(GameObject.Find("0"));
		Assert.Equal(8, Membranes());
		// The manager's count follows the tagged objects, and losing a membrane costs no life
		// point.
		Assert.Equal(8, MedusaManager.MembraneCount);
		Assert.Equal("3", Text("LifePoints"));
	}

	[Fact]
	public void AnEnemyOnTheMedusaCostsALifePoint()
	{
		Tap(Start);
		// An enemy at the centre reaches the Medusa itself: one life point goes and the membranes
		// stay at nine.
		Place("Ennemy", 0, 0);
		Assert.Equal("2", Text("LifePoints"));
		Assert.Equal(9, Membranes());
	}

	[Fact]
	public void AFriendOnAMembraneCostsAPoint()
	{
		Tap(Start);
		Place("Friend", 32, 0);
		// The score drops from 100 to 99 while the membrane keeps its full blue.
		Assert.Equal("Score\n99", Text("Score"));
		Assert.Equal(new Color(0, 0, 1), GameObject.Find("0").renderer.material.color);
	}

	[Fact]
	public void EveryThirdFriendOnTheMedusaAddsAMembraneWithItsLightningRodFor2Point5Seconds()
	{
		Tap(Start);
		Place("Friend", 0, 0);
		// The first friend starts EnergyBallFX1 and FX2B, and the second adds FX2A. The third
		// builds the tenth membrane, stops FX1 and shows a MembraneLink.
		Assert.True(Plays("EnergyBallFX1") && Plays("EnergyBallFX2B") && !Plays("EnergyBallFX2A"));
		Place("Friend", 0, 0);
		Assert.True(Plays("EnergyBallFX2A"));
		Assert.Equal(9, Membranes());
		Place("Friend", 0, 0);
		Assert.Equal(10, Membranes());
		Assert.False(Plays("EnergyBallFX1"));
		Assert.NotNull(GameObject.Find("MembraneLink"));
		// The link must outlast 120 frames and be gone 10 frames later, while the new membrane
		// stays.
		Frames(120);
		Assert.NotNull(GameObject.Find("MembraneLink"));
		Frames(10);
		Assert.Null(GameObject.Find("MembraneLink"));
		Assert.Equal(10, Membranes());
	}

	[Fact]
	public void InRepairModeAFriendOnTheMedusaRepairsAMembrane()
	{
		Tap(Start);
		// Membrane 0 is damaged to orange, then the tap on the Medusa switches to repair mode. The
		// friend then heals it to blue instead of building, so the count stays nine.
		Place("Ennemy", 32, 0);
		Tap(Medusa);
		Place("Friend", 0, 0);
		Assert.Equal(new Color(0, 0, 1), GameObject.Find("0").renderer.material.color);
		Assert.Equal(9, Membranes());
	}

	[Fact]
	public void ATapOnTheMedusaSwitchesToRepairModeAndBack()
	{
		Tap(Start);
		// RepairModeFX plays exactly while repair mode is on.
		Assert.False(Plays("RepairModeFX"));
		Tap(Medusa);
		Assert.True(Plays("RepairModeFX"));
		Tap(Medusa);
		Assert.False(Plays("RepairModeFX"));
	}

	[Fact]
	public void AtNoLifePointTheMembranesExplodeAndGameOverShows()
	{
		// LoseGame taps Start and places three enemies on the Medusa, taking life points from 3 to
		// 0.
		LoseGame();
		Assert.Equal("0", Text("LifePoints"));
		Assert.NotNull(GameObject.Find("GameOver"));
		Assert.Null(GameObject.Find("Medusa"));
		Assert.Equal(0, Membranes());
		Assert.Equal(32, UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Count(p => p.name == "ExplosionMembrane(Clone)"));
		// The button's centre is 307 + 346 / 2 = 480 across and 491 + 68 / 2 = 525 down, the
		// ReturnMainMenu tap position.
		Assert.Contains("button (307, 491, 346 x 68) \"Return main menu\"", Engine.Gui);
	}

	[Fact]
	public void At32MembranesTheMedusaSwimsAwayAndTheWinIsSaved()
	{
		Tap(Start);
		// From nine membranes every third friend adds one, so 69 friends add 23 and reach 32.
		for (int i = 0; i < 69; i++)
			Place("Friend", 0, 0);
		Assert.Equal(32, Membranes());
		Assert.True(Plays("SimpleFlameLateralLeft") && Plays("SimpleFlameLateralRight"));
		Assert.Null(GameObject.Find("YouWin"));
		// WaitFor runs at most 1000 frames.
		WaitFor("YouWin");
		// Membrane 0 is past z 120 with the Medusa, so the ring moves with it.
		Assert.True(GameObject.Find("Medusa").transform.position.z > 120);
		Assert.True(GameObject.Find("0").transform.position.z > 120);
		// With nothing saved before, the untouched score of 100 is a new highscore and maxLevel
		// goes from 0 to 1.
		Assert.Equal("New highscore\n100", Text("NewHighscore"));
		Assert.Equal("New level unlocked\nHARD", Text("NewLevelUnlocked"));
		Assert.Equal(100, PlayerPrefs.GetInt("StandardHighscore", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("maxLevel", 0));
	}

	[Fact]
	public void ReturnMainMenuBringsTheMenuBack()
	{
		LoseGame();
		Tap(ReturnMainMenu);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("Standard", Text("LevelValue"));
		// Back on the menu, the GUI shows the same seven records as at the start.
		Assert.Equal(7, Engine.Gui.Count);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		// On the bare menu, escape requests a quit.
		Commands.Run("escape");
		Assert.True(Engine.QuitRequested);
	}
}
