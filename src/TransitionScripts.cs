/*
 * Runs the end-of-game transitions. A loss explodes the medusa, shows the loss text and switches
 * to the end-of-game state at once. A win is called repeatedly while the medusa swims away, and
 * only when it is far enough does it save scores, possibly unlock a level and switch state. Log
 * draws the return button, and GetBackToMainMenu moves the camera a step per call until it reaches
 * the menu position.
 */
using UnityEngine;

public static class Transitions {
	private static bool isNextLevelUnlocked;
	
	public static void YouLoose()
	{   
		MedusaManager.IsDead();
		Game.YouLoose.SetActive(true);
		
		Game.Clean();
		
		MainScript.GameState = GameStateEnum.LOG_ON_GAME_END;
	}
	
	public static void YouWin()
	{
		// SwimAway moves the medusa one frame's step per call and returns true only once its z
		// passes 120, so until then this method changes nothing else.
		if(MedusaManager.SwimAway())
		{
			bool highScore;
			SaveScore(out isNextLevelUnlocked,out highScore);
			
			Game.Clean();
		
			MainScript.GameState = GameStateEnum.LOG_ON_GAME_END;
			
		 	Game.YouWin.SetActive(true);
		}
	}
	
	//button to get back to main menu
	public static void Log()
	{
		Rect rect;
		Rect screenRect = MainMenu.ScreenRect;
	    // The button covers 30% to 70% of the width and sits 80% down, 12% tall, offset by the
	    // screen rect's origin.
	    rect = new Rect (screenRect.width * 0.3f + screenRect.x, screenRect.height * 0.8f + screenRect.y, screenRect.width * 0.4f, screenRect.height * 0.12f);
		
		if (GUI.Button (rect, "Return main menu"))
			Application.LoadLevel("MainMenu");
	} 
	
	public static void SaveScore(out bool _newLevel, out bool _newHighscore)
	{
		int highscore = 0;
		int currentScore = Game.Score;
		_newHighscore = false;
		//get the highscore based on the current level
		//if current score bigger than the highscore save it
		switch(MainScript.Level)
		{
		case LevelEnum.EASY:
			highscore = PlayerPrefs.GetInt("EasyHighscore",0);
			if(currentScore > highscore){
				PlayerPrefs.SetInt("EasyHighscore", currentScore);
				_newHighscore = true;
			}
			break;
		case LevelEnum.STANDARD:
			highscore = PlayerPrefs.GetInt("StandardHighscore",0);
			if(currentScore > highscore){
				PlayerPrefs.SetInt("StandardHighscore", currentScore);
				_newHighscore = true;
			}
			break;
		case LevelEnum.HARD:
			highscore = PlayerPrefs.GetInt("HardHighscore",0);
			if(currentScore > highscore){
				PlayerPrefs.SetInt("HardHighscore", currentScore);
				_newHighscore = true;
			}
			break;
		case LevelEnum.XTREM:
			highscore = PlayerPrefs.GetInt("XtremHighscore",0);
			if(currentScore > highscore){
				PlayerPrefs.SetInt("XtremHighscore", currentScore);
				_newHighscore = true;
			}
			break;
		case LevelEnum.GODLIKE:
			highscore = PlayerPrefs.GetInt("GodlikeHighscore",0);
			if(currentScore > highscore){
				PlayerPrefs.SetInt("GodlikeHighscore", currentScore);
				_newHighscore = true;
			}
			break;
		}
		
		_newLevel = false;
		int MaxLevel = PlayerPrefs.GetInt ("maxLevel", 0);
		//if current level not maxed and the current level is the max level
		//then unlock the next level
		if(MaxLevel < 3 && MaxLevel + 1 == (int)MainScript.Level)
		{
			++MaxLevel;
			PlayerPrefs.SetInt ("maxLevel", MaxLevel);	
			_newLevel = true;
			Game.NewLevelUnlocked.SetActive(true);
			string newLevelString = string.Empty;
			switch(MainScript.Level)
			{
			case LevelEnum.STANDARD:
				newLevelString = "HARD";
			break;
			case LevelEnum.HARD:
				newLevelString = "XTREM";
			break;
			case LevelEnum.XTREM:
				newLevelString = "GODLIKE";
			break;
			}
			Game.NewLevelUnlocked.GetComponent<TextMesh>().text += "\n" + newLevelString;
		}
		
		//if the highscore is beaten, show the new highscore text with the score
		if(_newHighscore)
		{	
			Game.NewHighscore.SetActive(true);
			Game.NewHighscore.GetComponent<TextMesh>().text += "\n" + currentScore;
		}
	}
	public static void GetBackToMainMenu()
	{
		Vector3 camerapos = Camera.mainCamera.transform.position;
		// The camera moves back 50 units per second along its local z while z is above 150, then
		// snaps to z -150, keeping its height.
		if(camerapos.z > 150f)
			Camera.mainCamera.transform.Translate(0,0,-50*Time.deltaTime);
		else
		{
			Camera.mainCamera.transform.position = new Vector3(0,Camera.mainCamera.transform.position.y,-150);
			MainScript.GameState = GameStateEnum.MAIN_MENU;
		}
	}
}

public enum GameStateEnum{MAIN_MENU,GAME, HOW_TO_PLAY, TRANSITION_YOU_WIN, TRANSITION_YOU_LOOSE, LOG_ON_GAME_END};
public enum LevelEnum{EASY,STANDARD,HARD,XTREM,GODLIKE};
