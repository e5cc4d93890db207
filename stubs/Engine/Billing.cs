// Stand-in for the app store's billing service. It lists the products asked for with a title and
// price from its own small table, and answers every purchase unpaid; only a test's own call may set
// paysForTests.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class Product
	{
		public string id;
		public string title;
		public string price;
	}

	public static class Store
	{
		public static bool paysForTests;
		public static List<string> purchases = new List<string> ();

		static Dictionary<string, string[]> table = new Dictionary<string, string[]> {
			{ "coins_pack_5", new string[] { "Pack of 50000 Coins", "$4.99" } },
			{ "coins_pack_6", new string[] { "Pack of 120000 Coins", "$9.99" } },
		};

		public static void Initialize (string[] productIds, Action<Product[]> onReady)
		{
			var products = new Product[productIds.Length];
			for (int i = 0; i < productIds.Length; i++)
				products [i] = new Product { id = productIds [i], title = table [productIds [i]] [0], price = table [productIds [i]] [1] };
			onReady (products);
		}

		public static void Purchase (string productId, Action<string, bool> onResult)
		{
			purchases.Add (productId);
			onResult (productId, paysForTests);
		}
	}
}
