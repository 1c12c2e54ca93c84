// Stand-in for the app store (the platform's in-app billing) behind SWC_BillingManager: there is no store
// here, so every purchase is answered unpaid. Only a test's own call (SetPaidForTest) may set a product paid;
// a product is owned once a paid purchase of it went through.
using System.Collections.Generic;

namespace Store
{
	public static class AppStore
	{
		static readonly HashSet<string> paid = new HashSet<string>(), owned = new HashSet<string>();

		// true only for a product that a test has set paid
		public static bool Purchase(string productId)
		{
			if (!paid.Contains(productId)) return false;
			owned.Add(productId);
			return true;
		}

		public static bool IsOwned(string productId) { return owned.Contains(productId); }

		public static void SetPaidForTest(string productId) { paid.Add(productId); }

		public static void ClearForTest() { paid.Clear(); owned.Clear(); }
	}
}
