// Stands in for the Unity engine's objects and components: only the members the scripts and the
// example call. No rendering, no rigidbodies: a Collider is a box that only raises triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		static bool Alive(Object o) => o is not null && !o.destroyed;

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object u && this == u;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned here: a Component passed in throws InvalidCastException,
		/// unlike Unity, which clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.destroy_queue.Add(obj);

		/// <summary>
		/// A Component passed in throws InvalidCastException here, unlike Unity, which keeps the
		/// component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.keep = true;

		public static T FindObjectOfType<T>() where T : Component =>
			Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal bool active_self = true, prefab, keep;
		internal List<Component> components = new List<Component>();

		/// <summary>A RectTransform among the types replaces the Transform, as for Unity's UI objects.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			foreach (Type t in types) AddComponent(t);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active_self = value;
			if (value && !prefab && !Engine.building) Engine.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are searched too here, unlike Unity, where GetComponentInChildren
		/// without an argument skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T GetComponentInParent<T>()
		{
			T found = GetComponent<T>();
			return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
		}

		/// <summary>Only objects active in the hierarchy are found.</summary>
		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

		/// <summary>
		/// An undefined tag gives an empty array here, and null from FindGameObjectWithTag, unlike
		/// Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Messages (Awake, Start, Update, OnTrigger*, OnLevelWasLoaded, OnApplicationQuit) are found by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parent_t;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get => parent_t; set => SetParent(value); }

		internal Transform root => parent_t == null ? this : parent_t.root;

		public Vector3 position
		{
			// A parent's scale is ignored here, unlike Unity, where it also scales the child's
			// world position.
			get => parent_t == null ? localPosition : parent_t.position + parent_t.rotation * localPosition;
			set => localPosition = parent_t == null ? value : Quaternion.Inverse(parent_t.rotation) * (value - parent_t.position);
		}

		public Quaternion rotation
		{
			get => parent_t == null ? localRotation : parent_t.rotation * localRotation;
			set => localRotation = parent_t == null ? value : Quaternion.Inverse(parent_t.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent_t?.children.Remove(this);
			parent_t = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// The width is fixed at 100 here, unlike Unity, which computes the rect from anchors and
		/// size.
		/// </summary>
		public Rect rect = new Rect { width = 100 };

		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	/// <summary>A box of size centred on its object; overlaps raise trigger messages.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;

		/// <summary>Records the play in Engine.played; no sound is made.</summary>
		public void Play() => Engine.played.Add(gameObject.name);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
