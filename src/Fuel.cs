/*
 * Makes a pickup bob between heights 0.5 and 1.0 while it spins. When an object tagged Player
 * enters its trigger, it adds a point, plays the pickup sound, starts its spawner's respawn timer
 * and hides itself.
 */
using UnityEngine;

public class Fuel : MonoBehaviour 
{
	BondGame gs;
	public FuelSpawn FS;
	public float speed;
	Vector3 direction; 

	// Use this for initialization
	void Start () 
	{
		gs = BondGame.Instance;
		direction = Vector3.up;
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( transform.position.y <= 0.5f )
		{
			direction = Vector3.up;
		}
		else if ( transform.position.y >= 1.0f )
		{
			direction = Vector3.down;
		}
		
		transform.Translate(direction * Time.deltaTime * speed);
		transform.Rotate(Vector3.up, 100 * Time.deltaTime * speed);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if ( col.CompareTag("Player") )
		{
			gs.AddScore();
			
			BondAudioPlayer.Instance.PlaySound(gs.fuelSound);
			FS.SetTimer();
			gameObject.SetActive(false);
		}
	}
}
