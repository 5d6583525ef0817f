/*
 * Runs the game end to end under xUnit: each test's constructor captures console output and calls
 * Program.Run with an empty reader, which resets prefs and the clock and lays out Splash, and the
 * test then drives it with the start's own text commands. Do splits a string on ';' and runs each
 * piece through Program.Command. Assertions read engine state directly (active objects by name,
 * components, PlayerPrefs, static fields) and look for logged lines in the captured output.
 * Because a scene change takes effect only at the end of a frame, each play is followed by a wait
 * before the level is checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test launches the game as the start does and drives it with the start's commands.
// One class, so the tests run one at a time over the engine's static state.
public class GameTests
{
	/// <summary>
	/// Captured so tests can look for logged lines such as ad calls and opened URLs.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// xUnit builds a new instance for each test, so every test starts from Splash with empty
		// prefs; TextReader.Null ends the input at once, so Run only launches.
		Program.Run(TextReader.Null);
	}

	static void Do(string commands)
	{
		foreach (var command in commands.Split(';'))
			Program.Command(command);
	}

	static bool On(string name)
	{
		// True only for an active object of that name, since Find skips inactive ones.
		return GameObject.Find(name) != null;
	}

	static T Get<T>(string name) where T : Component
	{
		// Throws a NullReferenceException when no active object has the name.
		return GameObject.Find(name).GetComponent<T>();
	}

	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// Splash
	[Fact]
	public void SplashLoadsTheAdsWithTrimmedIdsAndOpensNewMainAtSixSeconds()
	{
		// 3.9 s is 195 frames; the loading ad is asked for between 3.9 and 4.1 s, and New Main
		// opens between 5.9 and 6.1 s.
		Do("wait 3.9");
		Assert.Equal("test-AdmobInterstitialId", AdsManager.AdmobInterstitialId);
		Assert.Equal("test-FacebookNativeIdRight", NativeAdTest_Right.FacebookNativeIdRight);
		// The "\n" right after the ID shows that the spaces the host added were trimmed.
		Assert.Contains("InitUnityadd test-UnityId\n", output.ToString());
		Assert.DoesNotContain("ShowGameLoadingAds", output.ToString());
		Do("wait 0.2");
		Assert.Contains("ShowGameLoadingAds", output.ToString());
		Do("wait 1.8");
		Assert.Equal("Splash", Scene);
		Do("wait 0.2");
		Assert.Equal("New Main", Scene);
	}

	[Fact]
	public void SplashWithAdsRemovedLoadsNoAdAndOpensNewMainAtTwoSeconds()
	{
		// Splash was laid out in the constructor but no frame has run, so its scripts see this
		// pref when they first Awake and Start.
		PlayerPrefs.SetInt("Removeads", 1);
		Do("wait 1.9");
		Assert.Equal("Splash", Scene);
		Do("wait 0.2");
		Assert.Equal("New Main", Scene);
		// No line containing "Load" means no ad was loaded.
		Assert.DoesNotContain("Load", output.ToString());
	}

	// Level set-up
	[Fact]
	public void LevelSetUpShowsOnlyTheChosenLevelWithItsTruckSkyMusicAndScenery()
	{
		// Level 6 with truck 1; 0.1 s is five frames, enough for the scene change and the first
		// Awake, Start and Update.
		Do("play 6 1; wait 0.1");
		Assert.True(On("Level6"));
		Assert.False(On("Level5"));
		Assert.Equal(new Vector3(600, 0, 0), GameObject.Find("Truck1").transform.position);
		Assert.Same(GameObject.Find("Truck1").transform, RCC_Camera._instance.playerCar);
		Assert.Equal("Sky1", RenderSettings.skybox.name);
		Assert.Equal("Mode2", Get<AudioSource>("AudioManager").clip.name);
		Assert.True(On("Plane1") && On("Tarrin1") && On("Water1"));
		Assert.False(On("CoinBar") || On("Timer_Bar") || On("All Audio Sources") || On("Tarrin2"));
		// The builder placed CameraPoint6 at (650, 10, 0); the extra 0.2 comes from the game's
		// scripts.
		Assert.Equal(new Vector3(650, 10.2f, 0), GameManager._instance.Camera1.transform.position);
		Assert.False(GameManager._instance.Camera1.activeSelf);
		Assert.True(On("Checkpoint6.1"));
		Assert.False(On("Checkpoint6.2"));
		Assert.False(Get<AudioSource>("St_Sound").isPlaying);
	}

	// Timed levels
	[Fact]
	public void TimedLevelCountsDownAndFailsAtZero()
	{
		// Level 10 is timed: the label is read 0.5 s in, and the fail panel must appear between
		// 14.5 and 15.5 s.
		Do("play 10 0; wait 0.5");
		Assert.Equal("0 0 : 1 4", Get<Text>("m_timerLabel").text);
		Assert.True(On("Tarrin2"));
		Assert.False(On("Tarrin1") || On("Water1"));
		Do("wait 14");
		Assert.False(On("Fail_Panel"));
		Do("wait 1");
		Assert.True(On("Fail_Panel"));
		Assert.Equal("0 0 : 0 0", Get<Text>("m_timerLabel").text);
	}

	[Fact]
	public void FinishingATimedLevelStopsTheTimer()
	{
		// The label keeps its value although 16 s pass after the finish, longer than the
		// countdown.
		Do("play 12 0; wait 0.5; hit Truck0 Finish; wait 16");
		Assert.Equal("0 0 : 1 4", Get<Text>("m_timerLabel").text);
		Assert.True(On("Complete_Panel"));
	}

	// Race start
	[Fact]
	public void RaceHoldsTheTruckAndRivalsThroughTheCountdown()
	{
		Do("play 11 0; wait 0.5");
		Assert.True(Get<Rigidbody>("Truck0").isKinematic);
		Assert.False(Get<RCC_AICarController>("Rival1").enabled);
		Assert.True(Get<AudioSource>("St_Sound").isPlaying);
		Assert.True(On("All Audio Sources"));
		Assert.False(On("Tarrin1"));
		// One countdown text per second; a fifth second hides it and releases the truck and
		// rivals.
		foreach (var count in new[] { "3", "2", "1", "GO! " })
		{
			Do("wait 1");
			Assert.Equal(count, Get<Text>("RaceCountDown").text);
		}
		Do("wait 1");
		Assert.False(On("RaceCountDown"));
		Assert.False(Get<Rigidbody>("Truck0").isKinematic);
		Assert.True(Get<RCC_AICarController>("Rival2").enabled);
	}

	// Checkpoints
	[Fact]
	public void EachCheckpointHitShowsTheNextUntilTheLast()
	{
		Do("play 0 0; wait 0.1; hit Truck0 Checkpoint");
		Assert.False(On("Checkpoint0.1"));
		Assert.True(On("Checkpoint0.2"));
		Do("hit Truck0 Checkpoint; hit Truck0 Checkpoint");
		Assert.False(On("Checkpoint0.2"));
		Assert.True(On("Checkpoint0.3"));
	}

	// Finish
	[Fact]
	public void FinishCelebratesThenOpensTheCompletePanelWithThePoints()
	{
		// At 0.3 s after the finish the celebration runs while the panel waits; 5 s later level
		// 0's 100 points are shown and saved and Level1 is set to 1.
		Do("play 0 0; wait 0.1; hit Truck0 Finish; wait 0.3");
		Assert.True(Get<Rigidbody>("Truck0").isKinematic);
		Assert.Equal("Clap", Get<AudioSource>("AudioManager").clip.name);
		Assert.True(On("Camera1") && On("Particles0"));
		Assert.False(On("RCC_Camera") || On("Complete_Panel"));
		Do("wait 5");
		Assert.Equal("100", Get<Text>("CompletePointsText").text);
		Assert.Equal(100, PlayerPrefs.GetInt("Points"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
	}

	/// <summary>
	/// Each row gives the level played, its world pref, that pref before the finish and after;
	/// level 5 with Level2 at 3 leaves it at 3.
	/// </summary>
	[Theory]
	[InlineData(6, "Level2", 2, 3)]
	[InlineData(13, "Level3", 4, 5)]
	[InlineData(5, "Level2", 3, 3)]
	public void OnlyTheNewestLevelOfAWorldRaisesItsUnlockCount(int level, string world, int before, int after)
	{
		Do("play " + level + " 0; wait 0.1");
		PlayerPrefs.SetInt(world, before);
		Do("hit Truck0 Finish; wait 5.3");
		Assert.Equal(after, PlayerPrefs.GetInt(world));
	}

	// Drop boxes
	[Fact]
	public void DropBoxTurnsDynamicHalfASecondAfterTheTruckMeetsIt()
	{
		// The box is still kinematic 0.4 s after the hit and dynamic by 0.6 s.
		Do("play 0 0; wait 0.1; hit Truck0 Drop; wait 0.4");
		Assert.True(Get<Rigidbody>("DropBox0").isKinematic);
		Do("wait 0.2");
		Assert.False(Get<Rigidbody>("DropBox0").isKinematic);
	}

	// Coins, drums, water
	[Fact]
	public void CoinsCountDrumsVanishAndWaterFails()
	{
		// Each "hit" meets the first active Coin, so the second reaches Coin0.2 once the first is
		// hidden; two coins show "10".
		Do("play 0 0; wait 0.1; hit Truck0 Coin; hit Truck0 Coin");
		Assert.Equal("10", Get<Text>("Dollr_Text").text);
		Assert.False(On("Coin0.1") || On("Coin0.2"));
		Assert.True(Get<AudioSource>("CoinSound").isPlaying);
		Do("crash Truck0 Drum; wait 0.2");
		// Made by hand because "crash" meets only the first active Drum; the broadcast gives it
		// the same collision 0.2 s after the first.
		var second = new GameObject("Drum0.2") { tag = "Drum" };
		GameObject.Find("Truck0").BroadcastMessage("OnCollisionEnter", new Collision { gameObject = second });
		Do("wait 0.2");
		// Each drum vanishes between 0.4 and 0.6 s after its own crash.
		Assert.True(On("Drum0"));
		Do("wait 0.2");
		Assert.False(On("Drum0"));
		Assert.True(On("Drum0.2"));
		Do("wait 0.2");
		Assert.False(On("Drum0.2"));
		Assert.False(On("Fail_Panel"));
		Do("hit Truck0 Water");
		Assert.True(On("Fail_Panel"));
	}

	// Rivals and the first result
	[Fact]
	public void RivalAtTheFinishFailsAndAFinishAfterItCompletesNothing()
	{
		// A rival reaching the finish first fails the level, and the truck's later finish opens no
		// Complete_Panel.
		Do("play 11 0; wait 0.1; hit Rival1 Finish");
		Assert.True(On("Fail_Panel"));
		Do("hit Truck0 Finish; wait 5.3");
		Assert.False(On("Complete_Panel"));
	}

	[Fact]
	public void WaterAfterTheFinishOpensNoFailPanel()
	{
		// The finish comes first, so the later water hit opens no fail panel.
		Do("play 0 0; wait 0.1; hit Truck0 Finish; hit Truck0 Water; wait 5.3");
		Assert.False(On("Fail_Panel"));
		Assert.True(On("Complete_Panel"));
	}

	// Pause, Resume, Restart, Next, Home
	[Fact]
	public void PanelButtonsPauseResumeAndChangeScene()
	{
		// "tap" reaches every active script, so the method runs in whichever script of the scene
		// defines it.
		Do("play 0 0; wait 0.1; tap PauseFun");
		Assert.True(On("Pause_Panel"));
		Do("tap GamePlay Resume");
		Assert.False(On("Pause_Panel"));
		var before = GameManager._instance;
		Do("tap GamePlay Restart; wait 0.1");
		// Restart reloads GamePlay, which builds a new GameManager.
		Assert.NotSame(before, GameManager._instance);
		Do("tap NextFun; wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("IsNext"));
		Assert.Equal("New Main", Scene);
		Do("play 0 0; wait 0.1; tap GamePlay Home; wait 0.1");
		Assert.Equal("Splash", Scene);
	}

	// Camera switch
	[Fact]
	public void CameraSwitchStepsThroughThreeOneAtATime()
	{
		Do("play 0 0; wait 0.1");
		foreach (var expected in new[] { "Camera1", "Camera2", "Camera0" })
		{
			Do("tap CamSt");
			// After each tap exactly one camera is active, in the order 1, 2, 0.
			Assert.Equal(new[] { expected }, new[] { "Camera0", "Camera1", "Camera2" }.Where(On));
		}
	}

	// Sound
	[Fact]
	public void SoundOffAndOnPauseTheListenerAndSwapTheButtons()
	{
		Do("play 0 0; wait 0.1; tap SoundOff");
		Assert.True(AudioListener.pause);
		Assert.Equal(new[] { "SoundOff_btn" }, new[] { "Sound_btn", "SoundOff_btn" }.Where(On));
		Do("tap SoundOn");
		Assert.False(AudioListener.pause);
		Assert.Equal(new[] { "Sound_btn" }, new[] { "Sound_btn", "SoundOff_btn" }.Where(On));
	}

	// Steering control
	[Fact]
	public void SteeringToggleSwitchesTheWheelAndSavesTheChoice()
	{
		// Set before play so the scripts start with the accelerometer on.
		RCC_Settings.instance.useAccelerometerForSteering = true;
		Do("play 0 0; wait 0.1; tap ChangeCont");
		Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.False(RCC_Settings.instance.useAccelerometerForSteering);
		Assert.Equal(1, PlayerPrefs.GetInt("ChangeControl"));
		Do("tap ChangeCont");
		Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal(0, PlayerPrefs.GetInt("ChangeControl"));
	}

	// Rate us
	[Fact]
	public void RateUsOpensTheStorePage()
	{
		Do("play 0 0; wait 0.1; tap RateUsFun");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.truckgame", output.ToString());
	}

	// Pre-ad panel
	[Theory]
	[InlineData("Pause", "PauseSprite", "ShowLevelPauseCompleteQuitAds Pause")]
	[InlineData("Comp", "CompleteSprite", "ShowLevelPauseCompleteQuitAds levelcomplete")]
	[InlineData("Fail", "FailSprite", "ShowLevelFailedAds")]
	public void PreAdPanelShowsItsSpriteThenTheAdThenHides(string action, string sprite, string ad)
	{
		// The sprite shows within 0.2 s, the ad is asked for between 0.2 and 0.4 s, and the panel
		// is hidden by then.
		Do("play 0 0; wait 0.1; tap preAdPanel " + action + "; wait 0.2");
		Assert.Equal(sprite, Get<Image>("PreAdImage").sprite.name);
		Assert.DoesNotContain(ad, output.ToString());
		Do("wait 0.2");
		Assert.Contains(ad, output.ToString());
		Assert.False(On("PreAdPanel"));
		// The flags that ShowLevelPauseCompleteQuitAds and ShowLevelFailedAds set are all false
		// again by the end.
		Assert.False(AdsTypeAndDefaultSetting.isPause || AdsTypeAndDefaultSetting.islevelcomplete || AdsTypeAndDefaultSetting.islevelFailed);
	}
}
