/*
 * Receives button presses from the menus, shop and gameplay screens and forwards each one to
 * shared singletons such as GUIController, ShopCharacter, GameController,
 * UsePowerUpViewController, GameData and Bridge. Most handlers do nothing until PatternSystem
 * reports that loading is complete. Purchases set ShopCharacter.instance.buying before calling
 * Bridge.buyProduct. The revive flow spends banked and in-run bucks, or shows a dialog that stores
 * the chosen pack id and buys it when confirmed. The field clicIniDB is shared between the
 * handlers that open top-level panels and the sub-tab handlers, so a tab click in the same frame
 * as the panel-opening click is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LabCave;
using KidozSDK;
using Purchases;

/// <summary>
/// Handlers that skip the loading check include OnClickGPHome, OnClickGPBack,
/// OnGPSaveMeVideoComplete, OnClickPackCoins and OnClickPackBills, so they act even while loading.
/// </summary>
public class GUICallbacks : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it holds whichever instance woke last; Instance returns the same reference.
	/// </summary>
	public static GUICallbacks instance;
	public static GUICallbacks Instance { get { return instance; }}
	
	/// <summary>
	/// Computed once in Awake. OnClickGPSaveMe reads it when the player lacks bucks: false grants
	/// the revive anyway, and true offers a buck pack.
	/// </summary>
	private bool isiOSorAndroid;
	/// <summary>
	/// Time.time of the last click that opened a top-level panel; ClicOnDownbarIni compares it with
	/// the current frame's time.
	/// </summary>
	private float clicIniDB;
	
	void Awake () {
		instance = this;
		isiOSorAndroid = (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
	}

	public void OnClickMMBuyCar () {
		if (PatternSystem.instance.GetLoadingComplete()){
			// The pressed button may sit directly under the grid or one level deeper, so the
			// parent is tried first and then the grandparent.
			GUIGrid grid = UIButton.current.transform.parent.GetComponent<GUIGrid>();
			if (grid == null){
				grid = UIButton.current.transform.parent.parent.GetComponent<GUIGrid>();
			}
			ShopCharacter.instance.BuyCar(grid.GetFocusedElement());
		}
	}	
	
	public void OnClickMMBuySkin () {
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.BuySkin(UIButton.current.transform.parent.GetComponent<GUIGrid>().GetFocusedElement());
		}
	}
	
	public void OnClickMMBuyMission () {
		if (PatternSystem.instance.GetLoadingComplete()){
			// Only the three registered mission buttons match; a press from any other button buys
			// nothing.
			if (UIButton.current.gameObject == GUIController.instance.buyMissionButtons[0].gameObject){
				ShopCharacter.instance.BuyMission(0);
			} else if (UIButton.current.gameObject == GUIController.instance.buyMissionButtons[1].gameObject){
				ShopCharacter.instance.BuyMission(1);
			} else if (UIButton.current.gameObject == GUIController.instance.buyMissionButtons[2].gameObject){
				ShopCharacter.instance.BuyMission(2);
			}
		}
	}
	
	public void OnClickMMBuyBox () {
		if (PatternSystem.instance.GetLoadingComplete()){
			// The reward panel opens only when BuyBox reports success.
			if (ShopCharacter.instance.BuyBox()) {
				GUIController.instance.OpenPanelReward(GUIController.RewardType.Box);
			}
		}
	}
	
	public void OnClickMMOpenBoxInfo () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelBuyBoxInfo ();	
		}
	}
	
	public void OnClickMMCloseBoxInfo () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.ClosePanelBuyBoxInfo();	
		}
	}
	
	public void OnClickMMCloseNews () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.ClosePanelNews();	
		}
	}
	
	public void OnClickMMBuyImpulse () {
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.BuyImpulse(1);
			GUIController.instance.ImpulseSpark();
		}
	}
	public void OnClickMMBuyShield () {
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.BuyShield(1);
			GUIController.instance.ShieldSpark();
		}
	}
	public void OnClickMMBuyFullMultiply () {
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.BuyFullMultiply(1);
			GUIController.instance.FullMultSpark();
		}
	}
	
	public void OnClickMMFreeBox() {
		if (PatternSystem.instance.GetLoadingComplete()){
			// Hides the Kidoz feed button before the flow either grants a free box or opens the
			// buy-box panel.
			Kidoz.changeFeedButtonVisibility(false);
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
			if (ShopCharacter.instance.IsFreeBoxAvailable()){
				ShopCharacter.instance.FreeBox();
			} else {
				GUIController.instance.OpenPanelBuyBox();	
			}
		}
	}
	
	public void OnClickMMNoAds() {
		if (PatternSystem.instance.GetLoadingComplete()){
			// The buying flag is raised before the store call so purchase callbacks can tell that
			// a purchase is in progress.
			ShopCharacter.instance.buying = true;
			Bridge.buyProduct("com.sysalio.mini.planes.2112.noads");
		}
	}
	
	public void OnClickPlay(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// Locked characters cannot start a run. The first tap after a version change opens the
			// news panel instead of playing.
			if (ShopCharacter.instance.IsCurrentPlayerUnlocked()){
				if (AppEventHandler.FirstTimeNewVersion()){
					GUIController.instance.OpenPanelNews();	
				} else {
					GUIController.instance.cameraScore.SetActive(false);
					GUIController.instance.Play();
					if (Kidoz.panelLoaded){
						Kidoz.changeFeedButtonVisibility(false);
					}
				}
			}
		}
	}
	
	public void OnClickSound(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// Toggles the stored flag and writes it to disk, then reads it back to choose between
			// mute and unmute, so audio always follows the saved value.
			GameData.SaveSound(!GameData.LoadSound());
			GameData.SaveToDisk();
			if (GameData.LoadSound ()){
				SoundManager.Instance.UnMute();
			} else {
				SoundManager.Instance.Mute();	
			}
			GUIController.instance.UpdateSoundBtt();
		}
	}
	
	public void OnClickOMLeaderboard(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// When the player is not signed in, sign-in is started and a dialog is shown.
			// Confirming it stores the leaderboard flag and starts sign-in again
			// (OnDialogComplete).
			if (AppEventHandler.IsPlayerGameCenterAuthenticated()){
				Bridge.showLeaderboard(AppEventHandlerData.Instance.LeaderboardId);
			} else {
				Bridge.initGameCenterManager();
				Dialog okDialog = Dialog.Create(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_44"),
				                      Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_45"), 
				                      Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_50"), 
				                      Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_51"));
				okDialog.OnComplete += OnDialogComplete;
			}
		}
	}
	
	void OnDialogComplete(bool result) {
		if (result){
			GameData.SaveShowingLeaderboard(true);
			Bridge.initGameCenterManager();
		}
	}
	
	public void OnClickOMRateUs(){
		if (PatternSystem.instance.GetLoadingComplete()){
			UniRate.Instance.RateIfNetworkAvailable();
		}
	}
	
	public void OnClickMail(){
		if (PatternSystem.instance.GetLoadingComplete()){
			string email = "support@game-contact.example";
			// The subject is the translated TEXTO_39 format filled with the game name, plus a
			// platform tag and the bundle version. Any platform other than iPhone is labelled
			// ANDROID.
			string subject = String.Format(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_39"), AppEventHandlerData.Instance.GameName) + (Application.platform == RuntimePlatform.IPhonePlayer ? " (IOS - V" : " (ANDROID - V") + AppEventHandlerData.Instance.BundleVersion + ")";
			Bridge.sendMail(subject, email);
		}
	}
	
	public void OnClickOMRestore(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// The wait panel is shown before the restore request so the user sees progress while
			// the store answers.
			GUIController.instance.OpenPanelWait();
			Bridge.restorePurchases();
		}
	}
	
	public void OnClickGPOpenConsumibles () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelConsumibles();
		}
	}
	
	public void OnClickGPCloseConsumibles () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.ClosePanelConsumibles();
		}
	}
	
	public void OnClickGPUseImpulse () {
		if (PatternSystem.Instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.UseNitro();
		}
		
		// The tutorial step is reported even when loading is not complete, because this check sits
		// outside the loading gate.
		if (GameController.instance.IsDoingTutorial()){
			GameController.instance.TutorialStepDone("nitro", "DoubleTap");
		}
	}
	
	public void OnClickGPBuyImpulse () {
		if (PatternSystem.instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.BuyNitro();
		}
	}
	
	public void OnClickGPUseShield () {
		if (PatternSystem.instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.UseShield();
		}
	}
	
	public void OnClickGPBuyShield () {
		if (PatternSystem.instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.BuyShield();
		}
	}
	
	public void OnClickGPUseFullMultiply () {
		if (PatternSystem.instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.UseFullMultiply();
		}
	}
	
	public void OnClickGPBuyFullMultiply () {
		if (PatternSystem.instance.GetLoadingComplete()){
			UsePowerUpViewController.Instance.BuyFullMultiply();
		}
	}
	
	public void OnClickGPSuspend () {
		if (PatternSystem.instance.GetLoadingComplete()){
			// Suspending requires a running game with lives left. It silences all audio through
			// AudioListener.volume, which OnClickGPResume later sets back to 1.
			if (GameAttribute.gameAttribute.isPlaying){
				if (GameAttribute.gameAttribute.life > 0){
					AudioListener.volume = 0;
					SoundManager.Instance.PauseGameplaySounds();
					GameAttribute.gameAttribute.Pause();
					GameAttribute.gameAttribute.suspended = true;
					Bridge.logScreenGoogleAnalytics("Pause", null);
				}
			}
		}
	}
	
	public void OnClickGPResumeSuspend () {
		// The suspended flag is cleared before resuming, so it is reset even if the loading check
		// in OnClickGPResume fails.
		GameAttribute.gameAttribute.suspended = false;
		OnClickGPResume();
	}
	
	public void OnClickGPPause () {
		if (PatternSystem.instance.GetLoadingComplete()){
			if (GameController.instance.IsPlaying()){
				if (GameAttribute.gameAttribute.life > 0){
					GUIController.instance.Pause();
				}
			}
		}
	}
	
	public void OnClickGPResume () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.Resume(GameController.instance.resumeTime);
			AudioListener.volume = 1;
		}
	}
	
	public void OnClickGPSaveMe () {
		if (PatternSystem.instance.GetLoadingComplete()){
			// Affordability counts banked bucks (GameData) plus bucks collected in this run
			// (GameAttribute.bill).
			if (GameData.LoadBill() + GameAttribute.gameAttribute.bill >= GameController.instance.GetSaveMeCost()){
				// Descuenta la cantidad de dólares
				int billBank = GameData.LoadBill();
				// The bank is charged first, and any remainder comes from the run. Example: bank
				// 30, run 20, cost 40 gives bank 0 and run 20-(40-30)=10. With bank 50, the bank
				// becomes 10 and the run is untouched.
				if (billBank >= GameController.instance.GetSaveMeCost ()){
					billBank = billBank - GameController.instance.GetSaveMeCost();
					GameData.SaveBill(billBank);
				} else {
					GameData.SaveBill(0);
					GameAttribute.gameAttribute.bill = GameAttribute.gameAttribute.bill - 
					(GameController.instance.GetSaveMeCost() - billBank);
				}
				// Free revives (cost 0) are not logged. The balance event reports the total left
				// after the deduction.
				if (GameController.instance.GetSaveMeCost()>0){
					Bridge.logEventGoogleAnalytics("SaveMe",((BossManager.Instance.BossIsOnScene)?"Boss":"Level") + BossManager.Instance.GameLevel,"Bucks" + GameController.Instance.GetSaveMeCost(), null);
					Bridge.logEventGoogleAnalytics("BucksBalanceChange","SaveMe-" + GameController.Instance.GetSaveMeCost(),(GameData.LoadBill() + GameAttribute.gameAttribute.bill).ToString(), null);
				}
				
				GUIController.instance.SaveMeOff();
				GameController.instance.SaveMe();
				GameData.SaveToDisk();
			} else {
				// On platforms other than iOS and Android, an unaffordable revive is granted
				// without payment.
				if (!isiOSorAndroid){
					GUIController.instance.SaveMeOff();
					GameController.instance.SaveMe();	
				} else {
					ShopCharacter.instance.CurrentAffiliation = "SaveMe";
					int totalBills = GameData.LoadBill() + GameAttribute.gameAttribute.bill;
					// costSaveMe is the shortfall. Example: cost 40 with 15 bucks in total gives
					// 25.
					int costSaveMe = GameController.instance.GetSaveMeCost() - totalBills;
					// Starts at index 1, so BuckPacks[0] is never offered. The first pack that
					// covers the cost is chosen. If no pack is large enough, no dialog appears and
					// the countdown is not paused.
					for (int i = 1; i < PurchasesManager.Instance.BuckPacks.Length; i++){
						if (totalBills + PurchasesManager.Instance.BuckPacks[i].BucksAmount >= GameController.instance.GetSaveMeCost()){
							GameController.instance.PauseSaveMeCountDown();
							// With the store ready, the player is offered the pack. Otherwise the
							// store load is started and an info dialog is shown, and closing it
							// resets the revive.
							if (Bridge.IsStoreLoaded && Bridge.IsConnected){
								Dialog okDialog = Dialog.Create(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_09"),
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_10") + costSaveMe.ToString() + 
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_11") +
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_12") + 
								                                PurchasesManager.Instance.BuckPacks[i].BucksAmount.ToString() + 
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_13") +
								                                Bridge.getProductLocalizedPrice(PurchasesManager.Instance.BuckPacks[i].Id) + 
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_14"),
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_01"), 
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_02"));
								// The pack id is saved before the dialog result arrives because
								// OnBuyMoreCoinsDialogComplete reads it back from GameData rather
								// than from the loop.
								GameData.SavePackageToBuy(PurchasesManager.Instance.BuckPacks[i].Id);
								okDialog.OnComplete += OnBuyMoreCoinsDialogComplete;
								break;
							} else {
								Bridge.loadStore();
								Dialog okDialog = Dialog.Create(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_19"),
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_20") + costSaveMe.ToString() +
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_21") +
								                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_22"));
								okDialog.OnComplete += OnCompleteMessage;
								break;	
							}
						} 
					}
				}	
			}
		}
	}
	
	public void OnClickGPSaveMeVideo () {
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.FreeSaveMe();
		}
	}
	
	public void OnGPSaveMeVideoComplete () {
		Bridge.logEventGoogleAnalytics("SaveMe",((BossManager.Instance.BossIsOnScene)?"Boss":"Level") + BossManager.Instance.GameLevel, "Video", null);
		// Called when the rewarded video finishes; the revive itself is deferred through doSaveMe.
		StartCoroutine(doSaveMe());
	}
	
	IEnumerator doSaveMe () {
		// The UI and game changes wait for the end of the current frame instead of running inside
		// the video callback.
		yield return new WaitForEndOfFrame();
		GUIController.instance.SaveMeOff();
		GameController.instance.SaveMe();
		GameController.instance.ResetSaveMe();
	}
	
	
	void OnBuyMoreCoinsDialogComplete(bool result) {
		if (result){
			// que hacer si confirmacion de compra de dolares
			ShopCharacter.instance.buying = true;
			// Marks this buck purchase as started from the revive flow, and then buys the pack id
			// saved by OnClickGPSaveMe.
			GameData.SaveBuyingNutsFromSaveMe(true);
			Bridge.buyProduct(GameData.LoadPackageToBuy());
		} else {
			// que hacer si negacion de compra de dolares
			GameController.instance.ResetSaveMe();
		}
	}
	
	void OnCompleteMessage(bool result) {
		// Any answer, including OK, resets the revive state.
		GameController.instance.ResetSaveMe();
	}
	
	public void OnClickGPHome () {
		// Returning home restores the Kidoz feed button when its panel is loaded, the reverse of
		// the hiding done when panels open.
		SoundManager.Instance.BackToHome();
		GUIController.instance.Home();
		IconPromotionsViewController.ChangeCrossPromotion();
		if (Kidoz.panelLoaded){
			Kidoz.changeFeedButtonVisibility(true);
		}
	}
	
	public void OnClickGPBack() {
		// Hides the score camera, opens the start panel and ends the run, then rotates the cross
		// promotion.
		GUIController.instance.cameraScore.SetActive(false);
		GUIController.instance.OpenPanelIni();
		GameController.instance.EndPlaying();
		IconPromotionsViewController.ChangeCrossPromotion();
		if (Kidoz.panelLoaded){
			Kidoz.changeFeedButtonVisibility(true);
		}
	}
	
	public void OnClickGPShare(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// Distance is truncated to an int. Spaces are removed from the game name before it is
			// formatted into TEXTO_69.
			int distance = (int)GameAttribute.gameAttribute.distance;
			Bridge.startShareIntent(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_67"),
			                                Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_68")+ distance +
			        (String.Format(Missions.instance.GetLanguageSource().GetTermTranslation("TEXTOS/TEXTO_69"),AppEventHandlerData.Instance.GameName.Replace(" ", string.Empty))));
		}
	}
	
	public void OnClickGPCoinsx2(){
		if (PatternSystem.instance.GetLoadingComplete()){
			// Same pattern as the other purchases: the buying flag comes first, then the fixed
			// product id.
			ShopCharacter.instance.buying = true;
			Bridge.buyProduct("com.sysalio.mini.planes.2112.doublecoins");
		}
	}
	
	public void OnClickPackCoins(){
		// Linear search for the pressed button. Its position picks the pack, so buyCoinsButtons
		// must follow the order of CoinPacks. If no button matches, index ends at the array length
		// and nothing is bought.
		int index = 0;
		while(index < GUIController.Instance.buyCoinsButtons.Length && 
			UIButton.current.gameObject != GUIController.Instance.buyCoinsButtons[index]) {
			index++;
		}
		if (index < GUIController.Instance.buyCoinsButtons.Length) {
			ShopCharacter.instance.buying = true;
			LabCave.Bridge.buyProduct(PurchasesManager.Instance.CoinPacks[index].Id);
		}
	}
	public void OnClickPackBills(){
		// Same matching as OnClickPackCoins, against buyBillsButtons and BuckPacks.
		int index = 0;
		while(index < GUIController.Instance.buyBillsButtons.Length && 
			UIButton.current.gameObject != GUIController.Instance.buyBillsButtons[index]) {
			index++;
		}
		if (index < GUIController.Instance.buyBillsButtons.Length) {
			ShopCharacter.instance.buying = true;
			LabCave.Bridge.buyProduct(PurchasesManager.Instance.BuckPacks[index].Id);
		}
	}
	
	public void OnClickPack(){
		if (PatternSystem.instance.GetLoadingComplete()){
			ShopCharacter.instance.buying = true;
			// The pressed banner's position among bannersBtt selects which of the three fixed
			// offer products is bought.
			if (UIButton.current.gameObject == GUIController.instance.bannersBtt[0]){
				Bridge.buyProduct("com.sysalio.mini.planes.2112.boostpackoffer");
			} else if (UIButton.current.gameObject == GUIController.instance.bannersBtt[1]){
				Bridge.buyProduct("com.sysalio.mini.planes.2112.unlockalloffer");
			} else if (UIButton.current.gameObject == GUIController.instance.bannersBtt[2]){
				Bridge.buyProduct("com.sysalio.mini.planes.2112.starterpackoffer");
			}
		}
	}
	
	public void OnClickOpenIni () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelIni();
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(true);
			}
		}
	}
	
	public void OnClickOpenPlayer () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelPlayer();
			// Records the frame of this click so that a tab handler reached in the same frame is
			// rejected by IsCorrectTouch.
			clicIniDB = Time.time;
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}
	
	/// <summary>
	/// Tab handlers open a sub-panel only when IsCorrectTouch holds and that sub-panel is not
	/// already shown, so repeated taps do not reopen it.
	/// </summary>
	public void OnClickOpenPlayerSkin () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelSkin()){
			GUIController.instance.OpenPanelSkin();
		}
	}
	
	public void OnClickOpenPlayerCar () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelCar()){
			GUIController.instance.OpenPanelCar();
		}
	}
	
	public void OnClickOpenPlayerUpgrades () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelUpgrades()){
			GUIController.instance.OpenPanelOffers();
		}
	}
	
	public void OnClickOpenMission () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelMission();
			clicIniDB = Time.time;
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}
	public void OnClickOpenMissionGP() {
		if (IsCorrectTouch && !GUIController.instance.IsPanelMissionGP()){
			GUIController.instance.OpenPanelMissionGP(true);
		}
	}
	public void OnClickOpenMissionDaily() {
		if (IsCorrectTouch && !GUIController.instance.IsPanelMissionDaily()){
			GUIController.instance.OpenPanelMissionDaily();
		}
	}
	public void OnClickOpenMissionCollect() {
		if (IsCorrectTouch && !GUIController.instance.IsPanelMissionCollect()){
			GUIController.instance.OpenPanelMissionCollect();
		}
	}
	
	public void OnClickOpenShop () {
		Debug.Log ("OnClick open shop");
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelCoins();
			// Stamps the click frame like the other panel-opening handlers, which blocks sub-tab
			// handlers during this frame.
			clicIniDB = Time.time;
		}
	}
	
	public void OnClickOpenShopIni () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelBuyConsum();
			clicIniDB = Time.time;
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}
	
	public void OnClickOpenShopCoins () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelCoins()){
			// The timestamp is taken before the panel opens, so a nested tab reached in the same
			// frame is blocked.
			clicIniDB = Time.time;
			GUIController.instance.OpenPanelCoins();
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}
	
	public void OnClickOpenShopBills () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelBills()){
			clicIniDB = Time.time;
			GUIController.Instance.OpenPanelBills();
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}
	
	public void OnClickOpenShopConsum () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelBuyConsum()){
			GUIController.instance.OpenPanelBuyConsum();
		}
	}
	
	public void OnClickOpenShopBox () {
		if (IsCorrectTouch && !GUIController.instance.IsPanelBuyBox()){
			GUIController.instance.OpenPanelBuyBox();
		}
	}
	
	public void OnClickOpenOptions () {
		if (PatternSystem.instance.GetLoadingComplete()){
			GUIController.instance.OpenPanelOptions();
			if (Kidoz.panelLoaded){
				Kidoz.changeFeedButtonVisibility(false);
			}
		}
	}

	/// <summary>
	/// True only after loading completes and outside the frame in which a top-level panel was
	/// opened.
	/// </summary>
	private bool IsCorrectTouch {
		get { return (PatternSystem.instance.GetLoadingComplete() && !ClicOnDownbarIni()); }
	}
	
	/// <summary>
	/// Time.time is constant within a frame. Example: OnClickOpenPlayer at 12.5 sets clicIniDB to
	/// 12.5, so a tab handler in that frame sees a match and is ignored, while the next frame has a
	/// larger time and passes.
	/// </summary>
	private bool ClicOnDownbarIni(){
		return (clicIniDB == Time.time);
	}
	
}
