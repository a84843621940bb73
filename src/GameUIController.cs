/*
 * Presents the driving HUD that BondGame updates each frame: a gear label, a distance label and a
 * speedometer needle, plus toggles between the simple and accelerometer control panels. Awake sets
 * the static Instance and starts the needle at the first speedometer angle.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour 
{
	public static GameUIController Instance;

	public GameObject controlsContainer;
	public GameObject accelerometerControls;
	public GameObject simpleControls;
	public UILabel gearLabel;
	public UILabel distanceLabel;
	public Transform speedometerSprite;
	private Vector3 speedometerRotation;
	public Vector2 speedometerAngles = new Vector2(132, -132);
	
	public float nStep = 0.5f;

	void Awake () 
	{
		Instance = this;
		speedometerRotation = new Vector3(0, 0, speedometerAngles.x);
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	public void UpdateGearLabel(int gearValue, float speedValue)
	{
		// Gears are shown 1-based. A speed below -nStep shows R, and a speed strictly between
		// -nStep and nStep shows P, so with nStep 0.5 a speed of 0.3 shows P while exactly 0.5
		// shows the gear.
		string val = (gearValue + 1).ToString();
		
		if ( speedValue < -nStep )
		{
			val = "R"; //Reverse
		}
		else if (speedValue < nStep && speedValue > -nStep)
		{
			val = "P"; //Park
		}
		
		gearLabel.text = val;
	}
	
	public void UpdateDistanceLabel(int value)
	{
		distanceLabel.text = value.ToString();
	}

	public void UpdateSpeedometer(float value)
	{
		// Each unit of speed turns the needle 10 degrees from x toward y. With the defaults 132
		// and -132, speed 10 gives 32, and speed 30 would give -168 but is clamped to -132.
		speedometerRotation.z = Mathf.Clamp(speedometerAngles.x - value * 10, speedometerAngles.y, speedometerAngles.x);
		
		speedometerSprite.localRotation = Quaternion.Euler(speedometerRotation);
	}
		
	public void OpenControlsChooser()
	{
		controlsContainer.SetActive(true);
	}
	
	public void CloseControlsChooser()
	{
		controlsContainer.SetActive(false);
	}
	
	public void SelectAcceleration()
	{
		simpleControls.SetActive(false);
		accelerometerControls.SetActive(true);
	}
	
	public void SelectSimpleControls()
	{
		simpleControls.SetActive(true);
		accelerometerControls.SetActive(false);
	}
}
