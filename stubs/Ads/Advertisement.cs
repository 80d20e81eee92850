// Stand-in for Unity Ads (UnityEngine.Advertisements): every zone is ready with a blank ad; showing logs it.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
	}

	public static class Advertisement
	{
		public static bool isReady(string zoneId)
		{
			return true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("[UnityAds] shown " + zoneId);
		}
	}
}
