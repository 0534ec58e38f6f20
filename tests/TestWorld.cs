// The tests' host: a fresh world and save for each test, level scenes built to measure, gestures, clicks on Gui elements.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share this static world, so they must not run in parallel.
/// </summary>
public static class TestWorld
{
	// Empties the world with a new save file; _scenes builds the test's own scenes, the example builds its own
	public static string Reset(Action<string> _scenes = null)
	{
		// Each call gets a new temp file, so no test reads another test's save.
		string save = Path.Combine(Path.GetTempPath(), "cubot-test-" + Guid.NewGuid().ToString("N") + ".txt");
		Restart(save, _scenes);
		return save;
	}

	// Empties the world as a new run of the program would, keeping the save file
	public static void Restart(string _save, Action<string> _scenes = null)
	{
		// The test's builder runs before Scenes.Build, so its entities are laid for any scene name
		// it chooses to handle.
		Host.Reset(_save, name => { if (_scenes != null) _scenes(name); Scenes.Build(name); });
		// The world was emptied, so the prefabs are put back after every reset.
		Scenes.PutPrefabs();
	}

	public static void Frames(int _count)
	{
		for (int i = 0; i < _count; i++) Host.Frame();
	}

	// Loads the scene and runs its first frame
	public static void Load(string _scene)
	{
		Application.LoadLevel(_scene);
		Frames(2);
	}

	public static Game Game() { return GameObject.Find("Game").GetComponent(typeof(Game)) as Game; }

	// A swipe, undo... then frames until every cubot is still
	public static void Play(params string[] _words)
	{
		foreach (string word in _words)
		{
			Gestures.Play(Gestures.Word(word));
			// Each word waits for a still board before the next starts; tests call Gestures.Play
			// directly to skip this wait.
			Program.RunUntilStill();
		}
	}

	// A row of floor cases along x
	public static void Floor(int _fromX, int _toX, int _z)
	{
		for (int x = _fromX; x <= _toX; x++)
			Scenes.Entity("Case", new Vector3(x, 0, _z), entityType.Case, entitySubtype.None, colorType.None, false, true, false, null);
	}

	public static GameObject Cubot(colorType _color, float _x, float _z)
	{
		return Scenes.Entity("Cubot" + _color, new Vector3(_x, 0, _z), entityType.Cubot, entitySubtype.None, _color, false, false, false, null);
	}

	public static List<EntityCubot> Cubots()
	{
		List<EntityCubot> cubots = new List<EntityCubot>();
		foreach (EntityInteractive entity in Game().getStage().getInteractives())
			if (entity.getType() == entityType.Cubot) cubots.Add((EntityCubot)entity);
		return cubots;
	}

	public static EntityCubot CubotAt(float _x, float _y, float _z)
	{
		foreach (EntityCubot cubot in Cubots())
			if (cubot.getPosition() == new Vector3(_x, _y, _z)) return cubot;
		return null;
	}

	// The texts shown under the object
	public static List<string> Texts(GameObject _gameObject)
	{
		List<string> texts = new List<string>();
		foreach (GUIText text in _gameObject.GetComponentsInChildren(typeof(GUIText)))
			if (text.enabled) texts.Add(text.text);
		return texts;
	}

	// Clicks the Gui element showing that text under the object, whether it is shown or not; false if there is none
	public static bool Click(GameObject _gameObject, string _text)
	{
		foreach (GUIText text in _gameObject.GetComponentsInChildren(typeof(GUIText)))
		{
			if (text.text != _text) continue;
			Vector2 at = new Vector2(text.transform.position.x * Screen.width, text.transform.position.y * Screen.height);
			GUITexture texture = text.GetComponent(typeof(GUITexture)) as GUITexture;
			// Aim at the centre of the button's inset or, for a left-anchored plain text, half a
			// font size in from its start.
			if (texture != null) at = at + new Vector2(texture.pixelInset.x + texture.pixelInset.width / 2, texture.pixelInset.y + texture.pixelInset.height / 2);
			else if (text.anchor == TextAnchor.MiddleLeft) at = at + new Vector2(text.fontSize / 2f, 0);
			Host.SetInput(null, null, at);
			// One frame is run so that the click is taken.
			Host.Frame();
			return true;
		}
		return false;
	}
}
