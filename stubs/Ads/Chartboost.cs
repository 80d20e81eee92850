// Stand-in for the Chartboost SDK (interstitial ads): caching fills at once with a blank ad; showing logs it and uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string m_name;

		private CBLocation(string name)
		{
			m_name = name;
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	public static class CBExternal
	{
		private static readonly HashSet<string> s_cached = new HashSet<string>();

		public static void cacheInterstitial(CBLocation location)
		{
			s_cached.Add(location.ToString());
			Console.WriteLine("[Chartboost] interstitial cached (blank) at " + location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return s_cached.Contains(location.ToString());
		}

		public static void showInterstitial(CBLocation location)
		{
			if (s_cached.Remove(location.ToString()))
			{
				Console.WriteLine("[Chartboost] interstitial shown at " + location);
			}
		}
	}
}
