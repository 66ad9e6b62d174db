// Does the Unity engine's part for the game's scripts, on the stand-in engine of stubs/UnityEngine: makes the
// scenes, loads the main menu, and runs the frames that the commands on standard input ask for.
using System;
using UnityEngine;

Scenes.Add();
Application.LoadLevel("MainMenu");
Commands.Run("wait 0.04");

string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
	Commands.Run(line);
