using UnityEngine;

public class OtherTruckDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other)
	{

		// A rival truck reaching the finish fails the level for the player.
		if (other.gameObject.CompareTag ("Finish")) 
		{
			UIManager_GP._instance.FailedFun ();

		}

	}
}
