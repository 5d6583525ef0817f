/*
 * Sets up a level at scene start from the saved level and truck numbers. It picks the skybox,
 * music, terrain and water variants, enables only that level's root object, places the chosen
 * truck at the level's start point and parks the hidden finish camera. On levels 10, 12 and 14 a
 * countdown runs, and reaching zero reports failure through UIManager_GP. Level 11 runs a 3-2-1
 * race start that holds the truck and rival AI. Other scripts reach it through the static
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager _instance = null;
	public GameObject[] Startingpoint;
	public GameObject[] levels;
	public int levelno;

	public GameObject[] Trucks;
	public GameObject Truck;
	public int Truckno;

	public Text  RaceCountDown;
	public GameObject[] level11Player;
	public GameObject[] Particles;
	public GameObject Tarrin2;
	public GameObject Tarrin1;
	public GameObject Water1;
	public GameObject Water2;
	public GameObject Plane1;
	public Material[] Sky_Boxes;
	public GameObject[] Camera_Location;
	public GameObject Camera1;
	public static int num;
	public AudioManager Ralvolin;

	//Timer
	public GameObject CoinBar;
	public Text m_timerLabel;
	/// <summary>
	/// Default of one minute; the timed levels overwrite it in Start.
	/// </summary>
	int m_startingMinutes = 1;
	public int[] s_minutes;
	public int[] s_second;
	int m_seconds;
	float m_leftTime;
	public static bool m_startTimer;
	public GameObject Timer_Bar;
	public AudioSource St_Sound;
	// Use this for initialization
	void Start () 
	{
		
		// Update's timer uses Time.deltaTime, which is scaled, so normal speed is forced on load.
		Time.timeScale = 1;
		if (!_instance) 
		{
			_instance = this;
		}

		// A missing key reads as 0, giving level 0 and truck 0.
		levelno = PlayerPrefs.GetInt ("level");
		Truckno = PlayerPrefs.GetInt ("TruckNo");

		// Truckno indexes Trucks directly, so it must be below Trucks.Length.
		RCC_Camera._instance.playerCar = Trucks[Truckno].transform;
		// Skyboxes come in bands of five levels: 0–4 use index 0, 5–9 use 1 and 10–14 use 2. Any
		// other level leaves the scene's skybox unchanged.
		if (levelno == 0 || levelno == 1 || levelno == 2 || levelno == 3 || levelno == 4)
		{
			Skybox_fun(0);
		}
		if (levelno == 5 || levelno == 6 || levelno == 7 || levelno == 8 || levelno == 9)
		{
			Skybox_fun(1);
		}
		if (levelno == 10 || levelno == 11 || levelno == 12 || levelno == 13 || levelno == 14)
		{
			Skybox_fun(2);
		}



		// 0 minutes and 15 seconds give GetInitialTime() = 0 × 60 + 15 = 15 seconds.
		if (levelno== 10)
		{
			
			m_startingMinutes = 0;
			m_seconds = 15;
			m_leftTime = GetInitialTime ();
			m_startTimer = true;
		}
		if (levelno == 12)
		{
		
			m_startingMinutes = 0;
			m_seconds = 15;
			m_leftTime = GetInitialTime ();
			m_startTimer = true;
		}
		if (levelno == 14)
		{
		
			m_startingMinutes = 0;
			m_seconds = 40;
			m_leftTime = GetInitialTime ();
			m_startTimer = true;
		}

		num = levelno;
		// Mode music plays only for levels 0–9; levels 10–14 get no mode clip here.
		if (levelno == 0 || levelno == 1 || levelno == 2 || levelno == 3 ||  levelno == 4) 
		{
			Ralvolin.playModeOne();
		}
		if (levelno == 5 || levelno == 6 || levelno == 7 || levelno == 8 ||  levelno == 9) 
		{
			Ralvolin.playModeTwo();
		}


		if (levelno == 0 || levelno == 1 ) 
		{
			CoinBar.SetActive (true);
		}

		if (levelno == 10 || levelno == 12 || levelno == 14) 
		{
			Timer_Bar.SetActive (true);
		}
		if (levelno == 11) 
		{
			St_Sound.Play();
		}
		else
		{
			St_Sound.Stop();
		}
		if (levelno == 11) 
		{
			Tarrin1.SetActive (false);
		}
		// These levels swap the first terrain for the second and hide the first water.
		if (levelno == 10 || levelno==12 || levelno == 13 || levelno == 14) 
		{
			Tarrin2.SetActive (true);
			Tarrin1.SetActive (false);
			Water1.SetActive (false);
		}
		if (levelno == 14)
		{
			Water2.SetActive(true);
		}
		if (levelno == 5 || levelno == 6 || levelno == 7 || levelno == 8 ||  levelno == 9) 
		{
			Plane1.SetActive (true);
		}


		Truck = Trucks [Truckno];

		// Only the object at index levelno stays active. Startingpoint and Camera_Location are
		// indexed the same way.
		for (int i = 0; i < levels.Length; i++)
		{

			if (i==levelno)
			{
				levels [i].SetActive (true);
			}
			else
			{
				levels [i].SetActive (false);
			}
		}
		Truck.transform.position = Startingpoint [levelno].transform.position;
		Truck.transform.rotation = Startingpoint [levelno].transform.rotation;
		Truck.SetActive (true);

		if (levelno == 11) 
		{
			StartCoroutine (WaitDelay ());
		}



		for (int i = 0; i < Camera_Location.Length; i++) 
		{

			if (i==levelno)
			{
				// Lifted 0.2 units above the marker, then hidden until Detector's finish sequence
				// turns it on.
				Camera1.transform.position =  new Vector3 (Camera_Location [i].transform.position.x, Camera_Location [i].transform.position.y+0.2f, Camera_Location [i].transform.position.z);
				Camera1.transform.rotation = Camera_Location [i].transform.rotation;
				Camera1.SetActive (false);
			}

		}


		if (levelno == 10 || levelno == 11 || levelno == 12 || levelno == 13 || levelno == 14) {

			// GameObject.Find returns only active objects, so this needs the audio group to be
			// active when the scene loads.
			GameObject.Find ("All Audio Sources").SetActive (true);

		}
		else
		{
			GameObject.Find ("All Audio Sources").SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// For example, with m_leftTime at 75.4 the label shows minutes 1 and seconds 15. The "0 0"
		// format puts a space between the digits, giving "0 1 : 1 5".
		if(m_startTimer == true )
		{
			if (m_leftTime > 0 )
			{
				m_leftTime -= Time.deltaTime;
				m_startingMinutes = GetLeftMinutes ();
				m_seconds = GetLeftSeconds ();
		
				// When a frame takes the time to zero or below, the label is zeroed and the timer
				// stopped, so FailedFun is called only once.
				if (m_leftTime > 0)
				{
					m_timerLabel.text = m_startingMinutes.ToString ("0 0") + " : " + m_seconds.ToString ("0 0");
				}
				else
				{
					 
					m_timerLabel.text = "0 0 : 0 0";
					m_startTimer = false;
					UIManager_GP._instance.FailedFun ();

				}
			}
		}
	}
		
	float GetInitialTime()
	{
		// Converts the minutes and seconds set in Start into a total count of seconds.
		return m_startingMinutes * 60f + m_seconds;
	}
	int GetLeftMinutes()
	{
		return Mathf.FloorToInt (m_leftTime / 60);
	}
	int GetLeftSeconds()
	{
		// Seconds within the current minute, e.g. 75.4 % 60 = 15.4, floored to 15.
		return Mathf.FloorToInt (m_leftTime % 60);
	}
		
	/// <summary>
	/// Uses realtime waits, so the countdown ignores Time.timeScale. The truck and rivals are held
	/// for the whole five-second sequence and released after "GO!" clears.
	/// </summary>
	IEnumerator  WaitDelay()
	{
		if (levelno == 11) 
		{
			Truck.GetComponent<Rigidbody> ().isKinematic = true;
			foreach (var rival in level11Player) 
			{
				rival.GetComponent<RCC_AICarController> ().enabled = false;
			}
			yield return new WaitForSecondsRealtime (1);
			RaceCountDown.gameObject.SetActive (true);
			RaceCountDown.text = ("3");

			yield return new WaitForSecondsRealtime (1);
			RaceCountDown.text = ("2");

			yield return new WaitForSecondsRealtime (1);
			RaceCountDown.text = ("1");

			yield return new WaitForSecondsRealtime (1);
			RaceCountDown.text = ("GO! ");
			
			yield return new WaitForSecondsRealtime (1);
			RaceCountDown.text=(string.Empty);
			RaceCountDown.gameObject.SetActive(false);
			Truck.GetComponent<Rigidbody> ().isKinematic = false;
			foreach (var rival in level11Player) 
			{
				rival.GetComponent<RCC_AICarController> ().enabled = true;
			}
			yield return null;
		}
	
	}

	public void StartParticles()
	{
		// Particles is indexed by level number, like levels.
		Particles[levelno].SetActive (true);
	}

	void  Skybox_fun(int index)
	{
		RenderSettings.skybox = Sky_Boxes[index];
	}

	/// <summary>
	/// Toggles the stored control flag. When it is 0 (or missing), steering-wheel control is turned
	/// on and 1 is stored. Otherwise both accelerometer and wheel steering are turned off and 0 is
	/// stored.
	/// </summary>
	public void ChangeCont()
	{
		if ( PlayerPrefs.GetInt("ChangeControl")==0 )
		{
			RCC_Settings.instance.useAccelerometerForSteering = false;
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			PlayerPrefs.SetInt("ChangeControl",1);
		}
		else 
		{
			print("yes");
			RCC_Settings.instance.useAccelerometerForSteering = false;
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			PlayerPrefs.SetInt("ChangeControl",0);
		}

	}


	
}
