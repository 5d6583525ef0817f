// Stand-in for the Unity player: the frame loop over the objects of the loaded scene, coroutines,
// and the scenes of the build list, which the hosting program lays out as a saved scene would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Player
	{
		public const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string[] buildList;
		internal static int scene, next = -1;
		static Action<string> layOut;
		static List<Routine> routines = new List<Routine>();
		static double time, unscaledTime;
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public Func<bool> due;
		}

		// A fresh player: empty prefs, clock at zero, then scene 0.
		public static void Launch(string[] scenes, Action<string> build)
		{
			buildList = scenes;
			layOut = build;
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			time = unscaledTime = 0;
			AudioListener.pause = false;
			RenderSettings.skybox = null;
			Load(0);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		static void Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			// All Awakes, then Start, then Update, then the coroutines and Invokes that are due.
			foreach (var script in Scripts())
				if (!script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake", null);
				}
			foreach (var script in Scripts())
				if (script.enabled && !script.started)
				{
					script.started = true;
					Call(script, "Start", null);
				}
			foreach (var script in Scripts())
				if (script.enabled && script.started)
					Call(script, "Update", null);
			foreach (var routine in routines.ToList())
				if (routine.due())
				{
					routines.Remove(routine);
					if (routine.owner)
						Resume(routine.owner, routine.steps);
				}
			time += Time.deltaTime;
			unscaledTime += step;
			frameCount++;
			if (next >= 0)
				Load(next);
		}

		// Scripts of active objects, each checked again when it is reached.
		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (var script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				if (script && script.gameObject.activeInHierarchy)
					yield return script;
		}

		internal static void Call(MonoBehaviour script, string methodName, object value)
		{
			var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Runs the coroutine to its next yield; null resumes next frame, the waits once their time is up.
		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			if (!steps.MoveNext())
				return;
			int frame = frameCount;
			double until = time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
			double realUntil = unscaledTime + ((steps.Current as WaitForSecondsRealtime)?.seconds ?? 0);
			routines.Add(new Routine { owner = owner, steps = steps, due = () => frameCount > frame && time >= until && unscaledTime >= realUntil });
		}

		// Loading a scene destroys every object of the one before it.
		static void Load(int index)
		{
			foreach (var o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			routines.Clear();
			scene = index;
			next = -1;
			layOut(buildList[index]);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex)
		{
			Player.next = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(Array.IndexOf(Player.buildList, sceneName));
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Player.scene, name = Player.buildList[Player.scene] };
		}
	}
}
