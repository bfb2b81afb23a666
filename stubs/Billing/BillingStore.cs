// Stand-in for the app store's billing service (not rebuilt): every purchase answers unpaid, unless a
// test's own call has told it to answer paid.
using System;
using UnityEngine;

namespace Billing
{
	public static class BillingStore
	{
		static bool answerPaid;

		/// <summary>For tests only: from now on purchases answer paid (true) or unpaid (false).</summary>
		public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

		public static void Purchase(string productId, Action<string> onPaid, Action<string> onUnpaid)
		{
			Debug.Log("Billing: purchase " + productId + (answerPaid ? " paid" : " unpaid"));
			if (answerPaid) onPaid(productId); else onUnpaid(productId);
		}
	}
}
