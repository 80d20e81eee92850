// Stand-in for the Unity engine's object model (Object, Component, Behaviour, MonoBehaviour): no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.CloneTree(null);
			copy.name = source.name + "(Clone)";
			// A prefab waits inactive in the scene (in the engine it is an asset outside it); its
			// copy comes out active.
			copy.active = true;
			copy.AwakeTree();
			if (original is GameObject)
				return copy;
			return copy.GetComponent(original.GetType());
		}

		/// <summary>Destroys at the end of the frame, as the engine does.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.pendingDestroy.Add(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives only the name, so an object without a name prints as null; Unity adds the type in
		/// brackets after the name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return _gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			_gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GameObject.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs a message of the loop; as in the engine, an exception is logged and the frame goes on.</summary>
		internal void Call(string methodName)
		{
			MethodInfo m = GameObject.FindMethod(GetType(), methodName, 0);
			try
			{
				if (m != null)
					m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("error: " + GetType().Name + "." + methodName + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	/// <summary>A running coroutine: what it waits for is the last value it yielded.</summary>
	public class Coroutine
	{
		private readonly IEnumerator _routine;
		private float _waitUntil;
		internal bool done;

		internal Coroutine(IEnumerator routine)
		{
			_routine = routine;
		}

		internal void Step()
		{
			object wait = _routine.Current;
			if (wait is WWW && !((WWW)wait).isDone)
				return;
			if (wait is Coroutine && !((Coroutine)wait).done)
				return;
			if (Time.time < _waitUntil)
				return;
			if (!_routine.MoveNext())
			{
				done = true;
				return;
			}
			if (_routine.Current is WaitForSeconds)
				_waitUntil = Time.time + ((WaitForSeconds)_routine.Current).seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
