// The start: does the engine's part for the game's scripts. It builds the scenes, runs frames from the splash screen
// to the Menus scene, starts level 1 as the level selection would, then plays the words given as arguments
// (left, right, up, down, undo) and prints the cubots, the move count and the win panel's texts.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] _args)
	{
		string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cubot", "PlayerPrefs.txt");
		Host.Reset(save, Scenes.Build);
		Scenes.PutPrefabs();
		Application.LoadLevel("Splash");
		RunUntilLevel("Menus");
		Console.WriteLine("Menus");
		LevelsManager.DefaultLevelsManager().startLevel(1);
		RunUntilLevel("01_Beginning_Level");
		for (int i = 0; i < 50; i++) Host.Frame();
		Console.WriteLine("Level 1 \"" + LevelsManager.DefaultLevelsManager().getLevelName(1) + "\"");
		Print("start");
		foreach (string word in _args)
		{
			Gestures.Play(Gestures.Word(word));
			RunUntilStill();
			Print(word);
		}
	}

	static void RunUntilLevel(string _level)
	{
		for (int i = 0; i < 2000 && Application.loadedLevelName != _level; i++) Host.Frame();
		Console.WriteLine("  (scene " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s)");
	}

	static Game GetGame() { return GameObject.Find("Game").GetComponent(typeof(Game)) as Game; }

	// Frames until every cubot has been still for a while; then the win panel, if open, ends its animation
	public static void RunUntilStill()
	{
		for (int i = 0, still = 0; i < 2000 && still < 10; i++)
		{
			Host.Frame();
			still = IsStill() ? still + 1 : 0;
		}
		if (GetGame().GetComponent("WinPanel"))
			for (int i = 0; i < 100; i++) Host.Frame();
	}

	static bool IsStill()
	{
		foreach (EntityInteractive entity in GetGame().getStage().getInteractives())
			if (entity.getIsMoving() || entity.getIsAnimating() || entity.getIsTeleport())
				return false;
		return true;
	}

	static void Print(string _word)
	{
		Game game = GetGame();
		Console.Write(_word + ":");
		foreach (EntityInteractive entity in game.getStage().getInteractives())
			if (entity.getType() == entityType.Cubot)
				Console.Write(" cubot " + entity.getColor() + " at " + entity.getPosition() + ((entity as EntityCubot).getIsPlaced() ? " (placed)" : ""));
		Console.WriteLine(", moves " + game.getNbrMove());
		if (game.GetComponent("WinPanel"))
		{
			Console.WriteLine("Win panel:");
			foreach (GUIText text in game.gameObject.GetComponentsInChildren(typeof(GUIText)))
				if (text.enabled && text.text != string.Empty)
					Console.WriteLine("  " + text.text);
		}
	}
}
