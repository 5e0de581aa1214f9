// Stand-in for the Kidoz ads SDK: no ads are shown, each call is logged.
using System;
using UnityEngine;

namespace KidozSDK {
	public static class Kidoz {
		public static bool panelLoaded;
		public static bool feedButtonVisible;

		public static void changeFeedButtonVisibility (bool visible) {
			feedButtonVisible = visible;
			Debug.Log("Kidoz: feed button visible " + visible);
		}

		/// <summary>The rewarded video "plays", and onEnd runs when it ends.</summary>
		public static void showRewardedVideo (Action onEnd) {
			Debug.Log("Kidoz: rewarded video played");
			onEnd();
		}
	}
}
