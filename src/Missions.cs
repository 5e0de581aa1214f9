/*
 * Missions holds one static term table and hands it out through GetLanguageSource. CompleteMission
 * marks a slot done in GameData and writes it to disk at once. LanguageSource is a dictionary from
 * term key to English text.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The three mission slots, and the game's term table.
/// </summary>
public class Missions : MonoBehaviour {

	public static Missions instance;

	/// <summary>
	/// Static and readonly, so every Missions shares this one table. Several entries are fragments
	/// with edge spaces that join around a number, and TEXTO_39 and TEXTO_69 hold a {0}
	/// placeholder.
	/// </summary>
	static readonly LanguageSource terms = new LanguageSource {
		{ "TEXTOS/TEXTO_01", "Buy" },
		{ "TEXTOS/TEXTO_02", "No, thanks" },
		{ "TEXTOS/TEXTO_09", "Not enough bills" },
		{ "TEXTOS/TEXTO_10", "You need " },
		{ "TEXTOS/TEXTO_11", " more bills to keep flying. " },
		{ "TEXTOS/TEXTO_12", "Get " },
		{ "TEXTOS/TEXTO_13", " bills for " },
		{ "TEXTOS/TEXTO_14", "?" },
		{ "TEXTOS/TEXTO_19", "No connection" },
		{ "TEXTOS/TEXTO_20", "You need " },
		{ "TEXTOS/TEXTO_21", " more bills. " },
		{ "TEXTOS/TEXTO_22", "Connect to the internet to buy them." },
		{ "TEXTOS/TEXTO_39", "{0} support" },
		{ "TEXTOS/TEXTO_44", "Sign in" },
		{ "TEXTOS/TEXTO_45", "Sign in to see the leaderboard." },
		{ "TEXTOS/TEXTO_50", "OK" },
		{ "TEXTOS/TEXTO_51", "Cancel" },
		{ "TEXTOS/TEXTO_67", "My flight" },
		{ "TEXTOS/TEXTO_68", "I flew " },
		{ "TEXTOS/TEXTO_69", " meters! Can you beat me? #{0}" },
	};

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Returns the shared table itself, so a change made through it is seen by every caller.
	/// </summary>
	public LanguageSource GetLanguageSource () {
		return terms;
	}

	public void CompleteMission (int slot) {
		GameData.SaveMission(slot);
		GameData.SaveToDisk();
	}
}

/// <summary>
/// Terms and their English text.
/// </summary>
public class LanguageSource : Dictionary<string, string> {

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for a term that is not in the table.
	/// </summary>
	public string GetTermTranslation (string term) {
		return this[term];
	}
}
