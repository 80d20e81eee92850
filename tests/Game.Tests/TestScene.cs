using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds small scenes on the engine stand-in: each test starts from an empty scene and empty
/// PlayerPrefs.
/// </summary>
public abstract class TestScene : IDisposable
{
	protected TestScene()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		Engine.Clear();
	}

	/// <summary>A new object named name under parent, carrying a T.</summary>
	protected static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject go = Node(name, parent);
		return (T)go.AddComponent(typeof(T));
	}

	protected static GameObject Node(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
