// Stand-in for the Unity 3 engine (UnityEngine): objects, game objects and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects here are plain class instances: a destroyed flag makes one compare equal to null, a
	/// game object holds its components and a transform tree, and Instantiate copies that tree with
	/// Copy, points the copies' references at one another with Remap, then hands the clone to
	/// EngineHost.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		/// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// Clones a game object, or a component's game object, with its children and components.
		/// References into the cloned tree point at the clone. Returns the clone of original.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Copy(null, map);
			clone.name = source.name + "(Clone)";
			foreach (Object copy in map.Values)
				Remap(copy, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			EngineHost.Awaken(clone);
			return map[original];
		}

		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(copy, mapped);
					else if (value is Object[] array)
					{
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] is Object e && map.TryGetValue(e, out mapped))
								fresh.SetValue(mapped, i);
						f.SetValue(copy, fresh);
					}
				}
			}
		}

		/// Destroys a game object at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only a game object can be passed here; a component fails the cast with
			// InvalidCastException, whereas Unity's Destroy also takes a component and removes
			// just that component.
			EngineHost.s_Destroy.Add((GameObject)obj);
		}

		/// Every component of type T on the active objects of the scene.
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.All())
				if (go.m_Active)
					foreach (Component c in go.m_Components)
						if (c is T t)
							found.Add(t);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_Asset;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineHost.s_Roots.Add(this);
		}

		/// Unity 3 activity: this object's own flag.
		public bool active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

		public void SetActiveRecursively(bool state)
		{
			m_Active = state;
			foreach (Transform child in transform.m_Children)
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.m_GameObject = this;
			m_Components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_Components)
				if (c is T t)
					return t;
			return null;
		}

		/// The components of type T on this object and its children that are active.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component
		{
			if (m_Active)
				foreach (Component c in m_Components)
					if (c is T t)
						found.Add(t);
			foreach (Transform child in transform.m_Children)
				child.gameObject.Collect(found);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// Calls methodName on every behaviour of this object that has it; logs an error when none has.
		public void SendMessage(string methodName, object value = null)
		{
			if (!Receive(methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// Calls methodName on every behaviour of this object that has it; false when none has.
		internal bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour b)
					received |= EngineHost.Call(b, methodName, value);
			return received;
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(name) { layer = layer, m_Active = m_Active };
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			map[this] = go;
			map[transform] = go.transform;
			foreach (Component c in m_Components)
			{
				if (c is Transform)
					continue;
				Component copy = c.Clone();
				copy.m_GameObject = go;
				copy.m_Awake = copy.m_Started = false;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.m_Children)
				child.gameObject.Copy(go.transform, map);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awake, m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }

		/// <summary>
		/// MemberwiseClone copies every field, including private unserialized ones, and leaves the
		/// clone sharing any list with the original; Unity copies only serialized fields and gives
		/// the clone its own lists.
		/// </summary>
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
