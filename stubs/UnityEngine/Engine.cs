// Stand-in for the Unity engine: the player loop that loads scenes and runs them frame by frame.
// It is not part of Unity's API: the example, or a test, drives it as the Unity player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scenes that Application.LoadLevel loads, each made by its action.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>The file that keeps PlayerPrefs.</summary>
		public static string PlayerPrefsPath = "PlayerPrefs.txt";

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>What GUI drew in the last frame, one line an item.</summary>
		public static readonly List<string> Gui = new List<string>();

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static string levelToLoad;
		static readonly HashSet<Collider> touched = new HashSet<Collider>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		/// <summary>Fingers on the screen from the next frame on, in pixels from the bottom left; none lifts them.</summary>
		public static void Touch(params Vector2[] positions)
		{
			Input.touches = positions.Select(p => new Touch { position = p }).ToArray();
		}

		/// <summary>A click in the next frame, in GUI pixels from the top left.</summary>
		public static void Click(Vector2 position)
		{
			GUI.click = position;
		}

		/// <summary>A key pressed in the next frame.</summary>
		public static void Press(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		/// <summary>Takes a GameObject out of the scene, so that it stays only as a template to instantiate.</summary>
		public static GameObject MakePrefab(GameObject gameObject)
		{
			roots.Remove(gameObject);
			return gameObject;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;

			Physics();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			Send("Update");
			// As in Unity, OnGUI runs more than once a frame: for the input, then to repaint, which Gui keeps.
			Send("OnGUI");
			GUI.click = null;
			Gui.Clear();
			Send("OnGUI");
			Input.keysDown.Clear();

			foreach (KeyValuePair<GameObject, float> destroy in destroys.ToArray())
			{
				if (destroy.Value <= Time.time)
				{
					destroys.Remove(destroy);
					Remove(destroy.Key);
				}
			}
			if (levelToLoad != null)
				Load();
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			roots.Clear();
			destroys.Clear();
			touched.Clear();
			Application.loadedLevelName = name;
			Scenes[name]();
		}

		/// <summary>Each active object, depth first from the scene's roots.</summary>
		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return Walk(roots.ToArray());
		}

		static IEnumerable<GameObject> Walk(IEnumerable<GameObject> gameObjects)
		{
			foreach (GameObject gameObject in gameObjects)
			{
				if (!gameObject.active)
					continue;
				yield return gameObject;
				foreach (GameObject child in Walk(gameObject.transform.children.Select(t => t.gameObject).ToArray()))
					yield return child;
			}
		}

		internal static void Remove(GameObject gameObject)
		{
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
			else
				roots.Remove(gameObject);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, message);
			}
		}

		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = Method(behaviour.GetType(), message);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		/// <summary>
		/// Colliders are spheres. A moving element, an object whose behaviours have OnCollisionEnter, gets it
		/// once, on its first touch of an active collider that is not such an element.
		/// </summary>
		static void Physics()
		{
			List<Collider> colliders = ActiveObjects().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
			List<Collider> elements = colliders.Where(IsElement).ToList();
			List<Collider> others = colliders.Except(elements).ToList();
			foreach (Collider element in elements.Where(e => !touched.Contains(e)))
			{
				foreach (Collider other in others)
				{
					Vector3 between = other.transform.position - element.transform.position;
					float reach = element.radius + other.radius;
					if (!element.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy || between.magnitude >= reach)
						continue;
					touched.Add(element);
					Collision collision = new Collision(other, element.transform.position + between * (element.radius / reach));
					foreach (MonoBehaviour behaviour in element.gameObject.components.OfType<MonoBehaviour>().ToList())
						Send(behaviour, "OnCollisionEnter", collision);
					break;
				}
			}
		}

		static bool IsElement(Collider collider)
		{
			return collider.gameObject.components.Any(c => c is MonoBehaviour && Method(c.GetType(), "OnCollisionEnter") != null);
		}
	}
}
