// A plain stand-in for the Unity engine, not Unity itself: objects, components and scripts, with
// only the members that the game's scripts call and the few that a host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		/// <summary>False for null and for destroyed objects, as in Unity.</summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && obj.alive;
		}

		/// <summary>An active clone named "NAME(Clone)" at that place, with copies of the original's components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			return clone;
		}

		/// <summary>From now on the object and its children are gone for Find, the frames and SendMessage.</summary>
		public static void Destroy(Object obj)
		{
			foreach (GameObject g in GameObject.all.Where(g => g.IsUnder(obj as GameObject)))
				g.destroyed = true;
			GameObject.all.RemoveAll(g => g.destroyed);
		}

		/// <summary>The scripts of that type on objects that are active in the hierarchy.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform { get; private set; }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return active; } }

		/// <summary>Active when it and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get { return active && alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in all.Where(g => g.IsUnder(this)))
				g.active = state;
		}

		internal bool IsUnder(GameObject root)
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (ReferenceEquals(t.gameObject, root))
					return true;
			return false;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, public or private, on every script of an active object,
		/// with the value converted to the parameter's type.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				{
					MethodInfo method = script.GetType().GetMethod(methodName, Engine.Flags);
					if (method == null)
						continue;
					received = true;
					Engine.Call(script, method, value);
				}
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Animation animation { get { return gameObject.animation; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return gameObject.alive; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine at once, up to its first yield; the frames resume it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>The rotation applied to +Z.</summary>
		public Vector3 forward { get { return new Vector3(System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitZ, rotation.q)); } }
	}
}
