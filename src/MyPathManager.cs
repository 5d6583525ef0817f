/*
 * Shows the current level's checkpoints one at a time and keeps the active one in Target. Awake
 * collects the children of CheckPointManage[level], hides them and shows the first. Detector calls
 * GoToNextCheckPoint on each checkpoint hit.
 */
using UnityEngine;

public class MyPathManager : MonoBehaviour {

	public static MyPathManager _instance;
	public Transform[] CheckPointManage;
	public Transform[] CkManagerChilds;
	public int count;
	public int count1;
	public int count2;
	public Transform Target;
	// Use this for initialization
	void Awake () {
		if (!_instance) {
			_instance = this;
		}
		count = 0;
		count1 = 0;
		 // The level index comes from PlayerPrefs, the same key GameManager reads.
		 count2 = PlayerPrefs.GetInt("level");
		CkManagerChilds = new Transform[CheckPointManage [count2].childCount];
		for (var i = 0; i < CheckPointManage [count2].childCount; i++) 
		{
			CkManagerChilds[i] = CheckPointManage[count2].GetChild(i);
			CkManagerChilds [i].gameObject.SetActive (false);
			count1++;
		}
		// Needs at least one child checkpoint; an empty group throws here.
		CkManagerChilds[0].gameObject.SetActive(true);
		Target = CkManagerChilds[count];
	
	}

	public Transform GoToNextCheckPoint()
	{

		// With three children count goes 0→1→2. Once count equals count1 − 1, nothing changes and
		// the last Target is returned again.
		if (count1-1 != count) 
		{
			CkManagerChilds[count].gameObject.SetActive (false);
			count++;
			CkManagerChilds[count].gameObject.SetActive (true);
			Target = CkManagerChilds[count];
		}
		return Target;
	}
	
}
