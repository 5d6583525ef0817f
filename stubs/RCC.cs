// Stand-ins for the car kit: the camera that follows the player's car, the AI driver that can be
// switched off, and the steering settings.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public static RCC_Camera _instance;
	public Transform playerCar;

	void Awake()
	{
		_instance = this;
	}
}

public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_Settings
{
	public static RCC_Settings instance = new RCC_Settings();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
