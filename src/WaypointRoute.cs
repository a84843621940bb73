/*
 * Keeps up to itemPerRoute bots on this route. Each frame, when no delay is running and fewer bots
 * exist than the limit, it spawns a random bot prefab at a random spawn point, assigns this
 * object's WaypointCircuit when present, and starts an itemSpawnDelay pause. RemoveItem drops a
 * bot from the list and destroys it, which frees a slot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Utility;

public class WaypointRoute : MonoBehaviour
{
	public static WaypointRoute Instance;

    public Transform[] spawnPoints;


    public int itemPerRoute = 3;
    public float itemSpawnDelay = 5f;
    public List<GameObject> itemList = new List<GameObject>();

    private bool startTimer;
    private float currentTimer;
    private WaypointCircuit currentCircuit;
	private BondGame gs;
    

	void Awake ()
	{
		Instance = this;
	    currentCircuit = GetComponent<WaypointCircuit>();
	}

    void Start() 
    {
        gs = BondGame.Instance;
    }

	void Update () 
    {
		UpdateDelayTimer();
		CheckForSpawn();
    }

	void UpdateDelayTimer()
    {
        if (startTimer)
        {
            currentTimer += Time.deltaTime;
            // Example with the defaults: three bots appear about five seconds apart, and after one
            // is removed, a replacement spawns on the next frame if no delay is running.
            if (currentTimer >= itemSpawnDelay)
            {
                currentTimer = 0f;
                startTimer = false;
            }
        }
    }

    void CheckForSpawn()
    {
        if (!startTimer && itemList.Count < itemPerRoute)
        {
            SpawnItem();
        }
    }

    void SpawnItem()
    {
		Transform spawnPos = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
		
		GameObject it = Instantiate(gs.GetRandomBotPrefab(), spawnPos.position, spawnPos.rotation) as GameObject;
		
		if (currentCircuit)
		{
			// The bot prefab needs a WaypointProgressTracker, or GetComponent returns null and
			// this call throws.
			it.GetComponent<WaypointProgressTracker>().SetCircuit(currentCircuit);
		}
		
		itemList.Add(it);
		startTimer = true;
	}
	
	public void RemoveItem(GameObject item)
    {
		itemList.Remove(item);
		Destroy(item);
	}
}
