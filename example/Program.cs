/*
 * Runs the game as a console program: it builds the Menu and Game levels object by object, with
 * the scripts and fields the game reads, then takes commands from standard input. Main opens Menu
 * through Open, which resets the static Engine and registers both level builders so later loads by
 * name can find them. Run carries out each command by advancing frames or by reaching objects
 * through SendMessage. After every command, failed ones included, Show prints only the state lines
 * that changed since its last call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Does Unity's part: builds the "Menu" and "Game" levels as their scenes would, then runs frames
/// of 0.1 seconds and passes typed commands on, one a line, until the input ends.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each frame advances Time.time by this many seconds times Time.timeScale; the tests step with
	/// it too.
	/// </summary>
	public const float FrameLength = 0.1f;
	static readonly string[] Turning = { "Wheel", "MotoWheel", "Needle" };
	/// <summary>
	/// Show prints these only as " on", since being listed at all means the camera is active.
	/// </summary>
	static readonly string[] Cameras = { "CameraHD", "CameraTablet" };
	/// <summary>
	/// Lines from Show's last call, keyed by object reference, so that only changes are printed.
	/// </summary>
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	public static void Main(string[] args)
	{
		// With the invariant culture, float.Parse accepts and string.Format prints '.' decimals
		// such as "2.5" whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With two arguments, width then height, the screen size is set before any level is built;
		// any other count keeps 1280x720.
		if (args.Length == 2)
		{
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Open("Menu");
		// One frame runs Awake and Start on the new objects, so the first Show sees their starting
		// texts.
		Engine.Frame(FrameLength);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// SendMessage invokes methods through reflection, which wraps their exceptions, so
				// the inner message is printed; missing words or bad numbers also end up here.
				Console.WriteLine("Failed: " + (e.InnerException ?? e).Message);
			}
			Show();
		}
	}

	// Starts from a clean engine with the levels registered and the level built.
	public static void Open(string level)
	{
		Engine.Reset();
		Engine.Levels["Menu"] = Menu;
		Engine.Levels["Game"] = Game;
		// Builds the level at once, but its scripts get Awake and Start only on the next
		// Engine.Frame; a name missing from Levels throws KeyNotFoundException.
		Application.LoadLevel(level);
	}

	static void Run(string[] words)
	{
		// An empty line gives null and falls through to the default case.
		switch (words.FirstOrDefault())
		{
			case "frames":
				// Counts down from the given number, so zero or a negative number runs no frame.
				for (int i = int.Parse(words[1]); i > 0; i--)
				{
					Engine.Frame(FrameLength);
				}
				break;
			case "send":
				// The optional fourth word goes through Number, so "send UI UpdateDistanceLabel
				// 12" passes the int 12; a missing object only prints Find's message.
				Find(words[1])?.SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
				break;
			case "touch":
				Find(words[1])?.SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
				break;
			case "drive":
				// The bool conversion treats destroyed objects as absent, so a vehicle whose level
				// was unloaded counts as not chosen.
				if (!BondGame.Instance || !BondGame.Instance.carController)
				{
					Console.WriteLine("No vehicle is chosen");
					break;
				}
				// Words are steer angle, speed and gear, as in "drive 15 5 2"; they are only
				// stored, and the frames run afterwards act on them.
				BondGame.Instance.carController.CurrentSteerAngle = float.Parse(words[1]);
				BondGame.Instance.FPS.speed = float.Parse(words[2]);
				BondGame.Instance.carController.GearNum = int.Parse(words[3]);
				break;
			default:
				Console.WriteLine("Unknown command: " + string.Join(" ", words));
				break;
		}
	}

	/// <summary>
	/// Tries int first, so "3" stays an int and "2.5" becomes a float; SendMessage converts either
	/// to the receiver's parameter type.
	/// </summary>
	static object Number(string word) => int.TryParse(word, out int i) ? (object)i : float.Parse(word);

	static GameObject Find(string name)
	{
		// GameObject.Find skips inactive objects, so an object under an inactive parent is
		// reported as missing.
		GameObject found = GameObject.Find(name);
		if (!found)
		{
			Console.WriteLine("No active object: " + name);
		}
		return found;
	}

	// Prints a line for each active object that shows something, when it changed since last time.
	static void Show()
	{
		Dictionary<GameObject, string> now = new Dictionary<GameObject, string>();
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string line = "";
			UILabel label = o.GetComponent<UILabel>();
			if (label)
			{
				// The 0.## format drops trailing zeros, so the Score label prints as Score: "0"
				// alpha 1.
				line += string.Format(" \"{0}\" alpha {1:0.##}", label.text, label.alpha);
			}
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			if (sprite)
			{
				line += " sprite " + sprite.sprite.name;
			}
			MeshRenderer mesh = o.GetComponent<MeshRenderer>();
			// Only a disabled renderer is reported, so waypoint markers appear here when they are
			// hidden.
			if (mesh && !mesh.enabled)
			{
				line += " renderer off";
			}
			if (Turning.Contains(o.name))
			{
				line += string.Format(" angle {0:0.#}", o.transform.rotation.eulerAngles.z);
			}
			if (Cameras.Contains(o.name))
			{
				line += " on";
			}
			if (line != "")
			{
				now[o] = o.name + ":" + line;
			}
		}
		// A line is printed when its object was absent from the last call or its text changed;
		// objects that went away print nothing.
		foreach (string line in now.Where(p => !shown.TryGetValue(p.Key, out string old) || old != p.Value).Select(p => p.Value))
		{
			Console.WriteLine(line);
		}
		// The dictionary is replaced, not merged, so an object that goes inactive and later comes
		// back is printed again.
		shown = now;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		// An inactive object, and everything under it, is skipped by the frame loop, so its Awake
		// waits until it becomes active.
		o.SetActive(active);
		return o;
	}

	static UILabel Label(string name, GameObject parent, string text, bool active = true)
	{
		UILabel label = Make(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static void Menu()
	{
		LoadingScreen loading = Make("LoadingScreen").AddComponent<LoadingScreen>();
		loading.dontDestroy = true;
		// 0.5 seconds is five frames of FrameLength.
		loading.labelUpdateTime = 0.5f;
		loading.loadingScreen = Make("LoadingPanel", loading.gameObject);
		loading.loadingLabel = Label("LoadingLabel", loading.loadingScreen, "");
		Make("GameSettings").AddComponent<GameSettings>();
		UILabel best = Label("BestScore", null, "");
		best.gameObject.AddComponent<LoadBestScore>().bestScore = best;
		Label("Play", null, "PLAY").gameObject.AddComponent<LoadLevelOnClickAsync>().levelName = "Game";
		Label("Rate", null, "RATE").gameObject.AddComponent<OpenUrlPRO>().andoidURL = "https://example.com/rate";
		GameObject controls = Label("Controls", null, "CONTROLS").gameObject;
		controls.AddComponent<ControlsChooser>().controlsContainer = Label("ControlsPanel", controls, "Simple or Accelerometer", false).gameObject;
	}

	public static void Game()
	{
		// Scene containers: the select screen, the HUD shown after Load, the 3D scene shown by Open.
		GameObject select = Make("SelectScreen");
		// HUD, Scene3D and Prefabs start inactive, so nothing under them runs until a script
		// activates them.
		GameObject hud = Make("HUD", null, false);
		GameObject scene3D = Make("Scene3D", null, false);
		// Prefabs never becomes active here, so the Bot template never runs; its clones do run,
		// because Instantiate gives them no parent and copies Bot's own active flag.
		GameObject prefabs = Make("Prefabs", null, false);

		GameObject player = Make("Player");
		// The tag and collider are what the touch command passes on and what fuel pickups test
		// against.
		player.tag = "Player";
		player.AddComponent<Collider>();

		BondGame game = Make("BondGame").AddComponent<BondGame>();
		game.timeToGameOver = 60;
		game.FPS = player.AddComponent<FirstPersonController>();
		game.scene3D = scene3D;
		// The order Car, Moto, Truck must match the Select items and the horse animators, which go
		// by the same index.
		game.carModels = new[] { "Car", "Moto", "Truck" }.Select(n => Make(n, scene3D, false)).ToArray();
		foreach (GameObject car in game.carModels)
		{
			car.AddComponent<CarController>();
		}
		GameObject bot = Make("Bot", prefabs);
		bot.AddComponent<WaypointProgressTracker>();
		game.botsPrefabs = new[] { bot };
		game.fuelSound = new AudioClip { name = "fuel" };
		game.scoreUI = Label("Score", hud, "0");
		game.timerLabel = Label("Timer", hud, "01:00");
		game.endGame = Make("EndGame", null, false);
		game.endScoreUI = Label("EndScore", game.endGame, "");
		Label("MenuButton", game.endGame, "MENU").gameObject.AddComponent<LoadLevelOnClickAsync>().levelName = "Menu";

		GameUIController ui = Make("UI").AddComponent<GameUIController>();
		ui.gearLabel = Label("Gear", hud, "P");
		ui.distanceLabel = Label("Distance", hud, "0");
		ui.speedometerSprite = Make("Needle", hud).transform;
		ui.speedometerSprite.rotation = Quaternion.Euler(0, 0, 132);
		ui.controlsContainer = Label("ControlsPanel", hud, "Simple or Accelerometer", false).gameObject;
		ui.simpleControls = Label("SimpleControls", hud, "Left Right Gas Brake").gameObject;
		ui.accelerometerControls = Label("AccelerometerControls", hud, "Tilt Gas Brake", false).gameObject;

		BondSelect bondSelect = Make("Select").AddComponent<BondSelect>();
		bondSelect.selectContainer = select;
		bondSelect.gameContainer = hud;
		bondSelect.items = new[] { "Car", "Moto", "Truck" }.Select(n => Label("Item" + n, select, n, false).gameObject).ToArray();

		GameObject audio = Make("Audio");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<BondAudioPlayer>();

		HorseController horse = Make("Horse").AddComponent<HorseController>();
		// One disabled animator per car model, all on the Horse object, in carModels order.
		horse.animators = game.carModels.Select(c => horse.gameObject.AddComponent<Animator>()).ToArray();
		foreach (Animator animator in horse.animators)
		{
			animator.enabled = false;
		}

		FuelSpawn spawn = Make("FuelSpawn", scene3D).AddComponent<FuelSpawn>();
		spawn.timeToRespawn = 3;
		spawn.fuelModel = Make("Fuel", spawn.gameObject);
		spawn.fuelModel.transform.position = new Vector3(0, 0.75f, 0);
		spawn.fuelModel.AddComponent<Collider>();
		Fuel fuel = spawn.fuelModel.AddComponent<Fuel>();
		fuel.FS = spawn;
		fuel.speed = 1;

		GameObject route = Make("Route", scene3D);
		route.AddComponent<WaypointCircuit>();
		WaypointRoute waypointRoute = route.AddComponent<WaypointRoute>();
		waypointRoute.spawnPoints = new[] { Make("SpawnA", route).transform, Make("SpawnB", route).transform };
		foreach (string name in new[] { "Waypoint1", "Waypoint2" })
		{
			GameObject marker = Make(name, route);
			// The renderer gives each marker something to hide or show, and Show reports it when
			// it is off.
			marker.AddComponent<MeshRenderer>();
			marker.AddComponent<Waypoint>();
		}

		CheckAspectRatio cameras = Make("Cameras").AddComponent<CheckAspectRatio>();
		cameras.CameraHD = Make("CameraHD", cameras.gameObject, false);
		cameras.CameraTablet = Make("CameraTablet", cameras.gameObject, false);

		GameObject wheel = Make("Wheel", hud);
		Rudder rudder = wheel.AddComponent<Rudder>();
		rudder.rudder = wheel.AddComponent<UI2DSprite>();
		rudder.smooth = 5;
		GameObject motoWheel = Make("MotoWheel", hud);
		RudderMoto rudderMoto = motoWheel.AddComponent<RudderMoto>();
		rudderMoto.rudderMoto = motoWheel.AddComponent<UI2DSprite>();
		rudderMoto.factorRotation = 3;
		rudderMoto.smooth = 5;

		Label("ScoreText", hud, "+1").gameObject.AddComponent<ScoreTextScript>();

		GameObject anim = Make("Anim", hud);
		SpriteRenderer frame = anim.AddComponent<SpriteRenderer>();
		SpriteAnimation spriteAnimation = anim.AddComponent<SpriteAnimation>();
		// Sprites exist here only as names; the renderer starts on the first one, so Show has a
		// name to print before the animation runs.
		spriteAnimation.sprites = new[] { "flag0", "flag1", "flag2" }.Select(n => new Sprite { name = n }).ToArray();
		spriteAnimation.framesPerSecond = 4;
		frame.sprite = spriteAnimation.sprites[0];

		Make("AdMob").AddComponent<AdMob>();
	}
}
