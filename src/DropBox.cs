using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropBox : MonoBehaviour {

	public bool isdrop;

	// Use this for initialization
	void Start () {
		

		
	}
	
	// Update is called once per frame
	void Update () {
		if (isdrop) {
			StartCoroutine (DropDown ());

		}
	}

	IEnumerator DropDown()
	{
		
		// Physics comes on 0.5 s after the truck's detector flags this box.
		yield return new WaitForSeconds (0.5f);
		GetComponent<Rigidbody> ().isKinematic = false;
	
		yield return null;
	}
}
