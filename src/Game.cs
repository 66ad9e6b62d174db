/*
 * Runs one play session. Initialize sets timers, spawn intervals and on-screen labels from the
 * chosen level; then each Update turns the membranes from touch drags, spawns friends and enemies
 * at the edges on separate timers, drops the elements queued by collisions, and moves the rest
 * toward the centre. Spawned objects live in gameElements, and collision handlers add to
 * elementsToDestroy through TagElementForDestruction. Initialize must run before Update, Score or
 * TagElementForDestruction, since they use the lists and text it sets up. IsWon and IsLoose
 * destroy the active objects tagged Ennemy or Friend and switch to the matching transition state.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Game
{
		//Game
		private static List<GameObject> gameElements;

		/// <summary>
		/// vectorOrigin holds the previous frame's touch offset from screen centre and
		/// vectorPosition the current one; the angle between them drives membrane rotation.
		/// </summary>
		private static Vector3 vectorPosition;
		private static Vector3 vectorOrigin;
		private static Vector2 vectorScreen;

		private static float speed;

		/// <summary>
		/// Times of the last enemy and friend spawn, compared each frame with deltaTimeEnnemy and
		/// deltaTimeFriend.
		/// </summary>
		private static float t0Ennemy;
		private static float t0Friend;

		private static float deltaTimeFriend;
		private static float deltaTimeEnnemy;

		private static float ratio;

		private static List<GameObject> elementsToDestroy;

		private static int friendCount;
		/// <summary>
		/// True while no touch is held, so the first frame of a new touch only records a start
		/// point.
		/// </summary>
		private static bool ACTIVATION = true;
		
		//GUI
		private static int m_score = 1;
		
		private static GameObject m_youWin;
		private static GameObject m_gameOver;
		private static GameObject m_newHighscore;
		private static GameObject m_newLevelUnlocked;

		private static TextMesh scoreText;
		/// <summary>
		/// Screen rectangle spanned by the four mark objects; a press inside it switches mode.
		/// </summary>
		private static Rect ChangeModeButton;

		private static GUIStyle style;
		
		private static void DestroyGameElements()
		{
				foreach(GameObject gameObject in GameObject.FindGameObjectsWithTag("Ennemy"))
				{
						Object.Destroy(gameObject);
				}
			
				foreach(GameObject gameObject in GameObject.FindGameObjectsWithTag("Friend"))
				{
						Object.Destroy(gameObject);
				}
		}

		public static void IsLoose()
		{
				DestroyGameElements();
				MainScript.GameState = GameStateEnum.TRANSITION_YOU_LOOSE;
		}
	
		public static void IsWon()
		{
				DestroyGameElements();
				MainScript.GameState = GameStateEnum.TRANSITION_YOU_WIN;
		}
	
		public static void Initialize()
		{ 
				// Integer division, so a width of 1025 pixels gives a centre x of 512.
				vectorScreen = new Vector2(Screen.width/2, Screen.height/2); 
	
				t0Friend = Time.time;
				t0Ennemy = Time.time;

				gameElements = new List<GameObject>();
	
				MedusaManager.Initialize();
				// MembraneCount = 9 sets them only when the count changes; each game takes its level's.
				SetGameParameters();

				elementsToDestroy = new List<GameObject>();
				
				GameObject topMark = GameObject.Find("TopMark");
				GameObject bottomMark = GameObject.Find("BottomMark");
				GameObject leftMark = GameObject.Find("LeftMark");
				GameObject rightMark = GameObject.Find("RightMark");

				// The marks are projected with the camera as MainScript.Start left it, so the
				// rectangle follows that placement.
				float xRight = Camera.mainCamera.WorldToScreenPoint(rightMark.transform.position).x;
				float xLeft = Camera.mainCamera.WorldToScreenPoint(leftMark.transform.position).x;

				float yTop = Camera.mainCamera.WorldToScreenPoint(topMark.transform.position).y;
				float yBottom = Camera.mainCamera.WorldToScreenPoint(bottomMark.transform.position).y;

				ChangeModeButton = new Rect(xLeft, yBottom, xRight - xLeft, yTop - yBottom);
				
				scoreText = GameObject.Find("Score").GetComponent<TextMesh>();
				// Setting through the property also writes scoreText, which is why scoreText is
				// looked up just before.
				Score = 100;
				
				GameObject highscoreText = GameObject.Find("Highscore");
				highscoreText.GetComponent<TextMesh>().text = "Highscore\n";
				int highscore = MainScript.GetHighscoreForLevel(MainScript.Level);
				
				// GetHighscoreForLevel returns -1 when nothing is stored, and that case is shown
				// as NA.
				if (highscore == -1)
						highscoreText.GetComponent<TextMesh>().text += "NA";
				else
						highscoreText.GetComponent<TextMesh>().text += highscore;
				
				m_youWin = GameObject.Find("YouWin");
				// These panels are hidden at start; the getters below hand them out for later
				// display.
				m_youWin.SetActive(false);

				m_gameOver = GameObject.Find("GameOver");
				m_gameOver.SetActive(false);

				m_newHighscore = GameObject.Find("NewHighscore");
				m_newHighscore.SetActive(false);

				m_newLevelUnlocked = GameObject.Find("NewLevelUnlocked");
				m_newLevelUnlocked.SetActive(false);

				friendCount = 0;

				style = Camera.mainCamera.GetComponent<GUIStyles>().easyGuiStyle;
		}
	
		public static GameObject YouWin
		{
				get { return m_youWin; }
		}
	
		public static GameObject YouLoose
		{
				get { return m_gameOver; }
		}
	
		public static GameObject NewLevelUnlocked
		{
				get { return m_newLevelUnlocked; }
		}
	
		public static GameObject NewHighscore
		{
				get { return m_newHighscore; }
		}

		public static void Update()
		{ 
				UpdateGame();
		}
	
		private static void UpdateGame()
		{ 
				// Queued elements are removed from gameElements before MoveGameElements iterates
				// over it.
				MembranesRotation ();
				GenerateGameElements();
				DestroyUselessGameElements();
				MoveGameElements();
		}
		
		public static int Score
		{
				get
				{
						return m_score;
				}

				set 
				{
							// A value below zero is stored as 0, so the score never goes below 0.
							if (value > 0)
							{
									m_score = value;
							}
							else
							{
									m_score = 0;
							}

						scoreText.text = "Score\n" + m_score;
				}
		}
	
		public static void TagElementForDestruction(GameObject _gameObject)
		{
				// The list is not deduplicated; for a second entry, List.Remove finds nothing and
				// changes nothing.
				elementsToDestroy.Add(_gameObject);
		}
	
		private static void DestroyUselessGameElements()
		{
				foreach(GameObject gameObject in elementsToDestroy)
				{
						gameElements.Remove(gameObject);
						Object.Destroy(gameObject);
				}
		
				elementsToDestroy.Clear();
		}
		
		public static void Clean()
		{ 
	
		}
	
		public static void SetGameParameters()
		{
				float maxTimeAppearence = 50.0f;

				SetSpeedAndRatio();

				// The friend interval shrinks as speed grows, and the enemy interval is ratio
				// times it. For example, EASY with 9 membranes gives speed 5/31*9+10 ≈ 11.45, a
				// friend about every 4.37 s and an enemy about every 13.1 s.
				deltaTimeFriend = maxTimeAppearence / speed;
				deltaTimeEnnemy = deltaTimeFriend * ratio;
		}
	
		private static void SetSpeedAndRatio()
		{
				speed  = GetSpeed();
				ratio =  GetRatio();
		}

		private static float GetRatio()
		{
				// 2.0 remains for any level outside the five cases.
				float retVal = 2.0f;

				switch(MainScript.Level)
				{
						case LevelEnum.EASY: 	retVal = 3.0f; break;
						case LevelEnum.STANDARD: retVal = 2.75f; break;
						case LevelEnum.HARD: 	retVal = 2.40f; break;
						case LevelEnum.XTREM: 	retVal = 2.0f; break;
						case LevelEnum.GODLIKE: retVal = 1.5f; break;
				}

				return retVal;
		}

		private static float GetSpeed()
		{
				// An unlisted level leaves both bounds at 0, so speed is 0 and the float division
				// in SetGameParameters gives infinite intervals.
				float maxSpeed = 0.0f;
				float minSpeed = 0.0f;

				switch(MainScript.Level)
				{
						case LevelEnum.EASY: 	minSpeed = 10.0f; maxSpeed = 15.0f;	break;
						case LevelEnum.STANDARD: minSpeed = 12.0f; maxSpeed = 17.0f;	break;
						case LevelEnum.HARD: 	minSpeed = 14.0f; maxSpeed = 19.0f; break;
						case LevelEnum.XTREM: 	minSpeed = 16.0f; maxSpeed = 21.0f; break;
						case LevelEnum.GODLIKE: minSpeed = 18.0f; maxSpeed = 23.0f;	break;
				}

				// Speed rises from minSpeed by (maxSpeed - minSpeed)/31 per membrane; HARD with 31
				// membranes reaches 19.
				return (maxSpeed - minSpeed) / 31.0f * MedusaManager.MembraneCount + minSpeed;
		}
		
		private static void MoveGameElements()
		{
				foreach(GameObject gameObject in gameElements)
				{
						// Each element was turned toward the centre when spawned, so moving along
						// its local forward carries it inward at speed units per second.
						gameObject.transform.Translate(Vector3.forward * speed * Time.deltaTime);
				}
		}
	
		private static void GenerateGameElements()
		{
	
			float timeEnnemy = Time.time - t0Ennemy;

			float timeFriend = Time.time - t0Friend;

			// The timer restarts at the current time rather than the due time, so each gap is at
			// least the interval.
			if (timeFriend > deltaTimeFriend)
			{
					GenerateFriend();
					t0Friend = Time.time;
			}
			
			if (timeEnnemy > deltaTimeEnnemy)
			{
					GenerateEnnemy();
					t0Ennemy = Time.time;
			}
		}
	
		private static void GenerateEnnemy()
		{
				// The scene object named Ennemy is the template that each spawn clones.
				GameObject tmp = Object.Instantiate(GameObject.Find("Ennemy")) as GameObject;
	
				GeneratePositionOrientation(tmp);

				gameElements.Add (tmp);
		}
	
		private static void GenerateFriend()
		{
				GameObject tmp = Object.Instantiate(GameObject.Find("Friend")) as GameObject;

				GeneratePositionOrientation(tmp);

				gameElements.Add (tmp);

				friendCount ++;
		}
	
		private static void GeneratePositionOrientation(GameObject _gameObject) 
		{ 
				// The integer form of Random.Range leaves out the top value, so 0 to 3 come up,
				// one for each side.
				int generationPoint = Random.Range(0, 4);
				
				// Sides 0 and 1 put x at -50 or 50 and spread z over -75..75; sides 2 and 3 put z
				// at 75 or -75 and spread x over -50..50. For example, tmpRange 0.5 gives the
				// midpoint 0.
				float tmpRange = Random.Range(0.0f, 1.0f);
				
				// Height 10 matches the LookAt target, so elements travel level.
				Vector3 tmpPosition = new Vector3(0.0f, 10.0f, 0.0f);
				
				switch (generationPoint)
				{
				
						case 0: // left
								tmpPosition.x = -50.0f;
								tmpPosition.z = tmpRange * 150.0f - 75.0f;
								break;
						case 1: // right
								tmpPosition.x = 50.0f;
								tmpPosition.z = tmpRange * 150.0f - 75.0f;
								break;	
						case 2: // top
								tmpPosition.z = 75.0f;
								tmpPosition.x = tmpRange * 100.0f - 50.0f;
								break;	
						case 3: // bottom
								tmpPosition.z = -75.0f;
								tmpPosition.x = tmpRange * 100.0f - 50.0f;
								break;	
				}
			
				_gameObject.transform.position = tmpPosition; 
			
				_gameObject.transform.LookAt(new Vector3(0.0f, 10.0f, 0.0f));
			
		}
	
		private static void MembranesRotation()
		{ 

				// Only the first touch counts. Each later frame of a held touch rotates the
				// membranes by the signed angle between the previous and current offsets from
				// screen centre.
				if (Input.touchCount > 0)
				{
						if (ACTIVATION)
						{
								ACTIVATION = false;
						}
						else
						{
								vectorPosition.x = Input.touches[0].position.x - vectorScreen.x; 
								vectorPosition.y = Input.touches[0].position.y - vectorScreen.y;

								// Vector3.Angle is unsigned, so the sign comes from the cross
								// product's z. An origin of (1,0) and a position of (0,1) give z =
								// 1, an angle of +90.
								short antiTrigoSens = (short)((Vector3.Cross(vectorOrigin, vectorPosition).z >= 0.0f) ? 1 : -1);

								float angle = antiTrigoSens * Vector3.Angle(vectorOrigin, vectorPosition);

								MedusaManager.RotateMembranes(angle);
						}

						// The offset is stored after rotating, so the next frame measures only the
						// change since this one.
						vectorOrigin.x = Input.touches[0].position.x - vectorScreen.x; 
						vectorOrigin.y = Input.touches[0].position.y - vectorScreen.y;


				}
				else
						ACTIVATION = true;
				
		}

		public static void ModeSelection()
		{

				// GUI.Button reports true once, on release over the rectangle, so one tap switches
				// mode once.
				if (GUI.Button(ChangeModeButton, string.Empty, style))
						MedusaManager.ChangeMode();

			
		}
}
