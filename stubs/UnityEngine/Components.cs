// Stand-in for the Unity engine: the built-in components and assets that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A perspective camera over the whole screen.</summary>
	public class Camera : Component
	{
		public float fieldOfView = 60f;

		/// <summary>The camera of the active object tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get
			{
				GameObject gameObject = Engine.ActiveObjects().FirstOrDefault(g => g.tag == "MainCamera");
				return gameObject == null ? null : gameObject.GetComponent<Camera>();
			}
		}

		/// <summary>Pixels from the bottom left of the screen; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x / p.z * focal, Screen.height / 2f + p.y / p.z * focal, p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		readonly Dictionary<string, float> floats;

		public Material()
		{
			floats = new Dictionary<string, float>();
		}

		public Material(Material source)
		{
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Plays from the start, as one that plays on awake, until it is stopped.</summary>
	public class ParticleSystem : Component
	{
		bool playing = true;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	/// <summary>A sphere of that radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		internal Collision(Collider collider, Vector3 point)
		{
			this.collider = collider;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public Collider collider { get; private set; }

		public ContactPoint[] contacts { get; private set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Texture : Object
	{
	}

	public class GUIStyle
	{
	}
}
