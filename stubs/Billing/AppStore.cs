// Stand-in for the app store's billing service: every purchase answers not paid, unless a test sets AnswerPaid.
using System;

namespace Billing
{
	public static class AppStore
	{
		/// <summary>
		/// Only a test sets this; Reset puts it back to false.
		/// </summary>
		public static bool AnswerPaid { get; set; }

		/// <summary>
		/// Answers at once through onResult(productId, paid).
		/// </summary>
		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			bool paid = AnswerPaid;
			Console.WriteLine("[AppStore] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
			if (onResult != null)
			{
				onResult(productId, paid);
			}
		}

		public static void Reset()
		{
			AnswerPaid = false;
		}
	}
}
