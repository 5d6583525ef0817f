using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TruckCollision : MonoBehaviour {

    int Count = 0;
    public Text Dollr_Text;
    public AudioSource CoinSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Drum"))
        {
            // The coroutine hides the drum it is handed half a second after impact.
            StartCoroutine(DrumCall(other.gameObject));
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Coin"))
        {
            CoinSound.Play();
            other.gameObject.SetActive(false);
            // Each coin is worth 5, so three coins show 15.
            Count = Count + 5;
            Dollr_Text.text = Count.ToString();
        }
        if (other.gameObject.CompareTag("Water"))
        {
            UIManager_GP._instance.FailedFun();
        }
    }
    IEnumerator DrumCall(GameObject drum)
    {
        yield return new WaitForSeconds(0.5f);
        drum.SetActive(false);
        yield return null;
    }
}
