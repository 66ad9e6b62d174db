/*
 * Builds the game's two scenes in code and registers each builder by name in Engine.Scenes, where
 * a level load runs it on an emptied scene. Each builder starts with the shared camera and four
 * marks, then makes named objects through Make, which places them in world coordinates. Game adds
 * a ring of membranes, the Medusa with its effects, and two ship templates.
 */
using UnityEngine;

/// <summary>
/// The game's two scenes, made in code: the named objects, components and inspector values that the
/// scripts look up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Add has to run before the first load; a name that was never added makes the load's
	/// dictionary lookup throw, and adding again replaces that builder.
	/// </summary>
	public static void Add()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Game"] = Game;
	}

	static void MainMenu()
	{
		Camera();
		// The marks frame most of the screen, so the menu's buttons fill it.
		Marks(106, 70, 0);
		CameraLookAtManager target = Make("CameraTarget", 0, 0, 0).AddComponent<CameraLookAtManager>();
		target.rotationSpeedY = 20;
		target.amplitude = 15;
		target.frequency = 0.1f;
		Text("Level", "Level", -20, 0, 10);
		Text("LevelValue", "Standard", 20, 0, 10);
		Text("Highscore", "Highscore", -20, 0, -10);
		Text("HighscoreValue", "", 20, 0, -10);
	}

	static void Game()
	{
		Camera();
		// The marks stand close around the Medusa, so that the change-mode button is a tap on it.
		Marks(8, 8, 10);
		Text("Score", "Score", -90, 10, 60);
		Text("Highscore", "Highscore", 90, 10, 60);
		Text("LifePoints", "", 0, 10, -60);
		Text("YouWin", "You win", 0, 10, 30);
		Text("GameOver", "Game over", 0, 10, 30);
		Text("NewHighscore", "New highscore", 0, 10, 20);
		Text("NewLevelUnlocked", "New level unlocked", 0, 10, -20);

		GameObject membranes = Make("Membranes", 0, 10, 0);
		for (int i = 0; i < 32; ++i)
		{
			// 32 steps of 11.25 degrees make the full 360, so each membrane stands 32 units from
			// the centre; for example, i = 8 turns 90 degrees about y and lands at (0, 10, -32).
			Quaternion turn = Quaternion.Euler(0, i * 11.25f, 0);
			Vector3 position = membranes.transform.position + turn * new Vector3(32, 0, 0);
			// Make sets the world position before parenting, and the parent setter keeps it, so
			// the membrane stays where it was computed.
			GameObject membrane = Make(i.ToString(), position.x, position.y, position.z, membranes);
			membrane.transform.rotation = turn;
			membrane.tag = "Membrane";
			membrane.AddComponent<MembraneManager>();
			membrane.AddComponent<Renderer>();
			// Neighbours stand about 6.27 apart, so two radii of 3.2, 6.4 together, let adjacent
			// membrane spheres overlap.
			membrane.AddComponent<Collider>().radius = 3.2f;
			GameObject link = Make("MembraneLink", position.x, position.y, position.z, membrane);
			link.AddComponent<LighningRodManager>();
			link.AddComponent<LightningBolt>();
			link.AddComponent<Renderer>();
		}

		// Turned as an imported model is, so that SwimAway carries it toward +z.
		GameObject medusa = Make("Medusa", 0, 10, 0);
		// With this turn, local z points along world +y and local -y along world +z.
		medusa.transform.rotation = Quaternion.Euler(270, 0, 0);
		medusa.AddComponent<Renderer>().material.color = new Color(0.6f, 0.2f, 1);
		medusa.AddComponent<Collider>().radius = 8;
		foreach (string effect in new[] { "EnergyBallFX1", "EnergyBallFX2A", "EnergyBallFX2B", "RepairModeFX" })
			Make(effect, 0, 14, 0, medusa).AddComponent<ParticleSystem>();
		Make("SimpleFlameLateralLeft", -6, 10, 0, medusa).AddComponent<ParticleSystem>();
		Make("SimpleFlameLateralRight", 6, 10, 0, medusa).AddComponent<ParticleSystem>();
		// Particle systems play from creation in the stub, so this effect and the membrane
		// explosion below are stopped here.
		GameObject.Find("RepairModeFX").particleSystem.Stop();
		Make("ExplosionMembrane", 0, 10, 0).AddComponent<ParticleSystem>().Stop();

		// Templates that Game copies, away from the play area.
		EnnemyManager ennemy = Ship("Ennemy", 200, new Color(1, 0, 0)).AddComponent<EnnemyManager>();
		// Prefab takes its new object back out of the scene, so Find and the frame loop never see
		// it; the friend shares these same two templates.
		ennemy.explosion = Prefab("Explosion");
		ennemy.shipExplosion = Prefab("ShipExplosion");
		FriendManager friend = Ship("Friend", -200, new Color(0, 1, 0)).AddComponent<FriendManager>();
		friend.explosion = ennemy.explosion;
		friend.shipExplosion = ennemy.shipExplosion;
	}

	static void Camera()
	{
		GameObject camera = Make("Main Camera", 0, 0, 0);
		camera.tag = "MainCamera";
		// With this turn the camera's forward points to world -y, its right stays world +x and its
		// up is world +z, which is why TopMark sits at +z.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<MainScript>();
		GUIStyles styles = camera.AddComponent<GUIStyles>();
		styles.easyGuiStyle = new GUIStyle();
		styles.standardGuiStyle = new GUIStyle();
		styles.hardGuiStyle = new GUIStyle();
		styles.xtremGuiStyle = new GUIStyle();
		styles.godlikeGuiStyle = new GUIStyle();
	}

	/// <summary>
	/// Takes the half-width x, then the half-depth z, then the height y; MainMenu's call puts the
	/// marks at z = ±70 and x = ±106.
	/// </summary>
	static void Marks(float x, float z, float y)
	{
		Make("TopMark", 0, y, z);
		Make("BottomMark", 0, y, -z);
		Make("LeftMark", -x, y, 0);
		Make("RightMark", x, y, 0);
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, z);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	/// <summary>
	/// The Renderer lets Commands.Show list the text, because Show walks only enabled renderers and
	/// prints the text of their TextMesh.
	/// </summary>
	static void Text(string name, string text, float x, float y, float z)
	{
		GameObject gameObject = Make(name, x, y, z);
		gameObject.AddComponent<TextMesh>().text = text;
		gameObject.AddComponent<Renderer>();
	}

	static GameObject Ship(string name, float x, Color color)
	{
		GameObject ship = Make(name, x, 10, 0);
		ship.tag = name;
		ship.AddComponent<Renderer>().material.color = color;
		ship.AddComponent<Collider>().radius = 1;
		return ship;
	}

	/// <summary>An explosion outside the scene, as a prefab is.</summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<ParticleSystem>();
		return Engine.MakePrefab(prefab);
	}
}
