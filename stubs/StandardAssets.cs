// Stand-in for the parts of Unity's Standard Assets the game uses. Vehicle physics is not
// rebuilt: the host sets the steer angle, gear and speed as a driver's input would.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public float CurrentSteerAngle;
		public int GearNum;
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour
	{
		public float speed;
	}
}

namespace UnityStandardAssets.Utility
{
	public class WaypointCircuit : MonoBehaviour
	{
	}

	public class WaypointProgressTracker : MonoBehaviour
	{
		public WaypointCircuit circuit;

		public void SetCircuit(WaypointCircuit newCircuit)
		{
			circuit = newCircuit;
		}
	}
}
