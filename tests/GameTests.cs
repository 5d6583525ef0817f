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
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		Program.Run(TextReader.Null);
	}

	static void Do(string commands)
	{
		foreach (var command in commands.Split(';'))
			Program.Command(command);
	}

	static bool On(string name)
	{
		return GameObject.Find(name) != null;
	}

	static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// 1. Splash
	[Fact]
	public void SplashLoadsTheAdsWithTrimmedIdsAndOpensNewMainAtSixSeconds()
	{
		Do("wait 3.9");
		Assert.Equal("test-AdmobInterstitialId", AdsManager.AdmobInterstitialId);
		Assert.Equal("test-FacebookNativeIdRight", NativeAdTest_Right.FacebookNativeIdRight);
		Assert.Contains("InitUnityadd test-UnityId\n", output.ToString());
		Assert.DoesNotContain("ShowGameLoadingAds", output.ToString());
		Do("wait 0.2");
		Assert.Contains("ShowGameLoadingAds", output.ToString());
		Do("wait 1.8");
		Assert.Equal("Splash", Scene);
		Do("wait 0.2");
		Assert.Equal("New Main", Scene);
	}
}
