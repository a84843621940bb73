/*
 * Eases a UI steering sprite toward the car's steer angle, scaled by -2 and divided by
 * factorRotation, with Slerp weighted by deltaTime times smooth.
 */
using UnityEngine;

public class RudderMoto : MonoBehaviour
{
	public UI2DSprite rudderMoto;
	public GameObject cameraForRotation;
	public float factorRotation;
	public float smooth;
	BondGame gs;
    
	// Use this for initialization
	void Start ()
	{
		gs = BondGame.Instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Example: a steer angle of 15 with factorRotation 2 targets -15 degrees.
		Quaternion target = Quaternion.Euler(0,0, -2 * gs.carController.CurrentSteerAngle / factorRotation);
		
		rudderMoto.transform.rotation = Quaternion.Slerp(rudderMoto.transform.rotation, target, Time.deltaTime * smooth);
	}
}
