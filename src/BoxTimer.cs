/*
 * Shows a countdown on the attached label until the next free box, or hides the label and enables
 * the free box button while one is available. Update checks availability every frame, then
 * computes the remaining seconds and formats them.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(UILabel))]
public class BoxTimer : MonoBehaviour {
	
	UILabel timerLabel;
	
	void Start () {
		timerLabel = GetComponent<UILabel>();
	}
	
	void Update () {
		if (ShopCharacter.instance.IsFreeBoxAvailable ()) {
			timerLabel.enabled = false;
			GUIController.instance.EnableFreeBoxBtt ();
		} else {
			timerLabel.enabled = true;
			updateTimer ();
		}
	}
	
	void updateTimer () {
		int secondsTillNextFreeBox = getSecondsTillNextFreeBox ();

		updateTimerLabel (secondsTillNextFreeBox);
	}

	int getSecondsTillNextFreeBox () {
		int until = (int) new TimeSpan (ShopCharacter.instance.GetNextFreeBoxTime ().Ticks - DateTime.UtcNow.Ticks).TotalSeconds;
		int untilReset = (int) new TimeSpan (ShopCharacter.instance.GetNextFreeBoxResetTime ().Ticks - DateTime.UtcNow.Ticks).TotalSeconds;

		// Counts down to the next box time only while the maximum isn't reached and that time
		// comes before the reset; otherwise counts down to the reset.
		if (!ShopCharacter.instance.MaxFreeBoxes () && until < untilReset) {
			return until;
		} else
			return untilReset;
	}
	
	void updateTimerLabel (int secondsTillNextFreeBox) {
		// Calculate numbers of hours, minutes and seconds
		//    3600 = 60 * 60 = one hour in seconds
		int hours = secondsTillNextFreeBox / 3600;
		// For 3725 seconds this gives 1 hour, 2 minutes and 5 seconds, shown as 01:02:05; under an
		// hour the hour field is dropped.
		int minutes = secondsTillNextFreeBox % 3600 / 60;
		int seconds = secondsTillNextFreeBox % 60;
		
		// Show the timer in a hours minutes seconds format
		timerLabel.text = hours == 0 ?  
			string.Empty
				: (hours < 10 ? "0" + hours : hours.ToString ()) + ":";
				
        timerLabel.text += (minutes < 10 ? "0" : string.Empty) + minutes + ":" + (seconds < 10 ? "0" : string.Empty) + seconds;
	}
}
