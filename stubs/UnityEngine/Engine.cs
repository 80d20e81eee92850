// Stand-in for the Unity engine's player loop (used by the host and tests): Awake, Start, Update,
// coroutines and end-of-frame Destroy, one call a frame; and Time, Screen, Input, Application, Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int pendingLevel = -1;

		/// <summary>Builds the scene of a level; Application.LoadLevel hands the level here at the end of the frame.</summary>
		public static Action<int> sceneBuilder;

		/// <summary>Every object that exists now, active or not.</summary>
		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

		/// <summary>Runs one frame of the loop.</summary>
		public static void Frame()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						Awake(c as MonoBehaviour);
			foreach (MonoBehaviour mb in Scripts())
				if (!mb.started)
				{
					mb.started = true;
					mb.Call("Start");
				}
			foreach (MonoBehaviour mb in Scripts())
				if (!mb.destroyed && mb.started)
					mb.Call("Update");
			foreach (MonoBehaviour mb in Scripts())
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					co.Step();
					if (co.done)
						mb.coroutines.Remove(co);
				}
			foreach (Object o in pendingDestroy.ToArray())
				DestroyNow(o);
			pendingDestroy.Clear();
			Input.touches.Clear();
			Time.time += Time.deltaTime;
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Clear();
				if (sceneBuilder != null)
					sceneBuilder(level);
			}
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		/// <summary>Drops every object, as loading a level does.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			pendingDestroy.Clear();
			Input.touches.Clear();
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb == null || mb.awoken || mb.destroyed)
				return;
			mb.awoken = true;
			mb.Call("Awake");
		}

		private static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.enabled && mb.awoken && !mb.destroyed)
							list.Add(mb);
					}
			return list;
		}

		private static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			foreach (GameObject g in new List<GameObject>(go.Tree()))
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove(g);
			}
		}
	}

	public static class Time
	{
		/// <summary>A fixed frame time of 1/60 s.</summary>
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public static class Screen
	{
		/// <summary>Settings SCREEN_WIDTH / SCREEN_HEIGHT, 640 x 1136 by default.</summary>
		public static int width = Setting("SCREEN_WIDTH", 640);
		public static int height = Setting("SCREEN_HEIGHT", 1136);

		private static int Setting(string name, int value)
		{
			int v;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : value;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The touches of this frame; the host adds a finished one for its `touch` command.</summary>
		public static readonly List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Application
	{
		/// <summary>Loads the level at the end of the frame through Engine.sceneBuilder.</summary>
		public static void LoadLevel(int level)
		{
			Debug.Log("Application.LoadLevel " + level);
			Engine.pendingLevel = level;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}
}
