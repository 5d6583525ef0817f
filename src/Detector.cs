/*
 * Reacts to trigger volumes that the player's vehicle enters: drop zones release a box,
 * checkpoints advance the path manager, and the finish runs a delayed completion sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detector : MonoBehaviour {

	GameObject Box;
	Transform trans;
	public GameObject RCC_Cam;
	// Use this for initialization
	void Start () {
		// MyPathManager assigns Target in Awake, so it is already set when this Start reads it.
		trans = MyPathManager._instance.Target;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Drop"))
		{
			
			other.GetComponent<DropBox>().isdrop=true;
		}
		if (other.gameObject.CompareTag ("Finish")) 
		{
			// Only levels 10, 12 and 14 run the countdown; stopping it here keeps
			// GameManager.Update from reporting a failure after the finish.
			if (GameManager._instance.levelno ==10 || GameManager._instance.levelno==12 || GameManager._instance.levelno==14)
			{
				GameManager.m_startTimer=false;
			}
			StartCoroutine (DelayCall ());
		}

		if (other.gameObject.CompareTag ("Checkpoint")) 
		{
			trans = MyPathManager._instance.GoToNextCheckPoint ();

		}

	}

	IEnumerator DelayCall()
	{
		UIManager_GP._instance.IsComp = true;
		yield return new WaitForSeconds(0.2f);
		// Freezes the parent vehicle's body so it stops at the line.
		transform.parent.GetComponent<Rigidbody> ().isKinematic = true;
		 AudioManager._instance.playClap();
		GameManager._instance.Camera1.SetActive(true);
		RCC_Cam.SetActive(false);
		GameManager._instance.StartParticles();
		// The finish camera and particles play for five seconds before the completion screen
		// appears.
		yield return new WaitForSeconds(5);
		UIManager_GP._instance.CompleteFun ();
	
		yield return null;
	}
}
