/*
 * Checks the game's jobs by building the example's levels through Program.Open and stepping Engine
 * frames of Program.FrameLength. Outcomes are read back through object names, label texts, active
 * flags, z angles, PlayerPrefs and captured console output. Every test begins with Open, which
 * resets the static engine, so the assembly attribute keeps tests from running in parallel.
 * StartRun runs one frame so the Game level's scripts get Awake and Start, then picks a vehicle by
 * messaging Select.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

// The stand-in engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, run through the example's levels and the engine's frames,
/// then the rules the jobs rest on.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, skips gone ones, and throws when
	/// no object has the name.
	/// </summary>
	static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
	static string Text(string name) => Get<UILabel>(name).text;
	/// <summary>
	/// Names come in creation order, comma-joined, and an empty string when none match, so joining
	/// two calls yields just the active one's name.
	/// </summary>
	static string Shown(string prefix) => string.Join(",", Engine.Objects.Where(o => o.name.StartsWith(prefix) && o.activeInHierarchy).Select(o => o.name));
	static float Angle(string name) => Obj(name).transform.rotation.eulerAngles.z;
	/// <summary>
	/// Instantiate names the copies "Bot(Clone)", so the template Bot under Prefabs is not counted.
	/// </summary>
	static int Bots() => Engine.Objects.Count(o => o.name == "Bot(Clone)");

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(Program.FrameLength);
		}
	}

	static StringWriter Output()
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		return output;
	}

	// Starts the run of the opened Game level on the vehicle at index.
	static void StartRun(int index = 0)
	{
		Frames(1);
		// Each SwitchRight moves one item on from Car, so index 2 selects Truck.
		for (int i = 0; i < index; i++)
		{
			Obj("Select").SendMessage("SwitchRight");
		}
		Obj("Select").SendMessage("Load");
	}

	static void Drive(float steer, float speed, int gear)
	{
		BondGame.Instance.carController.CurrentSteerAngle = steer;
		BondGame.Instance.carController.GearNum = gear;
		BondGame.Instance.FPS.speed = speed;
		// The frame lets the scripts' Update read the values just set.
		Frames(1);
	}

	[Fact]
	public void MenuShowsStoredBestScore()
	{
		Program.Open("Menu");
		Frames(1);
		// Reset cleared PlayerPrefs, so the label shows "0".
		Assert.Equal("0", Text("BestScore"));
		PlayerPrefs.SetInt("BestScore", 7);
		// LoadLevel rebuilds Menu at once, and the next frame's Awake and Start show the stored 7.
		Application.LoadLevel("Menu");
		Frames(1);
		Assert.Equal("7", Text("BestScore"));
	}

	[Fact]
	public void LoadingScreenStepsItsLabelUntilTheLevelIsLoaded()
	{
		Program.Open("Menu");
		Frames(1);
		Obj("Play").SendMessage("OnClick");
		string steps = "";
		while (Application.isLoadingLevel)
		{
			Frames(1);
			Assert.True(Obj("LoadingPanel").activeSelf);
			// A text is appended only when it differs from the last recorded step, so each label
			// change appears once.
			steps += Text("LoadingLabel") == steps.Split(' ').Last() ? "" : " " + Text("LoadingLabel");
		}
		Assert.StartsWith(" Loading Loading. Loading.. Loading... Loading Loading.", steps);
		// LoadingPanel is still found after the load, so the LoadingScreen object has to outlast
		// it.
		Frames(1);
		Assert.False(Obj("LoadingPanel").activeSelf);
		Assert.Equal("Loading", Text("LoadingLabel"));
		Assert.True(Obj("Select").activeInHierarchy);
	}

	[Fact]
	public void EmptyLevelNameLoadsNothing()
	{
		Program.Open("Menu");
		Frames(1);
		Get<LoadLevelOnClickAsync>("Play").levelName = "";
		Obj("Play").SendMessage("OnClick");
		// 31 frames is one more than a load takes, so a started load would already have destroyed
		// Play.
		Frames(Application.LoadFrames + 1);
		Assert.Contains(Engine.Objects, o => o.name == "Play");
	}

	[Fact]
	public void RateOpensTheAddress()
	{
		Program.Open("Menu");
		StringWriter output = Output();
		Obj("Rate").SendMessage("OnClick");
		Assert.Contains("Open URL: https://example.com/rate", output.ToString());
	}

	[Fact]
	public void ControlChoiceIsKeptAcrossLevelLoadsByOneGameSettings()
	{
		Program.Open("Menu");
		Frames(1);
		Obj("Controls").SendMessage("OpenControlsChooser");
		Assert.True(Obj("ControlsPanel").activeSelf);
		Obj("Controls").SendMessage("SelectAcceleration");
		Obj("Controls").SendMessage("CloseControlsChooser");
		Assert.False(Obj("ControlsPanel").activeSelf);
		Application.LoadLevel("Game");
		Frames(1);
		Application.LoadLevel("Menu");
		Frames(1);
		// Loading Menu a second time builds another GameSettings, but only one may remain.
		Assert.Single(Engine.Objects, o => o.name == "GameSettings");
		Assert.Equal(ControlsType.Accelerometer, GameSettings.Instance.controlsType);
		Obj("Controls").SendMessage("SelectSimpleControls");
		Assert.Equal(ControlsType.Simple, GameSettings.Instance.controlsType);
	}

	[Fact]
	public void SelectShowsOneItemAndWrapsAtBothEnds()
	{
		Program.Open("Game");
		Frames(1);
		Assert.Equal("ItemCar", Shown("Item"));
		// From the first item, SwitchLeft wraps to the last (Truck); two SwitchRight go Truck,
		// Car, Moto.
		Obj("Select").SendMessage("SwitchLeft");
		Assert.Equal("ItemTruck", Shown("Item"));
		Obj("Select").SendMessage("SwitchRight");
		Obj("Select").SendMessage("SwitchRight");
		Assert.Equal("ItemMoto", Shown("Item"));
		Obj("Select").SendMessage("Load");
		Assert.True(Obj("Moto").activeInHierarchy);
		Assert.False(Obj("SelectScreen").activeSelf);
		Obj("Select").SendMessage("Close");
		Assert.True(Obj("SelectScreen").activeSelf);
		Assert.False(Obj("Scene3D").activeSelf);
	}

	[Fact]
	public void OpenStartsTheRunOnTheChosenVehicle()
	{
		Program.Open("Game");
		StartRun(2);
		Assert.Equal(new[] { false, false, true }, BondGame.Instance.carModels.Select(c => c.activeSelf));
		Assert.True(Obj("Scene3D").activeSelf);
		Assert.Same(Get<UnityStandardAssets.Vehicles.Car.CarController>("Truck"), BondGame.Instance.carController);
		Assert.True(Obj("SimpleControls").activeSelf);
		Assert.False(Obj("AccelerometerControls").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { false, false, true }, HorseController.Instance.animators.Select(a => a.enabled));
	}

	[Fact]
	public void TimerCountsDownToGameOver()
	{
		Program.Open("Game");
		Get<BondGame>("BondGame").timeToGameOver = 125.75f;
		StartRun();
		Frames(1);
		// 125.75 seconds shows as 02:05, that is 2 minutes 5 seconds.
		Assert.Equal("02:05", Text("Timer"));
		BondGame.Instance.score = 4;
		// After Load, 1251 frames make 125.1 seconds, so 0.65 seconds are left and the game is not
		// yet over.
		Frames(1250);
		Assert.False(Obj("EndGame").activeSelf);
		// 20 more frames bring the total to 127.1 seconds, past the limit; the run has to end, and
		// timeScale 0 stops time.
		Frames(20);
		Assert.Equal("00:00", Text("Timer"));
		Assert.True(Obj("EndGame").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("SCORE: 4", Text("EndScore"));
		Assert.Equal(4, PlayerPrefs.GetInt("BestScore", -1));
	}

	[Theory]
	[InlineData(2, 5, 5)]
	[InlineData(5, 2, 5)]
	public void BestScoreIsWrittenOnlyWhenBeaten(int stored, int score, int saved)
	{
		Program.Open("Game");
		PlayerPrefs.SetInt("BestScore", stored);
		Get<BondGame>("BondGame").timeToGameOver = 0.5f;
		StartRun();
		BondGame.Instance.score = score;
		// Ten frames give one second, twice the 0.5 limit; the best score kept is the larger of
		// stored and score.
		Frames(10);
		Assert.Equal(saved, PlayerPrefs.GetInt("BestScore", -1));
	}

	[Fact]
	public void FuelScoresPlaysAndRespawnsForThePlayerOnly()
	{
		Program.Open("Game");
		StartRun();
		Frames(3);
		Assert.NotEqual(0.75f, Obj("Fuel").transform.position.y);
		Assert.NotEqual(0, Obj("Fuel").transform.rotation.eulerAngles.y);
		new GameObject("Rock").AddComponent<Collider>();
		// Rock has a collider but not the Player tag, so no score is added.
		Obj("Fuel").SendMessage("OnTriggerEnter", Get<Collider>("Rock"));
		Assert.Equal(0, BondGame.Instance.score);
		StringWriter output = Output();
		Obj("Fuel").SendMessage("OnTriggerEnter", Get<Collider>("Player"));
		Assert.Equal(1, BondGame.Instance.score);
		Assert.Contains("Sound: fuel", output.ToString());
		// 2.9 seconds after the pickup the fuel is still hidden; after 3.4 seconds it is back,
		// with timeToRespawn at 3.
		Frames(29);
		Assert.False(Obj("Fuel").activeSelf);
		Frames(5);
		Assert.True(Obj("Fuel").activeSelf);
	}

	[Fact]
	public void HudFollowsSpeedAndGear()
	{
		Program.Open("Game");
		StartRun();
		Drive(0, 5, 2);
		// Speed 5 puts the needle at 82 degrees, down from 132, and GearNum 2 shows as "3"; the
		// last argument is the precision in decimal places.
		Assert.Equal(82, Angle("Needle"), 3);
		Assert.Equal("3", Text("Gear"));
		Drive(0, 30, 2);
		Assert.Equal(-132, Angle("Needle"), 3);
		Obj("UI").SendMessage("UpdateDistanceLabel", 12);
		Assert.Equal("12", Text("Distance"));
	}

	[Theory]
	[InlineData(-0.6f, "R")]
	[InlineData(-0.5f, "3")]
	[InlineData(0f, "P")]
	[InlineData(0.5f, "3")]
	public void GearLabelShowsReverseAndPark(float speed, string gear)
	{
		Program.Open("Game");
		StartRun();
		Drive(0, speed, 2);
		Assert.Equal(gear, Text("Gear"));
	}

	[Fact]
	public void ControlLayoutSwaps()
	{
		Program.Open("Game");
		StartRun();
		Obj("UI").SendMessage("OpenControlsChooser");
		Assert.True(Obj("ControlsPanel").activeSelf);
		Obj("UI").SendMessage("SelectAcceleration");
		Assert.Equal("AccelerometerControls", Shown("AccelerometerControls") + Shown("SimpleControls"));
		Obj("UI").SendMessage("SelectSimpleControls");
		Assert.Equal("SimpleControls", Shown("AccelerometerControls") + Shown("SimpleControls"));
		Obj("UI").SendMessage("CloseControlsChooser");
		Assert.False(Obj("ControlsPanel").activeSelf);
	}

	[Fact]
	public void WheelsTurnTowardTheSteerAngle()
	{
		Program.Open("Game");
		StartRun();
		Drive(15, 0, 0);
		// One 0.1 s frame with smooth 5 turns the wheel to -15 and the moto wheel to -5; smooth 10
		// doubles both, to -30 and -10.
		Assert.Equal(-15, Angle("Wheel"), 3);
		Assert.Equal(-5, Angle("MotoWheel"), 3);
		Get<Rudder>("Wheel").smooth = 10;
		Get<RudderMoto>("MotoWheel").smooth = 10;
		Drive(15, 0, 0);
		Assert.Equal(-30, Angle("Wheel"), 3);
		Assert.Equal(-10, Angle("MotoWheel"), 3);
	}

	[Fact]
	public void RouteSpawnsBotsUpToItsCapOnePerDelay()
	{
		Program.Open("Game");
		StartRun();
		Frames(1);
		Assert.Equal(1, Bots());
		Assert.Same(Get<WaypointCircuit>("Route"), Get<WaypointProgressTracker>("Bot(Clone)").circuit);
		// A second bot comes after more than 4.6 and at most 5.6 seconds; three is the cap, and a
		// removed bot is replaced within one frame.
		Frames(45);
		Assert.Equal(1, Bots());
		Frames(10);
		Assert.Equal(2, Bots());
		Frames(200);
		Assert.Equal(3, Bots());
		WaypointRoute.Instance.RemoveItem(Obj("Bot(Clone)"));
		Assert.Equal(2, Bots());
		Frames(1);
		Assert.Equal(3, Bots());
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void WaypointMarkersShowOnlyInDebugMode(bool debugMode, bool shown)
	{
		Program.Open("Game");
		Get<BondGame>("BondGame").debugMode = debugMode;
		StartRun();
		Frames(1);
		Assert.Equal(shown, Get<MeshRenderer>("Waypoint1").enabled);
	}

	[Theory]
	[InlineData(1280, 800, "CameraHD")]
	[InlineData(1024, 768, "CameraTablet")]
	public void CameraFollowsTheAspectRatio(int width, int height, string camera)
	{
		// 1280x800 has ratio 1.6 and picks CameraHD; 1024x768, about 1.33, picks CameraTablet.
		Screen.width = width;
		Screen.height = height;
		Program.Open("Game");
		Frames(1);
		Assert.Equal(camera, Shown("CameraHD") + Shown("CameraTablet"));
	}

	[Fact]
	public void ScoreTextDriftsFadesAndIsDestroyed()
	{
		Program.Open("Game");
		StartRun();
		Frames(6);
		// After six frames the label is at half alpha and has drifted upward; six more destroy it.
		Assert.Equal(0.5f, Get<UILabel>("ScoreText").alpha, 3);
		Assert.True(Obj("ScoreText").transform.position.y > 0);
		Frames(6);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "ScoreText");
	}

	[Theory]
	[InlineData(true, "flag1 flag2 flag0")]
	[InlineData(false, "flag1 flag2 flag2")]
	public void SpriteAnimationStepsBetweenPlayAndStop(bool loop, string frames)
	{
		Program.Open("Game");
		StartRun();
		SpriteAnimation animation = Get<SpriteAnimation>("Anim");
		SpriteRenderer sprite = Get<SpriteRenderer>("Anim");
		animation.loop = loop;
		// At 4 frames per second a 0.3 s frame is longer than one sprite's 0.25 s, yet nothing
		// steps before Play.
		Engine.Frame(0.3f);
		Assert.Equal("flag0", sprite.sprite.name);
		Obj("Anim").SendMessage("Play");
		string shown = "";
		for (int i = 0; i < 3; i++)
		{
			Engine.Frame(0.3f);
			shown += " " + sprite.sprite.name;
		}
		// With looping, the third step wraps to flag0; without it, the last sprite stays.
		Assert.Equal(" " + frames, shown);
		Obj("Anim").SendMessage("Stop");
		Engine.Frame(0.3f);
		Assert.Equal("flag0", sprite.sprite.name);
		// A new list shows its first sprite at once, with no frame needed.
		animation.SetSpriteList(new[] { new Sprite { name = "other" } });
		Assert.Equal("other", sprite.sprite.name);
	}

	[Fact]
	public void ShowBannerAsksForAnInterstitial()
	{
		Program.Open("Game");
		Frames(1);
		StringWriter output = Output();
		Obj("BondGame").SendMessage("ShowBanner");
		Assert.Contains("Ad: interstitial shown", output.ToString());
	}
}
