/*
 * Lays out and runs the title screen. Initialize loads textures, projects four scene marks to find
 * the menu area in screen pixels, places every button as a fraction of that area, sets up the
 * camera and fetches the styles from the main camera. UpdateGUI runs on each GUI event: it handles
 * the how-to-play and start buttons, the five level buttons with unlock checks against the stored
 * maxLevel, and the back key, then refreshes the highscore label for the current level. isReady
 * gates Start: picking a locked level clears it and picking an open one sets it.
 */
using UnityEngine;

public static class MainMenu
{

        /// <summary>
        /// The menu area in screen pixels; every button rectangle is an offset into it.
        /// </summary>
        private static Rect screenRect;

        public static Texture mainMenuTexture;

        public static Texture howToPlayTexture;
        public static Texture howToPlayBackground;

        public static Texture startTexture;

        public static Texture easyTexture;
        public static Texture standardTexture;
        public static Texture hardTexture;
        public static Texture xtremTexture;
        public static Texture godLikeTexture;

        public static Rect ScreenRect
        {
                get { return screenRect; }
        }

        private static Rect howToPlay;
        private static Rect start;

        private static Rect easy;
        private static Rect standard;
        private static Rect hard;
        private static Rect xtrem;
        private static Rect godLike;

        /// <summary>
        /// False after a locked level is picked, which blocks Start until an open level is picked.
        /// </summary>
        private static bool isReady;

        /// <summary>
        /// Public so HowToPlayInstructions can draw its return button with it.
        /// </summary>
        public static GUIStyle easyGuiStyleRef;
        private static GUIStyle standardGuiStyleRef;
        private static GUIStyle hardGuiStyleRef;
        private static GUIStyle xtremGuiStyleRef;
        private static GUIStyle godlikeGuiStyleRef;

        public static void Initialize()
        {
                
                // Needs only MainScript.Level, which MainScript.Start sets just before calling
                // Initialize.
                SetLevels();

                // Computed first because every button rectangle below derives from it.
                screenRect = GetScreenRect();

                mainMenuTexture = (Texture)Resources.Load("MainMenu");

                howToPlayTexture = (Texture)Resources.Load("HowToPlayTexture");
                howToPlayBackground = (Texture)Resources.Load("HowToPlayBackground");

                startTexture = (Texture)Resources.Load("StartTexture");

                easyTexture = (Texture)Resources.Load("EasyTexture");
                standardTexture = (Texture)Resources.Load("StandardTexture");
                hardTexture = (Texture)Resources.Load("HardTexture");		
                xtremTexture = (Texture)Resources.Load("XtremTexture");	
                godLikeTexture = (Texture)Resources.Load("GodlikeTexture");

                // With a 1000x600 area at (0,0), howToPlay spans x 60..460 and y 480..552, and
                // start spans x 520..920.
                howToPlay = new Rect(0.06f * screenRect.width + screenRect.x, 0.8f * screenRect.height + screenRect.y, screenRect.width * 0.4f, screenRect.height * 0.12f); 
                start = new Rect(0.52f * screenRect.width + screenRect.x, 0.8f * screenRect.height + screenRect.y, screenRect.width * 0.4f, screenRect.height * 0.12f); 

                // Level buttons sit in two staggered rows at 0.2 and 0.305 of the height. The rows
                // are 0.105 apart and the buttons 0.08 tall, so neighbours that overlap in x never
                // overlap in y.
                easy = new Rect(0.05f * screenRect.width + screenRect.x, 0.2f * screenRect.height + screenRect.y, screenRect.width * 0.25f, screenRect.height * 0.08f); 
                standard = new Rect(0.205f * screenRect.width + screenRect.x, 0.305f * screenRect.height + screenRect.y, screenRect.width * 0.25f, screenRect.height * 0.08f); 
                hard = new Rect(0.36f * screenRect.width + screenRect.x, 0.2f * screenRect.height + screenRect.y, screenRect.width * 0.25f, screenRect.height * 0.08f); 
                xtrem = new Rect(0.52f * screenRect.width + screenRect.x, 0.305f * screenRect.height + screenRect.y, screenRect.width * 0.25f, screenRect.height * 0.08f); 
                godLike = new Rect(0.67f * screenRect.width + screenRect.x, 0.2f * screenRect.height + screenRect.y, screenRect.width * 0.25f, screenRect.height * 0.08f); 

                CameraLookAtManager.InitializeCameraForMainMenu();

                // True at start, matching the STANDARD level that MainScript.Start selects.
                isReady = true;

                // Needs a GUIStyles component on the main camera.
                easyGuiStyleRef = Camera.mainCamera.GetComponent<GUIStyles>().easyGuiStyle;
                standardGuiStyleRef = Camera.mainCamera.GetComponent<GUIStyles>().standardGuiStyle;
                hardGuiStyleRef = Camera.mainCamera.GetComponent<GUIStyles>().hardGuiStyle;
                xtremGuiStyleRef = Camera.mainCamera.GetComponent<GUIStyles>().xtremGuiStyle;
                godlikeGuiStyleRef = Camera.mainCamera.GetComponent<GUIStyles>().godlikeGuiStyle;

        }

