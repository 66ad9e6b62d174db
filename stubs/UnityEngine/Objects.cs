// Stand-in for the Unity engine: objects, their components and the transform hierarchy of a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			Transform source = ((GameObject)original).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		/// <summary>Copies the object, its components' public fields and its children to the scene's root.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Removes the object and its children at the end of the frame, t seconds from now.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			// Only a GameObject can be destroyed here: a component passed in fails the cast,
			// whereas Unity's Destroy removes just that component.
			Engine.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
		}

		/// <summary>The components of that type on the active objects of the scene.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched, so asking for GameObject or an asset type gives an
			// empty array here, unlike Unity.
			return Engine.ActiveObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		Component Add(Component component)
		{
			component.owner = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>The first active object of the scene with that name, else null.</summary>
		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity's Find also takes a slash-separated path, which
			// finds nothing here.
			return Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				Component copied = copy.Add((Component)Activator.CreateInstance(component.GetType()));
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					object value = field.GetValue(component);
					// Only public instance fields are copied; Unity also copies private fields
					// marked SerializeField.
					field.SetValue(copied, value is Material ? new Material((Material)value) : value);
				}
			}
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public string tag { get { return owner.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public Renderer renderer { get { return owner.renderer; } }

		public Camera camera { get { return owner.GetComponent<Camera>(); } }

		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	/// <summary>Its Start, Update, OnGUI and OnCollisionEnter are found by name and called by the frame loop.</summary>
	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>Position and rotation are kept relative to the parent; the public ones are world values.</summary>
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
			set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Engine.Remove(gameObject);
				m_parent = value;
				if (value != null)
					value.children.Add(this);
				else
					Engine.roots.Add(gameObject);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public Vector3 TransformDirection(float x, float y, float z)
		{
			return rotation * new Vector3(x, y, z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		/// <summary>Turns forward toward the point, with no roll about it.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			float degrees = 180f / (float)Math.PI;
			rotation = Quaternion.Euler(-(float)Math.Asin(direction.y / direction.magnitude) * degrees, (float)Math.Atan2(direction.x, direction.z) * degrees, 0f);
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}
	}
}
