// Stand-in for the UniRate rating prompt: it only logs that the prompt opens.
using UnityEngine;

public class UniRate {
	public static readonly UniRate Instance = new UniRate();

	public void RateIfNetworkAvailable () {
		Debug.Log("UniRate: rating prompt opens");
	}
}
