// The engine's part that Unity's editor played: the few scenes the example reaches, built as a Unity scene would set
// them up, and the cubot prefabs. Engine scenes are not rebuilt: these are plain stand-ins.
using UnityEngine;

public static class Scenes
{
	// Builds the scene Application.LoadLevel names; an unknown name gives an empty scene.
	public static void Build(string _name)
	{
		switch (_name)
		{
		case "Splash":
			new GameObject("Main Camera").AddComponent(typeof(Camera));
			GameObject.Find("Main Camera").AddComponent(typeof(SplashScreenCinematic));
			break;
		case "Menus":
			new GameObject("Menus").AddComponent(typeof(Menus));
			break;
		case "Level_1_Cinematic":
			QuotesCinematic quotes = (QuotesCinematic)new GameObject("Quotes").AddComponent(typeof(QuotesCinematic));
			quotes.quoteNumber = 0;
			quotes.startLevel = 1;
			break;
		case "01_Beginning_Level":
			Level(1, "TutoBasicMovePanel");
			for (int x = 0; x < 5; x++)
				Entity("Case", new Vector3(x, 0, 0), entityType.Case, entitySubtype.None, (x == 3) ? colorType.Blue : colorType.None, false, true, x == 3, null);
			Entity("CubotBlue", new Vector3(1, 0, 0), entityType.Cubot, entitySubtype.None, colorType.Blue, false, false, false, null);
			break;
		}
	}

	// The objects of every level scene: Game (its number, its tutorial panels), Stage and the camera rig
	public static void Level(int _levelNum, params string[] _panels)
	{
		GameObject game = new GameObject("Game");
		((Game)game.AddComponent(typeof(Game))).levelNum = _levelNum;
		((Panels)game.AddComponent(typeof(Panels))).panels = _panels;
		new GameObject("Stage").AddComponent(typeof(Stage));
		new GameObject("Camera").AddComponent(typeof(CameraControl));
	}

	// A case or a cubot: an EntityObject with its type, subtype, colour and driver, and an Animation
	public static GameObject Entity(string _name, Vector3 _position, entityType _type, entitySubtype _subtype, colorType _color, bool _collide, bool _groundable, bool _arrival, GameObject _driver)
	{
		GameObject gameObject = new GameObject(_name);
		gameObject.transform.position = _position;
		gameObject.AddComponent(typeof(Animation));
		EntityObject entityObject = (EntityObject)gameObject.AddComponent(typeof(EntityObject));
		entityObject.type = _type;
		entityObject.subtype = _subtype;
		entityObject.color = _color;
		entityObject.collide = _collide;
		entityObject.groundable = _groundable;
		entityObject.arrival = _arrival;
		entityObject.driver = _driver;
		if (_type == entityType.Cubot)
		{
			GameObject model = new GameObject("cubot");
			model.AddComponent(typeof(Renderer));
			model.transform.parent = gameObject.transform;
		}
		return gameObject;
	}

	// The five cubot prefabs that the swap case and undo instantiate
	public static void PutPrefabs()
	{
		Host.Build(() =>
		{
			foreach (colorType color in new colorType[] { colorType.Blue, colorType.Red, colorType.Green, colorType.Purple, colorType.Orange })
				Host.Put("Prefabs/Cubots/Cubot" + color, Entity("Cubot" + color, Vector3.zero, entityType.Cubot, entitySubtype.None, color, false, false, false, null));
		});
	}
}
