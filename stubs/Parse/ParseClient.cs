// Stand-in for the Parse SDK's ParseClient and ParseInitializeBehaviour (a game's server): holds the application id; the store is in this process.
using System;
using UnityEngine;

namespace Parse
{
	public static class ParseClient
	{
		public static string ApplicationId { get; private set; }

		public static void Initialize(string applicationId, string dotnetKey)
		{
			ApplicationId = applicationId;
			Console.WriteLine("[Parse] initialized, applicationID=" + applicationId);
		}

		/// <summary>
		/// For tests: forgets the application id, empties the store and restarts object ids.
		/// </summary>
		public static void Reset()
		{
			ApplicationId = null;
			ParseObject.ClearStore();
		}
	}

	public class ParseInitializeBehaviour : MonoBehaviour
	{
		public string applicationID;
		public string dotnetKey;

		public virtual void Awake()
		{
			ParseClient.Initialize(applicationID, dotnetKey);
		}
	}
}