        private static Rect GetScreenRect()
        {
                // Screen y from WorldToScreenPoint counts up from the bottom, so yTop minus
                // yBottom is positive when TopMark is above BottomMark.
                GameObject topMark = GameObject.Find("TopMark");
                GameObject bottomMark = GameObject.Find("BottomMark");
                GameObject leftMark = GameObject.Find("LeftMark");
                GameObject rightMark = GameObject.Find("RightMark");

                float xRight = Camera.mainCamera.WorldToScreenPoint(rightMark.transform.position).x;
                float xLeft = Camera.mainCamera.WorldToScreenPoint(leftMark.transform.position).x;

                float yTop = Camera.mainCamera.WorldToScreenPoint(topMark.transform.position).y;
                float yBottom = Camera.mainCamera.WorldToScreenPoint(bottomMark.transform.position).y;

                return new Rect(xLeft, yBottom, xRight - xLeft, yTop - yBottom);
        }

        public static void UpdateGUI()
        {
                // Because of the else, at most one of how-to-play and start acts in one event;
                // how-to-play also resets Level to STANDARD.
                if (GUI.Button(howToPlay, string.Empty, easyGuiStyleRef))
                {
                        MainScript.Level = LevelEnum.STANDARD;
                        HowToPlayInstructions.Initialize();
                        MainScript.GameState = GameStateEnum.HOW_TO_PLAY;
                }
                else 
                        if (GUI.Button(start, string.Empty, easyGuiStyleRef))
                        {
                                if (isReady == true)
                                {
                                        Clean();
                                        // In the Game scene, MainScript.Start sees the scene name
                                        // Game and calls Game.Initialize.
                                        Application.LoadLevel("Game");
                                }
                        }
	
                // A missing key reads as 0, leaving only EASY and STANDARD open; above 0 opens
                // HARD, above 1 XTREM and above 2 GODLIKE.
                int maxLevel = PlayerPrefs.GetInt("maxLevel", 0);
		
                // Easy and standard are open whatever maxLevel holds.
                if (GUI.Button(easy, string.Empty, easyGuiStyleRef)) // easy
                {
                        MainScript.Level = LevelEnum.EASY;

                        GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Easy";
                        isReady = true;
                }
                else
                        if (GUI.Button(standard, string.Empty, standardGuiStyleRef)) // standard
                        {
                                MainScript.Level = LevelEnum.STANDARD;
                                
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Standard";
                                isReady = true;
                        }

                if (GUI.Button(hard, string.Empty, hardGuiStyleRef)) // hard
                {
                        // Level is set even when locked, so the highscore label shows that level's
                        // score while Start stays blocked.
                        MainScript.Level = LevelEnum.HARD;

                        if (maxLevel > 0)
                        {
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Hard";
                                isReady = true;
                        }
                        else
                        {
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Locked!";
                                isReady = false;
                        }                     
                }
		
                if (GUI.Button(xtrem, string.Empty, xtremGuiStyleRef)) // xtrem
                {
                        MainScript.Level = LevelEnum.XTREM;

					    
                        if (maxLevel > 1)
                        {
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Xtrem";
                                isReady = true;
                        }
                        else
                        {
 
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Locked!";
                                isReady = false;
                        }
	
                }
		
                if (GUI.Button(godLike, string.Empty, godlikeGuiStyleRef)) // godlike
                {
                        MainScript.Level = LevelEnum.GODLIKE;

                        if (maxLevel > 2)
                        {	
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Godlike";
                                isReady = true;	                
                        }
                        else
                        {
                                GameObject.Find("LevelValue").GetComponent<TextMesh>().text = "Locked!";
                                isReady = false;
                        }
                }

                // GetKeyDown stays true through every OnGUI event of the frame, so a frame number,
                // not a one-shot flag, separates the how-to-play return from a quit.
                if (Input.GetKeyDown(KeyCode.Escape) && HowToPlayInstructions.quitFrame != Time.frameCount)
                {
                        Application.Quit();
                }
		
                // Runs on every GUI event, so the label follows Level as soon as a level button
                // changes it.
                DisplayHighscore(MainScript.Level);
        }

        private static void DisplayHighscore(LevelEnum _level)
        {
                // A result of -1 means nothing is stored and is shown as NA.
                int highscore = MainScript.GetHighscoreForLevel(_level);

                if (highscore != -1 )
                        GameObject.Find("HighscoreValue").GetComponent<TextMesh>().text = "" + highscore;
                else
                        GameObject.Find("HighscoreValue").GetComponent<TextMesh>().text = "NA";						
        }
	
        private static void SetLevels()
        {
		
                DisplayHighscore(MainScript.Level);
			
        }
	
        public static void Clean()
        {
        }
}
