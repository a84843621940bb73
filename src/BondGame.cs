/*
 * Runs a timed round. The game starts paused at time scale 0 until Open activates the chosen car
 * model and the 3D scene. While isStart is set, each frame counts down the timer, refreshes the
 * score labels, and sends speed and gear to GameUIController. When the countdown reaches zero,
 * GameOver clears isStart, shows the end screen, saves the best score to PlayerPrefs and pauses
 * time again. Other scripts reach this object through the static Instance set in Awake, and Open
 * needs Start to have fetched the UI controller first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Utility;

public class BondGame : MonoBehaviour {

	public static BondGame Instance;
	
	public bool debugMode;
	public CarController carController;
	public FirstPersonController FPS;
	public GameObject scene3D;
	public GameObject[] carModels;
	public GameObject player;
	public float carSpeed;
	public int carGear;

	private GameUIController ui;
	public bool isStart;

	public AudioClip fuelSound;
	public GameObject endGame;
	public GameObject[] botsPrefabs;
	public List<WaypointCircuit> routes = new List<WaypointCircuit>();
	

	public UILabel scoreUI;
	public UILabel endScoreUI;
	
	private int bestscore;
	public int score;
	
	public UILabel timerLabel;
	public float timeToGameOver;
	private float timeInSeconds;
	private int seconds;
	private int minutes;
	

	void Awake () 
	{
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time stays frozen until Open sets it back to 1, so anything driven by physics or
		// deltaTime waits for car selection.
		Time.timeScale = 0;
	}

	// Use this for initialization
	void Start () 
	{
		ui = GameUIController.Instance;
		bestscore = PlayerPrefs.GetInt("BestScore",0);
		score = 0;
		timeInSeconds = timeToGameOver;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isStart)
		{
			UpdateTime();
			UpdateUI();
			UpdateSpeed();
			UpdateGear();
		}
	}
	
	void UpdateTime()
	{
		if (timeInSeconds > 0)
		{
			timeInSeconds -= Time.deltaTime;
		}
		else
		{
			GameOver();
		}
		
		// Example: 125.7 seconds left gives minutes 2 and seconds 5, shown as 02:05.
		seconds = (int)(timeInSeconds % 60);
		minutes = (int)(timeInSeconds / 60);
		timerLabel.text =  string.Format("{0:00}:{1:00}", minutes, seconds);
	}
	
	void UpdateUI()
	{
		scoreUI.text = score.ToString();
		endScoreUI.text = "SCORE: " + score.ToString();
	}
	
	public void Open(int index)
	{
		// index must be a valid position in carModels, and the same value is passed to
		// HorseController below.
		player = carModels[index];
		player.SetActive(true);
		carController = player.GetComponent<CarController>();
		scene3D.SetActive(true);
		isStart = true;
		ui.SelectSimpleControls();
		Time.timeScale = 1;
		
		HorseController.Instance.SetAnimatorByIndex(index);
	}
	
	public void Close()
	{
		scene3D.SetActive(false);
	}

	void UpdateSpeed()
	{
		// Speed comes from the first-person controller, while the gear below comes from the car
		// controller.
		carSpeed = FPS.speed;
		ui.UpdateSpeedometer(carSpeed);
	}

	void UpdateGear()
	{
		carGear = carController.GearNum;
		ui.UpdateGearLabel(carGear, carSpeed);
	}
	
	public void ShowBanner()
	{
		if (AdMob.Instance)
		{ 
			AdMob.Instance.ShowInterstitialBanner();
		}
	}

	public GameObject GetRandomBotPrefab()
	{
		// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
		// be picked, and an empty array throws.
		return botsPrefabs[Random.Range(0, botsPrefabs.Length)];
	}
	
	public void AddScore()
	{
		score++;
	}
	
	public void GameOver()
	{
		isStart = false;
		endGame.SetActive(true);
		SaveRecords();
		Time.timeScale = 0;
	}
	
	public void SaveRecords()
	{
		// bestscore is read only in Start, so saving does not update it during the same round.
		if ( score >= bestscore ) 
			PlayerPrefs.SetInt("BestScore", score);
	}
	
	
	
}
