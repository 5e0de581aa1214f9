using UnityEngine;
using System;

/// <summary>
/// The limited starter offer runs for offerHours from its first showing, then has expired.
/// </summary>
public class TimerOfferController : MonoBehaviour {

	public int offerHours = 48;

	public bool OfferHasExpired () {
		if (GameData.LoadOfferStart().Ticks == 0) {
			GameData.SaveOfferStart(DateTime.UtcNow);
			GameData.SaveToDisk();
		}
		return DateTime.UtcNow >= GameData.LoadOfferStart().AddHours(offerHours);
	}
}
