/*
 * Switches the menu and play panels by setting active flags only. Open turns on the chosen panel
 * and turns off the rest of a sibling list, OpenScreen applies it to the nine top-level screens,
 * and OpenTab opens a parent screen before choosing among its tabs. Overlays and marks are
 * switched on or off one by one. Play, Pause, Resume and Home also drive GameController and
 * GameAttribute, so the shown panel and the run's state change together.
 */
using UnityEngine;

/// <summary>
/// The menus and the play screen. Opening a screen hides the other screens, a tab hides its
/// sibling tabs, and an overlay opens and closes on top. Panels are set in the scene.
/// </summary>
public class GUIController : MonoBehaviour {

	/// <summary>
	/// GameController, ShopCharacter and AppEventHandler reach the panels through this field, and
	/// it is null until this component's Awake has run.
	/// </summary>
	public static GUIController instance;
	public static GUIController Instance { get { return instance; }}

	public enum RewardType { Box }

	public GameObject panelIni, panelPlayer, panelMission, panelShop, panelOptions, panelGame, panelPause, panelSaveMe, panelScore;
	public GameObject panelCar, panelSkin, panelOffers;
	public GameObject panelMissionGP, panelMissionDaily, panelMissionCollect;
	public GameObject panelCoins, panelBills, panelBuyConsum, panelBuyBox;
	public GameObject panelNews, panelBuyBoxInfo, panelReward, panelWait, panelConsumibles;
	public GameObject freeBoxMark, impulseSpark, shieldSpark, fullMultSpark, soundOnMark, cameraScore;

	public UIButton[] buyMissionButtons;
	/// <summary>In the order of PurchasesManager's CoinPacks and BuckPacks.</summary>
	public GameObject[] buyCoinsButtons, buyBillsButtons;
	public GameObject[] bannersBtt;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Start runs after every Awake, so other scripts' instances exist when the start screen opens
	/// and the sound mark is set.
	/// </summary>
	void Start () {
		OpenPanelIni();
		UpdateSoundBtt();
	}

	/// <summary>
	/// Each sibling ends active only if it is the panel itself. A panel missing from the list is
	/// left as it was, and an empty list changes nothing. Example: Open(panelSkin, panelCar,
	/// panelSkin, panelOffers) hides car and offers and shows skin.
	/// </summary>
	void Open (GameObject panel, params GameObject[] siblings) {
		foreach (GameObject sibling in siblings) sibling.SetActive(sibling == panel);
	}

	public void OpenScreen (GameObject screen) {
		// Pause and save-me are in this list, so any screen change hides them. Overlays such as
		// news or reward are not, so they stay open across screen changes.
		Open(screen, panelIni, panelPlayer, panelMission, panelShop, panelOptions, panelGame, panelPause, panelSaveMe, panelScore);
	}

	/// <summary>
	/// The screen opens first, so the chosen tab is shown under an active parent. Then the tab is
	/// chosen among its siblings only.
	/// </summary>
	void OpenTab (GameObject screen, GameObject tab, params GameObject[] tabs) {
		OpenScreen(screen);
		Open(tab, tabs);
	}

	public void OpenPanelIni () { OpenScreen(panelIni); }
	public void OpenPanelOptions () { OpenScreen(panelOptions); }

	/// <summary>
	/// The player screen always lands on its car tab.
	/// </summary>
	public void OpenPanelPlayer () { OpenPanelCar(); }
	public void OpenPanelCar () { OpenPlayerTab(panelCar); }
	public void OpenPanelSkin () { OpenPlayerTab(panelSkin); }
	public void OpenPanelOffers () { OpenPlayerTab(panelOffers); }
	void OpenPlayerTab (GameObject tab) { OpenTab(panelPlayer, tab, panelCar, panelSkin, panelOffers); }
	/// <summary>
	/// activeSelf is the tab's own flag, so a tab left on when its screen was closed still reads
	/// true.
	/// </summary>
	public bool IsPanelCar () { return panelCar.activeSelf; }
	public bool IsPanelSkin () { return panelSkin.activeSelf; }
	public bool IsPanelUpgrades () { return panelOffers.activeSelf; }

