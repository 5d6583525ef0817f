// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that the
// scripts call, so they build and run outside Unity. Player.cs runs the frames and scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false, as in Unity.
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable runs.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, which calls Awake at once on a script added to an active object, Awake
			// waits for Player's next frame here.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the named method on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			// When no script has the method nothing happens, while Unity's SendMessage by default
			// logs an error.
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Player.Call(script, methodName, value);
		}

		// The same on this object and all below it.
		public void BroadcastMessage(string methodName, object value)
		{
			SendMessage(methodName, value);
			foreach (var child in transform.children.ToList())
				child.gameObject.BroadcastMessage(methodName, value);
		}

		// Finds an active object only.
		public static GameObject Find(string name)
		{
			return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform p)
		{
			// Unlike Unity, a null parent throws here, and the old parent keeps this transform in
			// its children list.
			parent = p;
			p.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs to the first yield at once; Player resumes it when what it yields is due.
		public void StartCoroutine(IEnumerator routine)
		{
			Player.Resume(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Later(methodName, time));
		}

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Player.Call(this, methodName, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop; in Unity it turns false when the clip ends.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class SerializeField : System.Attribute
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}
	}

	// Ints in memory, 0 when unset.
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void Save()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}
}
