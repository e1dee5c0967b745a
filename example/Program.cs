// The host's part, which Unity plays in the real game: builds the game's scenes in code from the
// project's scripts, runs the frames and hands typed commands to them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main passes standard-input lines to Command. Scenes are rebuilt from code on each load, so all
/// their wiring lives in the builders below.
/// </summary>
public static class Game
{
	/// <summary>Game seconds a frame.</summary>
	public const float Step = 1f / 32;

	/// <summary>The build order, which Application.loadedLevel reads.</summary>
	public static readonly string[] Scenes = { "MainMenu", "LevelSelection", "LoadingScene 1", "Game" };

	/// <summary>Enemies a wave for each Levelup, following GameManagerS.EnemyCount's kill totals.</summary>
	public static readonly int[][] Waves = { new[] { 3, 3, 3 }, new[] { 4, 4, 4 }, new[] { 5, 5, 5 }, new[] { 5, 5, 5 }, new[] { 6, 6, 6 }, new[] { 6, 6, 6 } };

	/// <summary>
	/// Every enemy's Animation gets a state for each of these names, so the AI scripts' Play calls
	/// by these names succeed. A name missing here makes Animation.Play print an error and return
	/// false.
	/// </summary>
	static readonly string[] Clips = { "Reload_squat", "Run", "Walk_Rifle", "Run_Rifle", "Shot_Rifle", "Check", "Idle" };

	/// <summary>
	/// Indexed like Scenes. Entry 2 builds nothing and only asks for scene 3. So Load(2) clears the
	/// scene, and its closing Frame carries out that request and loads the Game scene at once.
	/// </summary>
	static readonly Action[] Build = { MainMenu, LevelSelection, () => Application.LoadLevel(3), GameScene };

	public static void Main()
	{
		Start();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>A fresh install, at scene 0.</summary>
	public static void Start()
	{
		// Time.timeScale and the Application flags are static and outlive scenes, and the Game
		// scene's menus set timeScale to 0. So they are reset here along with the saved settings.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Application.quitRequested = false;
		Application.openedURL = null;
		Load(0);
	}

	public static void Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = word.Length > 0 ? word[0] : "";
		string name = word.Length > 1 ? word[1] : "";
		// Find sees only objects active in the hierarchy, so a closed menu's buttons answer "no
		// NAME in this scene" until the menu opens.
		GameObject target = GameObject.Find(name);
		float seconds;
		// wait runs ceil(seconds × 32) frames: "wait 4.1" gives 132 frames, 4.125 game seconds.
		// Step is a power of two, so t adds up exactly. A number that doesn't parse falls through
		// to "unknown command".
		if (verb == "status")
			Status();
		else if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			for (float t = 0; t < seconds; t += Step)
				Frame();
		else if (verb == "key" && name == "escape")
		{
			// Engine.Frame empties Input.pressed at its end, so the key counts as down for this
			// one frame only.
			Input.Press(KeyCode.Escape);
			Frame();
		}
		else if (verb != "click" && verb != "toggle" && (verb != "send" || word.Length < 3))
			Console.WriteLine("unknown command: " + line);
		else if (!target)
			Console.WriteLine("no " + name + " in this scene");
		else
		{
			Button button = target.GetComponent<Button>();
			Toggle toggle = target.GetComponent<Toggle>();
			// At most one argument, word[3], reaches the method. SendMessage converts the string
			// to the parameter's type, so "send Terror ApplyDamage 40" passes the number 40.
			if (verb == "send")
				target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
			else if (verb == "click" && button)
				button.Click();
			else if (verb == "toggle" && toggle)
			{
				// isOn flips before the message, so the UI script reads the new state. Any toggle
				// not named music is reported as ToggleSound.
				toggle.isOn = !toggle.isOn;
				GameObject.Find("UI").SendMessage(name == "music" ? "ToggleMusic" : "ToggleSound");
			}
			else
			{
				Console.WriteLine(name + " takes no " + verb);
				return;
			}
			// One frame after each acting command lets scripts react. A scene load that the
			// command asked for is then done before the next command; a command that took no
			// action returned above and advanced no time.
			Frame();
		}
	}

	/// <summary>One frame; a scene load that it asked for follows it, as in Unity.</summary>
	public static void Frame()
	{
		Engine.Frame(Step);
		string request = Application.levelRequested;
		if (request == null)
			return;
		// Cleared before Load because Load ends with its own Frame. That frame may request yet
		// another scene, as the loading scene does.
		Application.levelRequested = null;
		int index;
		Load(int.TryParse(request, out index) ? index : Array.IndexOf(Scenes, request));
	}