	/// <summary>
	/// The mission screen always lands on its GP tab.
	/// </summary>
	public void OpenPanelMission () { OpenPanelMissionGP(true); }
	public void OpenPanelMissionGP (bool fromMenu) { OpenMissionTab(panelMissionGP); }
	public void OpenPanelMissionDaily () { OpenMissionTab(panelMissionDaily); }
	public void OpenPanelMissionCollect () { OpenMissionTab(panelMissionCollect); }
	void OpenMissionTab (GameObject tab) { OpenTab(panelMission, tab, panelMissionGP, panelMissionDaily, panelMissionCollect); }
	public bool IsPanelMissionGP () { return panelMissionGP.activeSelf; }
	public bool IsPanelMissionDaily () { return panelMissionDaily.activeSelf; }
	public bool IsPanelMissionCollect () { return panelMissionCollect.activeSelf; }

	public void OpenPanelCoins () { OpenShopTab(panelCoins); }
	public void OpenPanelBills () { OpenShopTab(panelBills); }
	public void OpenPanelBuyConsum () { OpenShopTab(panelBuyConsum); }
	public void OpenPanelBuyBox () { OpenShopTab(panelBuyBox); }
	void OpenShopTab (GameObject tab) { OpenTab(panelShop, tab, panelCoins, panelBills, panelBuyConsum, panelBuyBox); }
	public bool IsPanelCoins () { return panelCoins.activeSelf; }
	public bool IsPanelBills () { return panelBills.activeSelf; }
	public bool IsPanelBuyConsum () { return panelBuyConsum.activeSelf; }
	public bool IsPanelBuyBox () { return panelBuyBox.activeSelf; }

	/// <summary>
	/// These overlays switch on their own and leave the open screen and tabs as they are.
	/// </summary>
	public void OpenPanelNews () { panelNews.SetActive(true); }
	public void ClosePanelNews () { panelNews.SetActive(false); }
	public void OpenPanelBuyBoxInfo () { panelBuyBoxInfo.SetActive(true); }
	public void ClosePanelBuyBoxInfo () { panelBuyBoxInfo.SetActive(false); }
	public void OpenPanelConsumibles () { panelConsumibles.SetActive(true); }
	public void ClosePanelConsumibles () { panelConsumibles.SetActive(false); }
	public void OpenPanelReward (RewardType type) { panelReward.SetActive(true); }
	public void OpenPanelWait () { panelWait.SetActive(true); }

	public void EnableFreeBoxBtt () { freeBoxMark.SetActive(true); }
	public void ImpulseSpark () { impulseSpark.SetActive(true); }
	public void ShieldSpark () { shieldSpark.SetActive(true); }
	public void FullMultSpark () { fullMultSpark.SetActive(true); }
	/// <summary>
	/// LoadSound defaults to true, so with no saved setting the mark shows sound on.
	/// </summary>
	public void UpdateSoundBtt () { soundOnMark.SetActive(GameData.LoadSound()); }

	/// <summary>
	/// The game screen opens first. StartPlaying then resets life to 1 and distance and bills to 0,
	/// and clears the resume delay.
	/// </summary>
	public void Play () {
		OpenScreen(panelGame);
		GameController.instance.StartPlaying();
	}

	/// <summary>
	/// The pause panel is switched on directly, not through OpenScreen, so the game screen stays
	/// shown beneath it. GameAttribute stops the distance until Resume.
	/// </summary>
	public void Pause () {
		panelPause.SetActive(true);
		GameAttribute.gameAttribute.Pause();
	}

	/// <summary>The game goes on seconds after the pause panel closes.</summary>
	public void Resume (float seconds) {
		// GameAttribute holds the run until Time.time reaches now plus seconds. Example: Resume(3)
		// at time 10 lets the distance grow again from time 13.
		panelPause.SetActive(false);
		GameAttribute.gameAttribute.Resume(seconds);
	}

	/// <summary>
	/// Only the panel is hidden. GameController's save-me state and countdown are left unchanged.
	/// </summary>
	public void SaveMeOff () { panelSaveMe.SetActive(false); }

	/// <summary>
	/// EndPlaying adds the run's bills to the saved bills and writes them to disk.
	/// </summary>
	public void Home () {
		OpenPanelIni();
		GameController.instance.EndPlaying();
	}
}
