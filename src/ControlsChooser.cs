/*
 * Shows or hides a controls panel and records the player's choice of simple or accelerometer
 * steering in the shared GameSettings instance, which must exist before either Select method runs.
 */
using UnityEngine;

public enum ControlsType {Simple, Accelerometer} 

public class ControlsChooser : MonoBehaviour 
{
	public GameObject controlsContainer;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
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
		GameSettings.Instance.controlsType = ControlsType.Accelerometer;
	}
	
	public void SelectSimpleControls()
	{
		GameSettings.Instance.controlsType = ControlsType.Simple;
	}
}
