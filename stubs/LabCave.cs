// Stand-in for the LabCave native bridge (store, sign-in, analytics, mail and share): each call
// is logged, and the store's and sign-in's answers go back to AppEventHandler as the native side's do.
using System.Collections.Generic;
using UnityEngine;

namespace LabCave {
	public static class Bridge {
		public static bool IsStoreLoaded { get; private set; }
		public static bool IsConnected = true;
		/// <summary>The store answers unpaid; only a test sets this.</summary>
		internal static bool paid;

		static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
			{ "com.example.mini.planes.2112.starterpack", "$4.99" },
			{ "com.example.mini.planes.2112.starterpackoffer", "$1.99" },
			{ "com.example.mini.planes.2112.boostpack", "$2.99" },
			{ "com.example.mini.planes.2112.bills1", "$0.99" },
			{ "com.example.mini.planes.2112.bills2", "$1.99" },
			{ "com.example.mini.planes.2112.bills3", "$4.99" },
			{ "com.example.mini.planes.2112.bills4", "$9.99" },
		};

		public static void loadStore () {
			IsStoreLoaded |= IsConnected;
			Debug.Log("Bridge: loadStore, loaded " + IsStoreLoaded);
		}

		public static string getProductLocalizedPrice (string id) {
			string price;
			return IsStoreLoaded && prices.TryGetValue(id, out price) ? price : "";
		}

		public static void buyProduct (string id) {
			Debug.Log("Bridge: buyProduct " + id + (paid ? " paid" : " unpaid"));
			AppEventHandler.Instance.OnPurchaseAnswer(id, paid);
		}

		public static void restorePurchases () {
			Debug.Log("Bridge: restorePurchases, nothing to restore");
			AppEventHandler.Instance.OnRestoreAnswer();
		}

		public static void initGameCenterManager () {
			Debug.Log("Bridge: initGameCenterManager, local player signed in");
			AppEventHandler.Instance.OnPlayerSignedIn();
		}

		public static void showLeaderboard (string id) { Debug.Log("Bridge: showLeaderboard " + id); }

		public static void logScreenGoogleAnalytics (string screen, object extra) { Debug.Log("Bridge: screen " + screen); }

		public static void logEventGoogleAnalytics (string category, string action, string label, object extra) {
			Debug.Log("Bridge: event " + category + " / " + action + " / " + label);
		}

		public static void sendMail (string subject, string email) { Debug.Log("Bridge: sendMail to " + email + ": " + subject); }

		public static void startShareIntent (string title, string text) { Debug.Log("Bridge: share " + title + ": " + text); }
	}
}
