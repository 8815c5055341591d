// Stand-in for Prime31's IAP billing (not Prime31's code): no store can be reached here, so every
// purchase is logged and answered as not paid.
using System;
using UnityEngine;

namespace Prime31
{
	public static class IAP
	{
		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Answer(productId, completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Answer(productId, completionHandler);
		}

		static void Answer(string productId, Action<bool, string> completionHandler)
		{
			Debug.Log("IAP purchase requested: " + productId);
			completionHandler(false, "not paid: billing is not available");
		}
	}
}
