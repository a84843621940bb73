/*
 * Hides a waypoint marker's mesh at start unless BondGame's debugMode is on.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class Waypoint : MonoBehaviour
{
	void Start ()
	{
		if ( !BondGame.Instance.debugMode )
		{
			GetComponent<MeshRenderer>().enabled = false;
		}
	}

	void Update ()
	{

	}
}
