/*
 * Plays one of three mode music clips or a clap through one shared AudioSource; other scripts
 * reach it through the static instance, which keeps the first registered manager.
 */
using UnityEngine;
using DG.Tweening;

public class AudioManager : MonoBehaviour {

	public AudioClip Mode1;
	public AudioClip Mode2;
	public AudioClip Mode3;
	public AudioClip ClapClip;
	public static AudioManager _instance;
	public AudioSource audiosource;
	void Start () {

		if (!_instance) {
			_instance = this;
		}
	}
	
	void Update () {

	}

	public void playModeOne()
	{

		audiosource.clip = Mode1;
		audiosource.Play();

	}
	public void playModeTwo()
	{

		audiosource.clip = Mode2;
		audiosource.Play();
		
	}
	public void playModeThree()
	{

		audiosource.clip = Mode3;
		audiosource.Play();
		
	}
	public void playClap()
	{


		// The clap swaps the clip on the same source, so it cuts off whatever music was playing.
		audiosource.clip = ClapClip;
		audiosource.Play();
		
	}

	public void stopMusic()
	{
		audiosource.Stop();
	}
}
