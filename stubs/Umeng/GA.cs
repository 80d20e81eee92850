// Stand-in for the Umeng analytics SDK (game statistics): logs each event.
using System;

namespace Umeng
{
	public static class GA
	{
		public enum BonusSource
		{
			Source3
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Console.WriteLine("[Umeng] Bonus coin=" + coin + " source=" + source);
		}
	}
}
