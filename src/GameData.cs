/*
 * Maps each setting to a fixed PlayerPrefs key. Ints and strings are stored as they are, bools as
 * 1 or 0, and times as tick counts in a string. Setters change only the in-memory prefs, so
 * callers group their changes and then call SaveToDisk once. A key that was never set reads as the
 * default given on its load.
 */
using UnityEngine;
using System;

/// <summary>
/// The player's saved data, over PlayerPrefs. SaveToDisk writes it out.
/// </summary>
public static class GameData {

	/// <summary>
	/// AppEventHandler, GameController and ShopCharacter call this after each group of changes.
	/// </summary>
	public static void SaveToDisk () { PlayerPrefs.Save(); }

	public static void SaveSound (bool on) { SaveBool("Sound", on); }
	/// <summary>
	/// With no saved setting, sound is on.
	/// </summary>
	public static bool LoadSound () { return LoadBool("Sound", true); }

	public static void SaveBill (int bills) { PlayerPrefs.SetInt("Bill", bills); }
	/// <summary>
	/// Bills and coins read 0 when never saved.
	/// </summary>
	public static int LoadBill () { return PlayerPrefs.GetInt("Bill"); }

	public static void SaveCoins (int coins) { PlayerPrefs.SetInt("Coins", coins); }
	public static int LoadCoins () { return PlayerPrefs.GetInt("Coins"); }

	/// <summary>Power-up stocks: "Impulses", "Shields" or "Multipliers".</summary>
	public static void AddStock (string powerUp, int amount) { PlayerPrefs.SetInt(powerUp, LoadStock(powerUp) + amount); }
	/// <summary>
	/// The key is the power-up name itself, so a missing stock reads 0. AddStock with a negative
	/// amount takes away, as UsePowerUpViewController does with -1.
	/// </summary>
	public static int LoadStock (string powerUp) { return PlayerPrefs.GetInt(powerUp); }

	/// <summary>Cars and skins: item is "Car" or "Skin". Element 0 of each is owned from the start.</summary>
	public static void SaveOwned (string item, int index) { SaveBool(item + "Owned" + index, true); }
	/// <summary>
	/// Index 0 is owned with no key at all. Another index needs a key such as "CarOwned2" set to 1.
	/// </summary>
	public static bool LoadOwned (string item, int index) { return index == 0 || LoadBool(item + "Owned" + index, false); }
	public static void SaveSelected (string item, int index) { PlayerPrefs.SetInt(item + "Selected", index); }
	/// <summary>
	/// With no saved choice, index 0 is selected, which LoadOwned always reports as owned.
	/// </summary>
	public static int LoadSelected (string item) { return PlayerPrefs.GetInt(item + "Selected"); }

	public static void SaveLastFreeBox (DateTime time) { SaveTime("LastFreeBox", time); }
	/// <summary>
	/// A first free box is due at once: a time never saved plus the wait hours is long past.
	/// </summary>
	public static DateTime LoadLastFreeBox () { return LoadTime("LastFreeBox"); }
	public static void SaveFreeBoxes (int count) { PlayerPrefs.SetInt("FreeBoxes", count); }
	public static int LoadFreeBoxes () { return PlayerPrefs.GetInt("FreeBoxes"); }

	public static void SaveOfferStart (DateTime time) { SaveTime("OfferStart", time); }
	public static DateTime LoadOfferStart () { return LoadTime("OfferStart"); }

	public static void SaveStarterPack (bool bought) { SaveBool("StarterPack", bought); }
	public static bool LoadStarterPack () { return LoadBool("StarterPack", false); }

	public static void SaveMission (int slot) { SaveBool("Mission" + slot, true); }
	/// <summary>
	/// Each slot has its own key, such as "Mission0". Once set it is never cleared here.
	/// </summary>
	public static bool LoadMission (int slot) { return LoadBool("Mission" + slot, false); }

	public static void SaveTutorialStep (string step) { SaveBool("Tutorial" + step, true); }
	public static bool LoadTutorialStep (string step) { return LoadBool("Tutorial" + step, false); }

	public static void SaveVersion (string version) { PlayerPrefs.SetString("Version", version); }
	public static string LoadVersion () { return PlayerPrefs.GetString("Version"); }

	public static void SaveShowingLeaderboard (bool show) { SaveBool("ShowingLeaderboard", show); }
	public static bool LoadShowingLeaderboard () { return LoadBool("ShowingLeaderboard", false); }

	public static void SavePackageToBuy (string id) { PlayerPrefs.SetString("PackageToBuy", id); }
	public static string LoadPackageToBuy () { return PlayerPrefs.GetString("PackageToBuy"); }

	public static void SaveBuyingNutsFromSaveMe (bool buying) { SaveBool("BuyingNutsFromSaveMe", buying); }
	public static bool LoadBuyingNutsFromSaveMe () { return LoadBool("BuyingNutsFromSaveMe", false); }

	static void SaveBool (string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	/// <summary>
	/// Any stored int other than 1 reads as false.
	/// </summary>
	static bool LoadBool (string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }

	/// <summary>UTC times, kept as ticks; never saved reads as DateTime.MinValue.</summary>
	static void SaveTime (string key, DateTime time) { PlayerPrefs.SetString(key, time.Ticks.ToString()); }
	/// <summary>
	/// The kind is set to Utc, so loaded times compare directly with DateTime.UtcNow. A stored
	/// string that is not a number makes long.Parse throw FormatException.
	/// </summary>
	static DateTime LoadTime (string key) { return new DateTime(long.Parse(PlayerPrefs.GetString(key, "0")), DateTimeKind.Utc); }
}