	static void Load(int index)
	{
		Engine.Clear();
		Application.loadedLevel = index;
		Application.loadedLevelName = Scenes[index];
		Console.WriteLine("-- scene " + index + " " + Scenes[index]);
		Build[index]();
		// The new scene's first frame runs the Awake and Start of its scripts before any command
		// reaches it.
		Frame();
	}

	static void Status()
	{
		Console.WriteLine("scene {0} {1}; Level {2}, Levelup {3}; music {4}, sound {5}; timeScale {6}", Application.loadedLevel, Application.loadedLevelName,
			PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Levelup"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("sound"), Time.timeScale);
		if (Application.loadedLevel != 3)
			return;
		GameManagerS game = GameObject.Find("GameManager").GetComponent<GameManagerS>();
		// menues[0] is null, so the m && test drops it before m.activeSelf is read.
		Console.WriteLine("menus: {0}; player {1}/{2}; enemies {3}/{4}", string.Join(" ", game.menues.Where(m => m && m.activeSelf).Select(m => m.name)),
			game.PlayerHealth.value, game.PlayerHealth.maxValue, game.EnemyHealth.value, game.EnemyHealth.maxValue);
		Console.WriteLine("shown: {0}; wave {1}", string.Join(" ", new[] { "Player", "JoyStick", "ShootButton" }.Where(n => GameObject.Find(n))),
			new[] { "Wave1", "Wave2", "Wave3" }.FirstOrDefault(n => GameObject.Find(n)) ?? "none");
		foreach (EnemyDie enemy in GameObject.FindObjectsOfType<EnemyDie>())
			Console.WriteLine("  {0} at {1} plays {2}", enemy.name, enemy.transform.position, enemy.animation.playing);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent ? parent.transform : null;
		made.transform.position = new Vector3(x, 0, z);
		return made;
	}

	static GameObject Closed(string name, GameObject parent = null)
	{
		GameObject made = Make(name, parent);
		made.SetActive(false);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static UIController UI()
	{
		UIController ui = Add<UIController>("UI");
		ui.Musix = Add<AudioSource>("Musix", ui.gameObject);
		ui.btnSound = Add<AudioSource>("btnSound", ui.gameObject);
		return ui;
	}

	static void Buttons(UIController ui, GameObject parent, params string[] names)
	{
		// foreach gives each iteration its own name, so each button passes its own name to
		// BtnControl.
		foreach (string name in names)
			Add<Button>(name, parent).onClick = () => ui.BtnControl(name);
	}

	static void MainMenu()
	{
		GameObject menu = Make("MainMenu");
		Add<GameManagerS>("GameManager");
		UIController ui = UI();
		ui.Tmusic = Add<Toggle>("music", menu);
		ui.Sounds = Add<Toggle>("sound", menu);
		Buttons(ui, menu, "Play", "Rate", "More");
	}

	static void LevelSelection()
	{
		AudioSource sound = UI().btnSound;
		for (int n = 1; n <= 6; n++)
		{
			LevelComplete level = Add<Button>(n.ToString()).gameObject.AddComponent<LevelComplete>();
			level.btnSound = sound;
			// Button n plays Levelup n-1: completing it makes Level n+2, which opens button n+1.
			int levelup = n - 1;
			// levelup is declared inside the loop body, so each lambda keeps its own value. A for
			// counter is one variable, so capturing n would hand 7 to every button once the loop
			// ends.
			level.GetComponent<Button>().onClick = () => level.BtnControl(levelup);
		}
		LevelComplete panel = Add<LevelComplete>("LevelSelection");
		panel.btnSound = sound;
		Add<Button>("back").onClick = () => panel.BtnBack("back");
	}

	static void GameScene()
	{
		GameManagerS manager = Add<GameManagerS>("GameManager");
		manager.PlayerHealth = Add<Slider>("PlayerHealth");
		// No script has run yet, so health still holds its initial value here; the tests read 200.
		manager.PlayerHealth.maxValue = manager.health;
		manager.PlayerHealth.value = manager.health;
		manager.EnemyHealth = Add<Slider>("EnemyHealth");
		GameObject player = manager.player = Make("Player");
		player.tag = "Player";
		manager.PlayerPoints = Enumerable.Range(0, 6).Select(n => Make("PlayerPoint", null, 100 * n)).ToArray();
		UIController ui = UI();
		HudController hud = Add<HudController>("HUD");
		GameStart start = Add<GameStart>("GameStart");
		start.Player = player;
		start.playerJoyStick = hud.JoyStick = Make("JoyStick", hud.gameObject);
		start.ShootButton = Make("ShootButton", hud.gameObject);
		Buttons(ui, hud.gameObject, "Pause");
		// Slot 0 is empty, 1 is the pause menu, 2 game over and 3 level up, and all start closed.
		// In the tests, "UnLoadMenu 2" closes GameOver.
		manager.menues = new[] { null, Closed("PauseMenu"), Closed("GameOver"), Closed("LevelUp") };
		// Retry and Main appear in two menus, and Find returns the first active one in creation
		// order.
		Buttons(ui, manager.menues[1], "Resume", "Retry", "Main");
		Buttons(ui, manager.menues[2], "Retry", "Main");
		Buttons(ui, manager.menues[3], "Next", "Main", "Retrys");
		WaypointsCar car = Add<WaypointsCar>("PlayerCar");
		car.transform.position = new Vector3(-30, 0, -20);
		car.moveSpeed = 4f;
		car.stop = 0.5f;
		car.Points = new[] { Make("CarPoint", null, -30, -10), Make("CarPoint", null, -20, -10), Make("CarPoint", null, -20, 0) };
		GameObject dead = Closed("EnemyDead");
		start.Levels = new GameObject[6];
		for (int n = 0; n < 6; n++)
		{
			start.Levels[n] = Closed("Level" + n);
			WaveManager waves = Add<WaveManager>("WaveManager", start.Levels[n]);
			waves.Waves = new GameObject[3];
			for (int w = 0; w < 3; w++)
			{
				waves.Waves[w] = Closed("Wave" + (w + 1), start.Levels[n]);
				// Enemy e of wave w in level n stands at x = 100n + 4e − 10, z = 20 + 10w. For
				// level 1, w = 1, e = 2 this gives x = 98, z = 30. Only the wave's last enemy gets
				// last = true.
				for (int e = 0; e < Waves[n][w]; e++)
					Enemy(waves.Waves[w], dead, 100 * n + 4 * e - 10, 20 + 10 * w, e, e == Waves[n][w] - 1);
			}
		}
	}

	/// <summary>
	/// Waypoints picks its clips by the names Rifler and Terror. The last enemy of a wave runs
	/// WaypointsEn instead and patrols towards the player, with its shooting points on the way.
	/// </summary>
	static void Enemy(GameObject wave, GameObject dead, float x, float z, int number, bool last)
	{
		// In a wave of three, e = 0 is a Rifler, e = 1 a Terror and e = 2 a Terror as the last. A
		// wave of four gives Rifler, Terror, Rifler, Terror.
		GameObject enemy = Make(last || number % 2 == 1 ? "Terror" : "Rifler", wave, x, z);
		EnemyDie die = enemy.AddComponent<EnemyDie>();
		die.Enemy_hp = 100;
		die.EnemyDead = dead;
		Add<EnemyHealthPower>("HealthBar", enemy);
		Animation animation = enemy.AddComponent<Animation>();
		foreach (string clip in Clips)
			animation.AddClip(new AnimationClip(), clip);
		enemy.AddComponent<CapsuleCollider>().height = 2.45f;
		GameObject firing = Make("Firing", enemy);
		if (last)
		{
			WaypointsEn ai = enemy.AddComponent<WaypointsEn>();
			ai.Firing = firing;
			ai.stop = 0.5f;
			// These z values don't follow the wave's z. For Wave1 at z 20 the patrol runs from z
			// 16 to z 4, with shooting points at z 7 and 5.
			ai.Points = new[] { Make("Point", wave, x, z - 4), Make("Point", wave, x, 4) };
			ai.ShootingPoints = new[] { Make("ShootingPoint", wave, x, 7), Make("ShootingPoint", wave, x, 5) };
		}
		else
		{
			Waypoints ai = enemy.AddComponent<Waypoints>();
			ai.Firing = firing;
			ai.stop = 0.5f;
			// The patrol steps 1.5 along z, and the shooting points sit 3 to either side and 5
			// lower in z. An enemy at (−10, 20) patrols z 20 to 21.5 and shoots from (−13, 15) and
			// (−7, 15).
			ai.Points = new[] { Make("Point", wave, x, z), Make("Point", wave, x, z + 1.5f) };
			ai.ShootingPoints = new[] { Make("ShootingPoint", wave, x - 3, z - 5), Make("ShootingPoint", wave, x + 3, z - 5) };
		}
	}
}
