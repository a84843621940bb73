/*
 * Picks one of two cameras once at start: a width/height ratio of 1.6 or more (1920x1080 is about
 * 1.78) enables the HD camera, and anything narrower, such as 4:3, enables the tablet camera.
 */
using UnityEngine;

public class CheckAspectRatio : MonoBehaviour {

	public GameObject CameraHD;
	public GameObject CameraTablet;
	
	private float aspectRatio;

	// Use this for initialization
	void Start () 
	{
		aspectRatio = (float)Screen.width / Screen.height;
		
		if (aspectRatio >= 1.6)
		{
			CameraHD.SetActive(true);
			CameraTablet.SetActive(false);
		}
		else
		{
			CameraHD.SetActive(false);
			CameraTablet.SetActive(true);
		}
	}
}
