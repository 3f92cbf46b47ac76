// Stand-in for the Unity engine, written for this project from the scripts' calls (not Unity's
// code): objects, components, the scene hierarchy and its activation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones the original's GameObject with its children and components, copies their fields,
		/// points references inside the cloned tree at the clone's own parts, parents the clone and
		/// wakes it when it is active in the hierarchy.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = source.CloneTree(clones);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in clones)
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					((Component)pair.Value).CopyFields(from, clones);
				}
			}
			clone.transform.SetParent(parent);
			return (T)clones[original];
		}

		public static void Destroy(Object obj)
		{
			GameObject target = (GameObject)obj;
			target.SetActive(false);
			target.transform.Detach();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.FindObjectOfType<T>();
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool active = true;
		// What its behaviours were last told: awake and enabled, or disabled.
		internal bool notifiedActive;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		/// <summary>A new object is active, at the root of the scene.</summary>
		public GameObject(string name) : this(name, true)
		{
			Engine.roots.Add(transform);
			notifiedActive = true;
		}

		GameObject(string name, bool isActive)
		{
			this.name = name;
			active = isActive;
			transform = new Transform();
			Attach(transform);
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (notifiedActive && component is MonoBehaviour behaviour)
			{
				behaviour.Enable();
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return Components<T>().FirstOrDefault();
		}

		internal IEnumerable<T> Components<T>() where T : class
		{
			return components.OfType<T>();
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			Refresh();
		}

		/// <summary>
		/// Tells the behaviours of this object and of its children when their activity in the
		/// hierarchy has changed since they were last told.
		/// </summary>
		internal void Refresh()
		{
			bool now = activeInHierarchy;
			if (now != notifiedActive)
			{
				notifiedActive = now;
				if (!now)
				{
					Engine.StopCoroutines(this);
				}
				foreach (Component component in components.ToArray())
				{
					if (component is MonoBehaviour behaviour)
					{
						if (now)
							behaviour.Enable();
						else
							behaviour.Call("OnDisable");
					}
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Refresh();
			}
		}

		internal GameObject CloneTree(Dictionary<Object, Object> clones)
		{
			GameObject clone = new GameObject(name, active);
			clones[this] = clone;
			clones[transform] = clone.transform;
			clone.transform.position = transform.position;
			foreach (Component component in components)
			{
				if (!(component is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.Attach(copy);
					clones[component] = copy;
				}
			}
			foreach (Transform child in transform.children)
			{
				GameObject childClone = child.gameObject.CloneTree(clones);
				childClone.transform.parentTransform = clone.transform;
				clone.transform.children.Add(childClone.transform);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Copies the fields that the game's classes and the UI declare; a reference to a part of
		/// the cloned tree is pointed at the clone's own part.
		/// </summary>
		internal void CopyFields(Component from, Dictionary<Object, Object> clones)
		{
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(from);
					if (value is Object part && clones.TryGetValue(part, out Object clonedPart))
					{
						value = clonedPart;
					}
					field.SetValue(this, value);
				}
			}
		}
	}

	public sealed class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string childName)
		{
			return children.Find(child => child.gameObject.name == childName);
		}

		public void SetParent(Transform parent)
		{
			Detach();
			parentTransform = parent;
			(parent == null ? Engine.roots : parent.children).Add(this);
			gameObject.Refresh();
		}

		internal void Detach()
		{
			(parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
			parentTransform = null;
		}
	}
}
