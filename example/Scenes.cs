using UnityEngine;

/// <summary>
/// The game's scenes as the editor would hold them, built in code: the objects, components,
/// places and sizes that the scripts look up. The engine calls Build with the scene to load.
/// </summary>
public static class Scenes
{
	public static readonly string[] names = { "Start", "Menu", "Store", "Selection", "Loading", "world1" };

	// Starts the game on its first scene, as the device does, and runs it until the menu has started.
	public static void Launch()
	{
		Engine.buildScene = Build;
		Engine.LoadScene("Start");
		Engine.Frame();
		Engine.Frame();
	}

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Start":
				GameObject first = new GameObject("gameConfigs");
				first.AddComponent<LoadXML>();
				first.AddComponent<gameConfigs>();
				first.AddComponent<WebViewTest>();
				break;
			case "Menu":
				Button("moregames", .85f, .8f, 80, 80).AddComponent<moregamesBtn>();
				new GameObject("countTxt").AddComponent<GUIText>();
				break;
			case "Store":
				// Store sizes them and iTween brings each to its height; the x places are the scene's.
				foreach (string name in new[] { "BG", "title" }) Button(name, 0, 0);
				Button("home", .05f, 0);
				Button("mgames", .2f, 0);
				Button("Noads", .05f, 0);
				Button("lock1", .05f, 0);
				Button("trucks", .37f, 0);
				Button("lock2", .37f, 0);
				Button("levels", .69f, 0);
				Button("lock3", .69f, 0);
				new GameObject("Store").AddComponent<Store>();
				break;
			case "Selection":
				for (int i = 1; i <= 5; i++) Button("f" + i, i <= 3 ? .87f : .73f, .75f - .23f * ((i - 1) % 3));
				Model("truck1", "flight1");
				Model("truck3", "flight3");
				new GameObject("flightselection").AddComponent<flightselection>();
				break;
			case "Loading":
				new GameObject("Loading").AddComponent<Loading>();
				break;
			case "world1":
				GameObject gear = Button("gear", .85f, .3f, 80, 80);
				gear.AddComponent<swipe>().gear = gear.guiTexture;
				GameObject bus = new GameObject("bus");
				bus.AddComponent<AudioSource>();
				bus.AddComponent<Collider>();
				bus.AddComponent<landing>();
				GameObject trigger = new GameObject("trigger1");
				trigger.AddComponent<Collider>();
				trigger.AddComponent<frontcheck>();
				new GameObject("front").AddComponent<Collider>();
				break;
		}
	}

	static GameObject Button(string name, float x, float y, float width = 0, float height = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, width, height);
		return o;
	}

	// A vehicle model in front of the camera, with its collider on a child object.
	static void Model(string name, string colliderName)
	{
		GameObject model = new GameObject(name);
		GameObject box = new GameObject(colliderName);
		box.transform.parent = model.transform;
		model.transform.position = box.transform.position = new Vector3(.35f, .5f, 5);
		box.transform.localScale = new Vector3(.3f, .4f, 1);
		box.AddComponent<Collider>();
	}
}
