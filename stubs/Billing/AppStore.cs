// Stand-in for the app store's billing service: every purchase answers not paid, unless a test sets AnswerPaid.
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class AppStore
	{
		private static readonly Queue<Action> pending = new Queue<Action>();

		/// <summary>
		/// Only a test sets this; Reset puts it back to false.
		/// </summary>
		public static bool AnswerPaid { get; set; }

		/// <summary>
		/// Answers through onResult(productId, paid) at the next Update, as a store answers later.
		/// </summary>
		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			bool paid = AnswerPaid;
			Console.WriteLine("[AppStore] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
			if (onResult != null)
			{
				pending.Enqueue(() => onResult(productId, paid));
			}
		}

		/// <summary>
		/// Delivers the answers of the purchases asked so far.
		/// </summary>
		public static void Update()
		{
			while (pending.Count > 0)
			{
				pending.Dequeue()();
			}
		}

		public static void Reset()
		{
			AnswerPaid = false;
			pending.Clear();
		}
	}
}
