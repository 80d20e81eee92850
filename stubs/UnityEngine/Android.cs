// Stand-in for the Unity engine's Android bridge: there is no Android here; each call is logged, and
// a Call whose argument is an AndroidJavaRunnable runs it.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android " + className + "." + methodName);
			foreach (object a in args)
				if (a is AndroidJavaRunnable)
					((AndroidJavaRunnable)a)();
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android " + className + "." + fieldName);
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
