using System;
using UnityEngine;

/// <summary>
/// Starts the game at the main menu and plays the commands read from standard input.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Add();
		Engine.Load("mainmenu");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Host.Run(line);
		}
		// Unity writes the PlayerPrefs when the player quits.
		PlayerPrefs.Save();
	}
}
