// Stand-in for the Unity engine's GameObject: a named node holding a Transform and scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Registers itself in Engine's object list when built, with its Transform as the first
	/// component, then looks up objects and scripts, calls methods by name through reflection, and
	/// deep-copies a subtree with references remapped to the copies.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t._gameObject = this;
			components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>The object's own flag; see activeInHierarchy for what the loop uses.</summary>
		public bool active
		{
			get { return _active; }
			set { _active = value; }
		}

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c._gameObject = this;
			// Awake is not called here, unlike Unity, which calls it at once on an active object;
			// in this stub it waits for the next Engine.Frame.
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>The first object active in the scene with this name (a path "a/b" looks below a).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.name != parts[0] || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.FindChild(parts[i]);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				MethodInfo m = FindMethod(c.GetType(), methodName, 1) ?? FindMethod(c.GetType(), methodName, 0);
				// No error comes when no script has the method, unlike Unity, which logs one by
				// default.
				if (m == null)
					continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		internal static MethodInfo FindMethod(Type type, string methodName, int parameters)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Tree())
					yield return go;
		}

		/// <summary>Copies this object, its scripts' fields and its children. References into the
		/// copied tree are pointed at the copies, as the engine does.</summary>
		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			bool top = map == null;
			if (top)
				map = new Dictionary<Object, Object>();
			GameObject copy = new GameObject(name);
			copy._active = _active;
			map[this] = copy;
			map[transform] = copy.transform;
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localScale = transform.localScale;
			t.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc._gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree(map).transform.parent = t;
			if (top)
			{
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
				if (transform.parent != null)
					t.parent = transform.parent;
			}
			return copy;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.DeclaringType == typeof(MonoBehaviour))
						continue;
					object v = f.GetValue(from);
					Object o = v as Object;
					if (!ReferenceEquals(o, null) && map.ContainsKey(o))
						v = map[o];
					f.SetValue(to, v);
				}
		}

		internal void AwakeTree()
		{
			foreach (GameObject go in Tree())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						Engine.Awake(c as MonoBehaviour);
		}
	}
}
