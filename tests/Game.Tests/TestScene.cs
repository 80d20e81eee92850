using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
		Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", null);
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

	/// <summary>Answers every request on a free local port with status and body; returns its URL.</summary>
	protected static string Serve(int status, byte[] body)
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		new Thread(() => { while (true) { HttpListenerContext c = http.GetContext(); c.Response.StatusCode = status; c.Response.OutputStream.Write(body); c.Response.Close(); } }) { IsBackground = true }.Start();
		return url;
	}

	protected static GameObject Node(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
