// Stand-in for the platform's billing service (in-app purchases). It answers a frame after it is
// asked, and it answers unpaid: nothing is bought and nothing is restored. Only a test's own call
// to AnswerPaid makes it answer paid.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	static bool paid;
	static readonly List<string> owned = new List<string>();
	static readonly Dictionary<string, string> prices = new Dictionary<string, string>
	{
		{ "senzu_1", "¥100" }, { "senzu_5", "¥400" }, { "stage_3", "¥200" }, { "stage_4", "¥200" }, { "stage_5", "¥200" },
	};

	public static void AnswerPaid(bool value) { paid = value; owned.Clear(); }

	public static BillingRequest Init() { return new BillingRequest(); }

	public static BillingRequest Purchase(string productId)
	{
		BillingRequest request = new BillingRequest { paid = paid };
		if (paid) owned.Add(productId);
		return request;
	}

	public static BillingRequest Restore() { return new BillingRequest { paid = paid, items = owned.ToArray() }; }

	public static string GetPrice(string productId) { string p; return prices.TryGetValue(productId, out p) ? p : ""; }
}

public class BillingRequest
{
	readonly int frame = Time.frameCount;
	public bool isDone { get { return Time.frameCount > frame; } }
	public bool paid;
	public string[] items = new string[0];
}
