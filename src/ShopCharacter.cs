using UnityEngine;
using System;
using KidozSDK;

/// <summary>
/// The shop's rules: cars and skins, missions, power-ups, boxes and free boxes. Prices are set in
/// the inspector; coins and bills come from GameData.
/// </summary>
public class ShopCharacter : MonoBehaviour {

	public static ShopCharacter instance;
	public static ShopCharacter Instance { get { return instance; }}

	public int[] carPrices = { 0, 500, 1500, 4000 };
	public int[] skinPrices = { 0, 300, 800, 2000 };
	public int missionPrice = 5;
	public int impulsePrice = 100;
	public int shieldPrice = 100;
	public int fullMultiplyPrice = 150;
	public int boxPrice = 10;
	public int freeBoxHours = 2;
	public int maxFreeBoxes = 3;

	public bool buying;
	public string CurrentAffiliation;

	static readonly string[] powerUps = { "Impulses", "Shields", "Multipliers" };

	void Awake () {
		instance = this;
	}

	public void BuyCar (int i) { Buy("Car", i, carPrices[i]); }

	public void BuySkin (int i) { Buy("Skin", i, skinPrices[i]); }

	/// <summary>
	/// An owned element is selected; else, with enough coins, it is paid, owned and selected.
	/// </summary>
	void Buy (string item, int i, int price) {
		if (!GameData.LoadOwned(item, i)) {
			if (!PayCoins(price)) return;
			GameData.SaveOwned(item, i);
		}
		GameData.SaveSelected(item, i);
		GameData.SaveToDisk();
	}

	public bool IsCurrentPlayerUnlocked () {
		return GameData.LoadOwned("Car", GameData.LoadSelected("Car")) && GameData.LoadOwned("Skin", GameData.LoadSelected("Skin"));
	}

	public void BuyMission (int slot) {
		if (PayBills(missionPrice)) Missions.instance.CompleteMission(slot);
	}

	public void BuyImpulse (int n) { BuyPowerUp("Impulses", n, impulsePrice); }

	public void BuyShield (int n) { BuyPowerUp("Shields", n, shieldPrice); }

	public void BuyFullMultiply (int n) { BuyPowerUp("Multipliers", n, fullMultiplyPrice); }

	void BuyPowerUp (string powerUp, int n, int price) {
		if (PayCoins(price * n)) {
			GameData.AddStock(powerUp, n);
			GameData.SaveToDisk();
		}
	}

	public bool BuyBox () {
		if (!PayBills(boxPrice)) return false;
		OpenBox();
		return true;
	}

	/// <summary>A box holds one power-up, chosen at random.</summary>
	void OpenBox () {
		GameData.AddStock(powerUps[UnityEngine.Random.Range(0, powerUps.Length)], 1);
		GameData.SaveToDisk();
	}

	bool PayCoins (int price) {
		if (GameData.LoadCoins() < price) return false;
		GameData.SaveCoins(GameData.LoadCoins() - price);
		return true;
	}

	bool PayBills (int price) {
		if (GameData.LoadBill() < price) return false;
		GameData.SaveBill(GameData.LoadBill() - price);
		return true;
	}

	#region Free boxes
	/// <summary>At the daily reset the day's count goes back to 0 and a box is free at once.</summary>
	public bool IsFreeBoxAvailable () {
		return DateTime.UtcNow >= GetNextFreeBoxResetTime() || (!MaxFreeBoxes() && DateTime.UtcNow >= GetNextFreeBoxTime());
	}

	public void FreeBox () {
		GameData.SaveFreeBoxes(FreeBoxesToday() + 1);
		GameData.SaveLastFreeBox(DateTime.UtcNow);
		OpenBox();
		GUIController.instance.OpenPanelReward(GUIController.RewardType.Box);
	}

	public DateTime GetNextFreeBoxTime () {
		return GameData.LoadLastFreeBox().AddHours(freeBoxHours);
	}

	public DateTime GetNextFreeBoxResetTime () {
		return GameData.LoadLastFreeBox().Date.AddDays(1);
	}

	public bool MaxFreeBoxes () {
		return FreeBoxesToday() >= maxFreeBoxes;
	}

	int FreeBoxesToday () {
		return DateTime.UtcNow >= GetNextFreeBoxResetTime() ? 0 : GameData.LoadFreeBoxes();
	}
	#endregion

	public bool IsStarterPackUnlocked () {
		return GameData.LoadStarterPack();
	}

	/// <summary>The save-me countdown waits while the rewarded video plays.</summary>
	public void FreeSaveMe () {
		GameController.instance.PauseSaveMeCountDown();
		Kidoz.showRewardedVideo(GUICallbacks.instance.OnGPSaveMeVideoComplete);
	}
}
