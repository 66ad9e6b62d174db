/*
 * Holds the global game state and level. Start fits the camera, then picks MAIN_MENU or GAME from
 * the loaded scene's name and initializes that screen. Update and OnGUI dispatch on GameState to
 * the active screen's per-frame and GUI code. GetHighscoreForLevel reads per-level highscores from
 * PlayerPrefs.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
		public static GameStateEnum GameState
		{
				get; set;
		}

		public static LevelEnum Level
		{
				get; set;
		}

		public static string Log 
		{
				get; set;
		}
	
		void Start()
		{				

				// A property cannot be passed by ref, so the camera goes into a local first.
				Camera c = camera;

				CrossDeviceScreenAdapter.AdaptToScreenResolution(ref c);

				if (Application.loadedLevelName == "MainMenu")
				{
						GameState = GameStateEnum.MAIN_MENU;
						// Each load of the menu scene resets the level to STANDARD.
						Level = LevelEnum.STANDARD; 
						MainMenu.Initialize();
				}
				else if (Application.loadedLevelName == "Game")
				{
						GameState = GameStateEnum.GAME;
						Game.Initialize();
				}
		}
		
		void Update()
		{						
				// States not listed here, such as MAIN_MENU and HOW_TO_PLAY, do no per-frame work;
				// their code runs in OnGUI.
				switch(GameState)
				{	
					case GameStateEnum.GAME:
						Game.Update();
						break;
					case GameStateEnum.TRANSITION_YOU_WIN:
						Transitions.YouWin();	
						break;
					case GameStateEnum.TRANSITION_YOU_LOOSE:
						Transitions.YouLoose();
						break;				
				}
		}
	
		void OnGUI()
		{	
				switch(GameState)
				{
					case GameStateEnum.MAIN_MENU:
							MainMenu.UpdateGUI();
							break;

					case GameStateEnum.GAME:
							Game.ModeSelection();
							break;

					case GameStateEnum.LOG_ON_GAME_END:		
							Transitions.Log();
							break;  

					case GameStateEnum.HOW_TO_PLAY:
							HowToPlayInstructions.UpdateGUI();
							break;

					
				}
						
		}

		public static int GetHighscoreForLevel(LevelEnum _level)
		{ 
				// -1 is also returned for any level outside the five cases.
				int retVal = -1;

				switch (_level)
				{
						case LevelEnum.EASY: 
								retVal = PlayerPrefs.GetInt("EasyHighscore", -1); 
								break;
						
						case LevelEnum.STANDARD:
								retVal = PlayerPrefs.GetInt("StandardHighscore", -1);
								break;
						
						case LevelEnum.HARD:
								retVal = PlayerPrefs.GetInt("HardHighscore", -1);
								break;
						
						case LevelEnum.XTREM:
								retVal = PlayerPrefs.GetInt("XtremHighscore", -1);
								break;
						
						case LevelEnum.GODLIKE:
								retVal =  PlayerPrefs.GetInt("GodlikeHighscore", -1);
								break;
				}

				return retVal;
		}
	
	
}
