// The start: builds the level layouts and scenes that the editor would, and plays the device's part:
// typed commands in, what the screen shows out.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main and the tests both call Setup once, then any number of Do calls, reading Screen after each.
/// </summary>
public static class Game {
	/// <summary>
	/// Layouts 1 to 9 are built, but playerPositions gets Levels + 2 = 11 entries, so level 10 has
	/// a position and no layout.
	/// </summary>
	const int Levels = 9;

	public static void Main(string[] args) {
		Setup(args[0]);
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			// The added space makes a bare command still split into two words: "land" gives "land"
			// and "", so words[1] never throws.
			string[] words = (line + " ").Split(' ');
			// GetBaseException unwraps the TargetInvocationException that reflection's Invoke puts
			// around a menu button's error, so the real message is printed and the loop goes on.
			try { Do(words[0], words[1]); }
			catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
			Console.WriteLine(Screen());
		}
	}

	public static void Setup(string dataFolder) {
		// This is set before any scene loads, so the save file and prefs are read from and written
		// to this folder.
		Application.persistentDataPath = dataFolder;
		// every third layout scrolls: its clouds climb
		for (int n = 1; n <= Levels; n++) {
			GameObject layout = new GameObject("Level Layout " + n) { tag = n % 3 == 0 ? "MoveCam" : "Untagged" };
			for (int c = 0; c < 3; c++) {
				GameObject cloud = new GameObject("Cloud", typeof(SpriteRenderer), typeof(ColorChange)) { tag = "Platform" };
				cloud.transform.position = new Vector3(c * 2 - 2, n % 3 == 0 ? 4 * c + 4 : 0, 0);
				// Clouds are children, so Instantiate's clone copies them with the layout, and tag
				// searches find them only while the layout is active.
				layout.children.Add(cloud);
			}
			Resources.prefabs[layout.name] = layout;
		}
		// Scene 0 is the title, 1 the menu and 2 the game; the load command takes this index.
		SceneManager.scenes = new Action[] { () => Make("Integrator", typeof(Integrator)), Menu, Play };
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Only objects in the scene list get Awake, Start and Update, and only they show up in tag
	/// searches and Screen.
	/// </summary>
	static GameObject Make(string name, params Type[] types) {
		GameObject made = new GameObject(name, types);
		SceneManager.loaded.Add(made);
		return made;
	}

	/// <summary>
	/// The objects are created in the order Screen lists the menu, after the Menu object itself;
	/// the tests match that order as substrings.
	/// </summary>
	static void Menu() {
		ShopController shop = Make("Menu", typeof(ShopController)).GetComponent<ShopController>();
		shop.ShopCanvas = Make("Shop Canvas", typeof(Canvas));
		shop.shopCanvas = shop.ShopCanvas.GetComponent<Canvas>();
		shop.mainPanel = Make("Main Panel");
		shop.iapPanel = Make("IAP Panel");
		shop.iapPanel.SetActive(false);
		shop.ShopButton = Make("Shop Button");
		shop.EndlessButton = Make("Endless Button");
	}

	static void Play() {
		Make("Player", typeof(PlayerController), typeof(Rigidbody2D), typeof(Collider2D)).tag = "Player";
		Make("Main Camera", typeof(Camera), typeof(CameraController)).tag = "MainCamera";
		GameObject manager = Make("Level Manager", typeof(LevelManager2), typeof(AudioSource), typeof(CheckpointManager), typeof(GUIController2));
		// Example: index 3 gives (0, 4, 0), the height of the lowest cloud on a scrolling layout;
		// the other indices give the origin.
		manager.GetComponent<LevelManager2>().playerPositions = Enumerable.Range(0, Levels + 2).Select(n => new Vector3(0, n % 3 == 0 ? 4 : 0, 0)).ToArray();
		manager.GetComponent<AudioSource>().clip = new AudioClip { name = "success" };
		// levels 2 and 5 are checkpoints, resumed with the score of the clouds before them
		manager.GetComponent<CheckpointManager>().checkPoints = new int[] { 0, 0, 3, 0, 0, 12, 0, 0, 0, 0 };
		GUIController2 gui = manager.GetComponent<GUIController2>();
		gui.levelText = Make("Level", typeof(Text)).GetComponent<Text>();
		gui.scoreText = Make("Score", typeof(Text)).GetComponent<Text>();
		gui.highScoreText = Make("High Score", typeof(Text)).GetComponent<Text>();
	}

	public static void Do(string command, string argument) {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (command == "load") SceneManager.LoadScene(int.Parse(argument));
		else if (command == "wait") Time.Pass(float.Parse(argument));
		else if (command == "die") LevelManager2.instance.OnDeath();
		else if (command == "land") {
			// This takes the first unlit cloud in scene order, left to right within a layout;
			// First throws once every cloud is lit, and Main prints that as an error.
			ColorChange cloud = GameObject.FindGameObjectsWithTag("Platform").Select(g => g.GetComponent<ColorChange>()).First(c => !c.triggered);
			if (!player.GetComponent<Rigidbody2D>().simulated) throw new Exception("the player is held");
			player.transform.position = cloud.transform.position;
			// This delivers the touch as the physics would, calling OnTriggerEnter2D on each
			// behaviour of the cloud.
			cloud.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
		}
		// a menu button
		else typeof(ShopController).GetMethod(command).Invoke(SceneManager.loaded[0].GetComponent<ShopController>(), null);
	}

	public static string Screen() {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (SceneManager.loaded[0].name == "Integrator") return "title";
		if (player == null) {
			// the menu: a canvas is shown when its object is active and the Canvas enabled
			return string.Join(" | ", SceneManager.loaded.Skip(1).Select(g => g.name + (g.activeSelf && g.GetComponent<Behaviour>()?.enabled != false ? " shown" : " hidden")));
		}
		GameObject[] clouds = GameObject.FindGameObjectsWithTag("Platform");
		return string.Join(" | ", SceneManager.loaded.Select(g => g.GetComponent<Text>()?.text).Where(t => t != null))
			+ " | clouds lit " + clouds.Count(g => g.GetComponent<ColorChange>().triggered) + "/" + clouds.Length
			+ " | player " + player.transform.position + (player.GetComponent<Rigidbody2D>().simulated ? " free" : " held")
			+ " | camera " + Camera.main.transform.position;
	}
}
