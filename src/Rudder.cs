using UnityEngine;

public class Rudder : MonoBehaviour
{
	public UI2DSprite rudder;
	public Transform wheelRotation;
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
		// The wheel turns by twice the steer angle with the sign flipped. Example: steer 15 gives
		// -30 degrees.
		Quaternion target = Quaternion.Euler(0,0, -2 * gs.carController.CurrentSteerAngle);
		// The fraction is Time.deltaTime * smooth. A value of 1 or more snaps straight to the
		// target.
		rudder.transform.rotation = Quaternion.Slerp(rudder.transform.rotation, target, Time.deltaTime * smooth);
	}
}
