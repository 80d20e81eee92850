// Stand-in for the Umeng analytics SDK (game statistics): logs each event.
using System;

namespace Umeng
{
	public static class GA
	{
		public enum BonusSource
		{
			Source1 = 1,
			Source2 = 2,
			Source3 = 3,
			Source4 = 4,
			Source5 = 5,
			Source6 = 6,
			Source7 = 7,
			Source8 = 8,
			Source9 = 9,
			Source10 = 10
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Console.WriteLine("[Umeng] Bonus coin=" + coin + " source=" + source);
		}
	}
}
