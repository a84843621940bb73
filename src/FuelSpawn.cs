/*
 * After SetTimer marks the pickup as taken, counts down timeToRespawn and then reactivates
 * fuelModel; while isSpawn is true, the timer stays idle.
 */
using UnityEngine;

public class FuelSpawn : MonoBehaviour 
{
	public GameObject fuelModel;
	public float timeToRespawn;
	public float respawnTimer;
	public bool isSpawn;

	// Use this for initialization
	void Start () 
	{
		isSpawn = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!isSpawn)
		{
			UpdateTimer();
		}
	}
	
	void UpdateTimer()
	{
		if (respawnTimer > 0)
		{
			respawnTimer -= Time.deltaTime;
		}
		else
		{
			isSpawn = true;
			fuelModel.SetActive(true);
		}
	}
	
	public void SetTimer()
	{
		respawnTimer = timeToRespawn;
		isSpawn = false;
	}
}
