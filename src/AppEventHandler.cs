using UnityEngine;
using System;
using LabCave;
using Purchases;

/// <summary>
/// Loads the store at start and takes the native bridge's answers: purchases, restore and sign-in.
/// </summary>
public class AppEventHandler : MonoBehaviour {

	public static AppEventHandler Instance;

	public event Action<bool> OnTransactionFinished;

	bool authenticated;

	void Awake () {
		Instance = this;
	}

	void Start () {
		Bridge.loadStore();
	}

	/// <summary>True the first time a new BundleVersion runs, then false.</summary>
	public static bool FirstTimeNewVersion () {
		if (GameData.LoadVersion() == AppEventHandlerData.Instance.BundleVersion) return false;
		GameData.SaveVersion(AppEventHandlerData.Instance.BundleVersion);
		GameData.SaveToDisk();
		return true;
	}

	public static bool IsPlayerGameCenterAuthenticated () {
		return Instance.authenticated;
	}

	public void OnPurchaseAnswer (string productId, bool paid) {
		ShopCharacter.instance.buying = false;
		Pack pack = PurchasesManager.Instance.GetPackWithId(productId);
		if (paid && pack != null) {
			GameData.SaveCoins(GameData.LoadCoins() + pack.CoinsAmount);
			GameData.SaveBill(GameData.LoadBill() + pack.BucksAmount);
			GameData.AddStock("Impulses", pack.ImpulsesAmount);
			GameData.AddStock("Shields", pack.ShieldsAmount);
			GameData.AddStock("Multipliers", pack.MultipliersAmount);
		}
		if (paid && productId.Contains("starterpack")) GameData.SaveStarterPack(true);
		// A purchase offered by the save-me screen lets its countdown go on, whatever the answer.
		if (GameData.LoadBuyingNutsFromSaveMe()) {
			GameData.SaveBuyingNutsFromSaveMe(false);
			GameController.instance.ResetSaveMe();
		}
		GameData.SaveToDisk();
		if (OnTransactionFinished != null) OnTransactionFinished(paid);
	}

	public void OnRestoreAnswer () {
		GUIController.instance.panelWait.SetActive(false);
	}

	public void OnPlayerSignedIn () {
		authenticated = true;
		if (GameData.LoadShowingLeaderboard()) {
			GameData.SaveShowingLeaderboard(false);
			Bridge.showLeaderboard(AppEventHandlerData.Instance.LeaderboardId);
		}
	}
}
