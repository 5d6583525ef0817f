// The start: launches the game on the Unity stand-in, builds the scenes of the build list in code
// as loading a saved scene would (blank placeholders for art), and does the host's part for the
// commands read from standard input: play, wait, hit, crash, tap and show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hosts the game in a console: Run launches the Player with a builder for each scene, and Command
/// turns one text line into the calls that Unity's physics, buttons and menu would make.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Run(Console.In);
	}

	/// <summary>
	/// Launch clears the prefs, resets the clock and lays out scene 0 at once, so every call starts
	/// from a fresh Splash; then each input line runs as one command until the reader returns null.
	/// </summary>
	public static void Run(TextReader input)
	{
		// The array order fixes the build indices: Splash 0, New Main 1, GamePlay 2; Player.Load
		// hands each name to Build.
		Player.Launch(new[] { "Splash", "New Main", "GamePlay" }, Build);
		string line;
		while ((line = input.ReadLine()) != null)
			Command(line);
	}

	public static void Command(string line)
	{
		// Text after '#' is dropped, so "wait 1 # settle" runs as "wait 1"; blank or comment-only
		// lines do nothing and are not echoed.
		line = line.Split('#')[0].Trim();
		if (line.Length == 0)
			return;
		Console.WriteLine("> " + line);
		// A missing argument or a non-number makes the indexing or Parse throw, and nothing here
		// catches it.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
		case "play":
			// What the main menu does.
			PlayerPrefs.SetInt("level", int.Parse(words[1]));
			PlayerPrefs.SetInt("TruckNo", int.Parse(words[2]));
			// LoadScene only records the index and the scene changes at the end of the next frame,
			// so a "play" must be followed by a "wait" before the level exists.
			SceneManager.LoadScene("GamePlay");
			break;
		case "wait":
			// Invariant culture keeps "0.5" meaning half a second under any locale. Player.Run
			// turns seconds into 0.02 s frames with Math.Round: 0.5 gives 25 frames, while 0.01
			// gives 0.5, which rounds to even, 0, so no frame runs.
			Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "hit":
		case "crash":
			// Physics: the object's trigger or body meets the first active object with the tag.
			var self = GameObject.Find(words[1]);
			// Objects are searched in creation order and inactive ones are skipped, so once a
			// script hides the first checkpoint the next "hit" meets the following one.
			var other = Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(words[2]));
			// The implicit bool is false for null and for objects destroyed by a scene load.
			if (!self || !other)
				Console.WriteLine("nothing active to meet");
			else if (words[0] == "hit")
				self.BroadcastMessage("OnTriggerEnter", other.GetComponent<Collider>());
			else
				self.BroadcastMessage("OnCollisionEnter", new Collision { gameObject = other });
			break;
		case "tap":
			// A UI button: the script of the scene that has the method.
			foreach (var o in Player.objects.Where(o => o.activeInHierarchy).ToList())
				o.SendMessage(words[1], words.Length > 2 ? words[2] : null);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// One line per active object with only what differs from a default (position off the origin,
	/// text, playing clip, body kind, sprite, disabled scripts, followed car), then the global
	/// render, audio, steering and pref values.
	/// </summary>
	static void Show()
	{
		foreach (var o in Player.objects.Where(o => o.activeInHierarchy))
		{
			var line = o.name;
			// new Vector3() is (0, 0, 0), and the struct's default Equals compares the three
			// fields.
			if (!o.transform.position.Equals(new Vector3()))
				line += " at " + o.transform.position;
			var text = o.GetComponent<Text>();
			if (text)
				line += " text \"" + text.text + "\"";
			var source = o.GetComponent<AudioSource>();
			if (source && source.isPlaying)
				line += " playing " + source.clip?.name;
			var body = o.GetComponent<Rigidbody>();
			if (body)
				line += body.isKinematic ? " kinematic" : " dynamic";
			var image = o.GetComponent<Image>();
			if (image)
				line += " sprite " + image.sprite?.name;
			foreach (var script in o.components.OfType<MonoBehaviour>())
				if (!script.enabled)
					line += " " + script.GetType().Name + " disabled";
			var follower = o.GetComponent<RCC_Camera>();
			if (follower)
				line += " follows " + follower.playerCar?.gameObject.name;
			Console.WriteLine(line);
		}
		Console.WriteLine("skybox " + RenderSettings.skybox?.name + ", AudioListener.pause " + AudioListener.pause);
		Console.WriteLine("steering: accelerometer " + RCC_Settings.instance.useAccelerometerForSteering + ", wheel " + RCC_Settings.instance.useSteeringWheelForSteering);
		// The prefs come out sorted by key because they sit in a SortedDictionary.
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.ints.Select(p => p.Key + " " + p.Value)));
	}

	/// <summary>
	/// Called by Player.Load with the scene's name after the old objects are gone; New Main gets no
	/// objects at all.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "Splash")
		{
			// The ad IDs a saved scene holds, placeholders with the spaces that Trim takes off.
			var ads = new GameObject("AdInitialization").AddComponent<AdInitialization>();
			// Every non-public instance string field of AdInitialization gets its own name wrapped
			// in spaces, so a field UnityId holds " test-UnityId " and the tests can see whether
			// the scripts trim it.
			foreach (var field in typeof(AdInitialization).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (field.FieldType == typeof(string))
					field.SetValue(ads, " test-" + field.Name + " ");
		}
		else if (scene == "GamePlay")
			BuildGamePlay();
		// Player.Load sets the scene index before calling Build, so this prints the scene being
		// laid out, e.g. "loaded scene 2 GamePlay".
		Console.WriteLine("loaded scene " + SceneManager.GetActiveScene().buildIndex + " " + scene);
	}

	/// <summary>
	/// The GameObject constructor registers the object in Player.objects. Its own flag is not
	/// enough to be seen: activeInHierarchy is false under an inactive parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name);
		o.tag = tag;
		o.SetActive(active);
		if (parent)
			o.transform.SetParent(parent.transform);
		return o;
	}

	/// <summary>
	/// The Collider is what "hit" hands to OnTriggerEnter as the other object.
	/// </summary>
	static GameObject Touchable(string name, GameObject parent, string tag)
	{
		var o = Make(name, parent, true, tag);
		o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// An empty asset that carries only a name, which Show and the tests compare.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}

	static void BuildGamePlay()
	{
		var manager = Make("GameManager");
		var game = manager.AddComponent<GameManager>();
		var path = manager.AddComponent<MyPathManager>();
		game.levels = new GameObject[15];
		game.Startingpoint = new GameObject[15];
		game.Camera_Location = new GameObject[15];
		game.Particles = new GameObject[15];
		path.CheckPointManage = new Transform[15];
		// Level l uses index l in every array, so GameManager and MyPathManager agree on a level;
		// for level 6 the start is at (600, 0, 0) and the camera point at (650, 10, 0).
		for (int l = 0; l < 15; l++)
		{
			var level = game.levels[l] = Make("Level" + l);
			game.Startingpoint[l] = Make("Start" + l, level);
			game.Startingpoint[l].transform.position = new Vector3(100 * l, 0, 0);
			game.Camera_Location[l] = Make("CameraPoint" + l, level);
			game.Camera_Location[l].transform.position = new Vector3(100 * l + 50, 10, 0);
			game.Particles[l] = Make("Particles" + l, level, false);
			var checkpoints = Make("Checkpoints" + l, level);
			// The path manager gets the parent, whose children are the three checkpoints in the
			// order 1, 2, 3.
			path.CheckPointManage[l] = checkpoints.transform;
			for (int c = 1; c <= 3; c++)
				Touchable("Checkpoint" + l + "." + c, checkpoints, "Checkpoint");
			Touchable("Finish" + l, level, "Finish");
			Touchable("Coin" + l + ".1", level, "Coin");
			Touchable("Coin" + l + ".2", level, "Coin");
			Touchable("Drum" + l, level, "Drum");
			Touchable("Water" + l, level, "Water");
			var box = Touchable("DropBox" + l, level, "Drop");
			box.AddComponent<DropBox>();
			box.AddComponent<Rigidbody>().isKinematic = true;
		}
		// The two rivals exist only under Level11, so they are active only while that level's
		// object is.
		game.level11Player = new GameObject[2];
		for (int r = 0; r < 2; r++)
		{
			var rival = game.level11Player[r] = Make("Rival" + (r + 1), game.levels[11]);
			rival.AddComponent<RCC_AICarController>();
			rival.AddComponent<OtherTruckDetector>();
			rival.AddComponent<Rigidbody>();
		}

		// Two objects are named Camera1, this one and the inactive ui.camera[1]; Find returns this
		// one when it is active, since it was made first.
		game.Camera1 = Make("Camera1");
		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<UIManager_GP>();
		ui.camera = new[] { Make("Camera0"), Make("Camera1", null, false), Make("Camera2", null, false) };
		var rccCamera = Make("RCC_Camera");
		rccCamera.AddComponent<RCC_Camera>();

		game.Tarrin1 = Make("Tarrin1");
		game.Water1 = Make("Water1");
		game.Tarrin2 = Make("Tarrin2", null, false);
		game.Water2 = Make("Water2", null, false);
		game.Plane1 = Make("Plane1", null, false);
		Make("All Audio Sources");
		var audio = Make("AudioManager");
		// game.Ralvolin and music are the same AudioManager, and its AudioSource sits on the same
		// object, so Show reports the clip it plays.
		var music = game.Ralvolin = audio.AddComponent<AudioManager>();
		music.audiosource = audio.AddComponent<AudioSource>();
		music.Mode1 = Asset<AudioClip>("Mode1");
		music.Mode2 = Asset<AudioClip>("Mode2");
		music.Mode3 = Asset<AudioClip>("Mode3");
		music.ClapClip = Asset<AudioClip>("Clap");
		game.St_Sound = Make("St_Sound").AddComponent<AudioSource>();
		game.St_Sound.clip = Asset<AudioClip>("St_Sound");
		var coinSound = Make("CoinSound").AddComponent<AudioSource>();
		coinSound.clip = Asset<AudioClip>("CoinSound");
		game.Sky_Boxes = new[] { Asset<Material>("Sky0"), Asset<Material>("Sky1"), Asset<Material>("Sky2") };

		ui.Pause_Panel = Make("Pause_Panel", canvas, false);
		ui.Fail_Panel = Make("Fail_Panel", canvas, false);
		ui.Complete_Panel = Make("Complete_Panel", canvas, false);
		// Under the inactive Complete_Panel, so hidden until the panel is shown.
		ui.CompletePointsText = Make("CompletePointsText", ui.Complete_Panel).AddComponent<Text>();
		// Points by level index: 100, 200, up to 1500, so level 0 is worth 100.
		ui.CompletePoints = Enumerable.Range(1, 15).Select(n => 100 * n).ToArray();
		ui.Sound_btn = Make("Sound_btn", canvas).AddComponent<Button>();
		ui.SoundOff_btn = Make("SoundOff_btn", canvas, false).AddComponent<Button>();
		ui.PreAdPanel = Make("PreAdPanel", canvas, false);
		Make("PreAdImage", ui.PreAdPanel).AddComponent<Image>();
		ui.pauseSprite = Asset<Sprite>("PauseSprite");
		ui.CompleteSprite = Asset<Sprite>("CompleteSprite");
		ui.FailSprite = Asset<Sprite>("FailSprite");
		game.RaceCountDown = Make("RaceCountDown", canvas, false).AddComponent<Text>();
		game.CoinBar = Make("CoinBar", canvas, false);
		// The one coin text, handed to both trucks' TruckCollision below.
		var dollars = Make("Dollr_Text", game.CoinBar).AddComponent<Text>();
		game.Timer_Bar = Make("Timer_Bar", canvas, false);
		game.m_timerLabel = Make("m_timerLabel", game.Timer_Bar).AddComponent<Text>();

		game.Trucks = new GameObject[2];
		for (int t = 0; t < 2; t++)
		{
			// Both trucks start inactive; each gets a child Detector, so a broadcast to the truck
			// reaches it too.
			var truck = game.Trucks[t] = Make("Truck" + t, null, false);
			truck.AddComponent<Rigidbody>();
			var collision = truck.AddComponent<TruckCollision>();
			collision.Dollr_Text = dollars;
			collision.CoinSound = coinSound;
			Make("Detector" + t, truck).AddComponent<Detector>().RCC_Cam = rccCamera;
		}
	}
}
