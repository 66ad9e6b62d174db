using UnityEngine;

public static class HowToPlayInstructions 
{
		private static Texture howToPlayInstructions;
		private static Texture returnMainMenuTexture;

		private static Rect returnToMainMenu;

		// The frame of the last return, so that the menu's OnGUI in that frame does not take the
		// same back key press as a quit.
		public static int quitFrame = -1;
	
		public static void Initialize()
		{
				// returnMainMenuTexture is never given a value here, so the button is drawn with no
				// image.
				howToPlayInstructions = (Texture)Resources.Load("HowToPlayBackground");

				GameObject.Find("HighscoreValue").renderer.enabled = false;
				GameObject.Find("Highscore").renderer.enabled = false;

				GameObject.Find("LevelValue").renderer.enabled = false;
				GameObject.Find("Level").renderer.enabled = false;

				// The return button covers the whole screen, so any tap goes back to the menu.
				returnToMainMenu = new Rect(0, 0, Screen.width, Screen.height);
		}
		
		public static void UpdateGUI()
		{ 
				GUI.DrawTexture(new Rect(0.0f,0.0f, Screen.width, Screen.height), howToPlayInstructions);
			
				// Escape is checked as well for the Android back key.
				if (GUI.Button(returnToMainMenu, returnMainMenuTexture, MainMenu.easyGuiStyleRef) || Input.GetKeyDown(KeyCode.Escape))
				{
						Quit();
				}
		}
		
		public static void Quit()
		{
				// Turns back on the menu labels that Initialize hid.
				GameObject.Find("HighscoreValue").renderer.enabled = true;
				GameObject.Find("Highscore").renderer.enabled = true;
				
				GameObject.Find("LevelValue").renderer.enabled = true;
				GameObject.Find("Level").renderer.enabled = true;

				MainScript.GameState = GameStateEnum.MAIN_MENU;
				quitFrame = Time.frameCount;
		}
}
