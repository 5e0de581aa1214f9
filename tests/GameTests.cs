/*
 * Drives a simulated game scene through its button handlers, advancing frames with Engine.Step,
 * and checks panel visibility, saved GameData values and the console text printed by the store and
 * platform bridge. The constructor clears saved prefs, sets the platform to Android, makes Bridge
 * unpaid but connected, builds the scene and steps one frame. Helpers set the pressed button,
 * start a run, find the open dialog and read private banner fields. Tests share static singletons
 * and the redirected Console, so the assembly attribute runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LabCave;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs on a new scene, past its first frame, with nothing saved.</summary>
public class GameTests {

	/// <summary>
	/// These are properties, not cached fields, so a test that calls Scene.Build again reads
	/// whichever instance is current at that moment.
	/// </summary>
	static GUICallbacks callbacks { get { return GUICallbacks.instance; } }
	static GUIController gui { get { return GUIController.instance; } }
	static GameAttribute run { get { return GameAttribute.gameAttribute; } }
	/// <summary>
	/// Stock keys passed to GameData.LoadStock; summing over them counts power-ups of every kind.
	/// </summary>
	static readonly string[] powerUps = { "Impulses", "Shields", "Multipliers" };
	/// <summary>
	/// Assertions search this text for bridge messages such as "noads unpaid".
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests () {
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		Bridge.paid = false;
		Bridge.IsConnected = true;
		Scene.Build();
		// One frame is needed before handlers respond, as HandlersWaitForLoading shows; Console is
		// redirected only after it, so output from this first frame is not captured.
		Engine.Step();
		Console.SetOut(log);
	}

	static void Steps (int frames) {
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	/// <summary>
	/// Handlers that depend on which button was pressed read it from UIButton.current, so it is set
	/// before the handler runs.
	/// </summary>
	static void Click (UIButton sender, Action handler) {
		UIButton.current = sender;
		handler();
	}

	static void Play () {
		// Without this call, a first OnClickPlay can open the news panel instead of starting, as
		// OverlaysOpenAndClose shows.
		AppEventHandler.FirstTimeNewVersion();
		callbacks.OnClickPlay();
	}

	static Dialog OpenDialog () {
		return GameObject.Find("Dialog").GetComponent<Dialog>();
	}

	static string Banner (string label) {
		// Reads a private instance field of the banner by reflection; an unknown field name makes
		// GetField return null and the call throw.
		object field = typeof(ShopBoostBannerController).GetField(label, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene.banner);
		// Label fields yield their text; GameObject fields yield activeSelf as "True" or "False".
		return field is UILabel ? ((UILabel) field).text : ((GameObject) field).activeSelf.ToString();
	}

	[Fact]
	public void HandlersWaitForLoading () {
		// The scene is rebuilt without stepping, so the first options click is ignored until a
		// frame has passed.
		Scene.Build();
		callbacks.OnClickOpenOptions();
		Assert.False(gui.panelOptions.activeSelf);
		Engine.Step();
		callbacks.OnClickOpenOptions();
		Assert.True(gui.panelOptions.activeSelf);
		Assert.False(gui.panelIni.activeSelf);
	}

	[Fact]
	public void SubTabIgnoresTheFrameOfItsOpener () {
		callbacks.OnClickOpenPlayer();
		callbacks.OnClickOpenPlayerSkin();
		Assert.True(gui.IsPanelCar());
		// A sub-tab click in the same frame as its parent tab is ignored, so the switch from car
		// to skin happens only after this step.
		Engine.Step();
		callbacks.OnClickOpenPlayerSkin();
		Assert.True(gui.IsPanelSkin() && !gui.IsPanelCar() && gui.panelPlayer.activeSelf);
		callbacks.OnClickOpenShop();
		Engine.Step();
		callbacks.OnClickOpenShopBills();
		// Bills and box are clicked in the same frame; only the first click takes effect.
		callbacks.OnClickOpenShopBox();
		Assert.True(gui.IsPanelBills() && !gui.panelPlayer.activeSelf);
	}

	[Fact]
	public void OverlaysOpenAndClose () {
		callbacks.OnClickMMOpenBoxInfo();
		Assert.True(gui.panelBuyBoxInfo.activeSelf);
		callbacks.OnClickMMCloseBoxInfo();
		callbacks.OnClickPlay();
		Assert.True(gui.panelNews.activeSelf && !gui.panelBuyBoxInfo.activeSelf && !run.isPlaying);
		callbacks.OnClickMMCloseNews();
		Assert.False(gui.panelNews.activeSelf);
	}

	[Fact]
	public void SoundTogglesAndIsSaved () {
		callbacks.OnClickSound();
		Assert.True(SoundManager.Instance.music.mute);
		Assert.False(GameData.LoadSound() || gui.soundOnMark.activeSelf);
		callbacks.OnClickSound();
		Assert.False(SoundManager.Instance.gameplay.mute);
		Assert.True(gui.soundOnMark.activeSelf);
	}

	[Fact]
	public void CarsAndSkinsAreBoughtWithCoins () {
		Scene.cars.focusedElement = 1;
		Click(Scene.carBuy, callbacks.OnClickMMBuyCar);
		Assert.False(GameData.LoadOwned("Car", 1));
		// Car 1 costs 500 here: 900 leaves 400, and the skin then takes 300, leaving 100.
		GameData.SaveCoins(900);
		Click(Scene.carBuy, callbacks.OnClickMMBuyCar);
		Assert.Equal(400, GameData.LoadCoins());
		Assert.Equal(1, GameData.LoadSelected("Car"));
		Scene.skins.focusedElement = 1;
		Click(Scene.skinBuy, callbacks.OnClickMMBuySkin);
		Assert.True(GameData.LoadOwned("Skin", 1) && GameData.LoadSelected("Skin") == 1 && GameData.LoadCoins() == 100);
		// A button one level further down still finds its grid; an owned car is only selected.
		UIButton deep = new GameObject("deep").AddComponent<UIButton>();
		deep.transform.parent = new GameObject("row").transform;
		deep.transform.parent.parent = Scene.cars.transform;
		// Car 0 is already owned, so this click only selects it and the coins stay at 100.
		Scene.cars.focusedElement = 0;
		Click(deep, callbacks.OnClickMMBuyCar);
		Assert.Equal(0, GameData.LoadSelected("Car"));
		Assert.Equal(100, GameData.LoadCoins());
	}

	[Fact]
	public void MissionsBoxesAndPowerUpsArePaidFromTheBank () {
		GameData.SaveBill(15);
		Click(gui.buyMissionButtons[1], callbacks.OnClickMMBuyMission);
		// carBuy is not one of the mission buttons, so mission 0 stays unbought.
		Click(Scene.carBuy, callbacks.OnClickMMBuyMission);
		Assert.True(GameData.LoadMission(1) && !GameData.LoadMission(0));
		callbacks.OnClickMMBuyBox();
		Assert.True(gui.panelReward.activeSelf);
		Assert.Equal(1, powerUps.Sum(GameData.LoadStock));
		Click(gui.buyMissionButtons[2], callbacks.OnClickMMBuyMission);
		Assert.False(GameData.LoadMission(2));
		// The three power-up purchases together use exactly these 250 coins.
		GameData.SaveCoins(250);
		callbacks.OnClickMMBuyImpulse();
		callbacks.OnClickMMBuyFullMultiply();
		callbacks.OnClickMMBuyShield();
		Assert.Equal(0, GameData.LoadCoins());
		Assert.Equal(3, powerUps.Sum(GameData.LoadStock));
		Assert.True(gui.impulseSpark.activeSelf);
	}

	static int Shown () {
		// Parses "m:ss" or "h:mm:ss" into seconds, for example "1:02:03" gives
		// ((0*60+1)*60+2)*60+3 = 3723.
		return Scene.freeBoxTimer.text.Split(':').Aggregate(0, (seconds, field) => seconds * 60 + int.Parse(field));
	}

	static void AssertCountsTo (DateTime time) {
		// The cast truncates, and the one-second tolerance below covers a clock tick between the
		// label update and this read.
		int left = (int) (time - DateTime.UtcNow).TotalSeconds;
		Assert.InRange(Shown(), left - 1, left + 1);
		// The label has an hours field only when at least 3600 seconds remain.
		Assert.Equal(left >= 3600 ? 3 : 2, Scene.freeBoxTimer.text.Split(':').Length);
	}

	[Fact]
	public void FreeBoxLabelCountsToTheNextBoxOrTheReset () {
		Assert.False(Scene.freeBoxTimer.enabled);
		Assert.True(gui.freeBoxMark.activeSelf);
		callbacks.OnClickMMFreeBox();
		Engine.Step();
		ShopCharacter shop = ShopCharacter.instance;
		Assert.True(Scene.freeBoxTimer.enabled && gui.panelReward.activeSelf);
		// After a free box, the label counts to whichever comes first, the next box or the reset.
		AssertCountsTo(new[] { shop.GetNextFreeBoxTime(), shop.GetNextFreeBoxResetTime() }.Min());
		callbacks.OnClickMMFreeBox();
		Assert.True(gui.IsPanelBuyBox());
		// With one box allowed and no wait between boxes, only the reset time is left to count to.
		shop.maxFreeBoxes = 1;
		shop.freeBoxHours = 0;
		Engine.Step();
		AssertCountsTo(shop.GetNextFreeBoxResetTime());
	}

	[Fact]
	public void BannerShowsTheStarterOfferThenTheRegularPrice () {
		callbacks.OnClickOpenPlayer();
		Engine.Step();
		callbacks.OnClickOpenPlayerUpgrades();
		Assert.Equal("$1.99", Banner("starterPackPrice"));
		Assert.Equal("X3", Banner("starterPackShieldsAmount"));
		Assert.Equal("X1000", Banner("boostPackCoinsAmount"));
		Assert.Equal("False", Banner("boostPack"));
		// Moving the offer start 49 hours back turns the starter price into the regular one once
		// the tab is reopened on a later frame.
		GameData.SaveOfferStart(DateTime.UtcNow.AddHours(-49));
		callbacks.OnClickOpenPlayerCar();
		callbacks.OnClickOpenPlayerUpgrades();
		Engine.Step();
		callbacks.OnClickOpenPlayerUpgrades();
		Assert.Equal("$4.99", Banner("starterPackPrice"));
	}

	[Fact]
	public void StorePurchasesAnswerUnpaidUnlessPaid () {
		callbacks.OnClickMMNoAds();
		Assert.Contains("noads unpaid", log.ToString());
		Assert.False(ShopCharacter.instance.buying);
		// carBuy is not a bills button, so no bills purchase is logged.
		Click(Scene.carBuy, callbacks.OnClickPackBills);
		Assert.DoesNotContain("bills", log.ToString());
		Bridge.paid = true;
		Click(gui.buyBillsButtons[2].GetComponent<UIButton>(), callbacks.OnClickPackBills);
		// The third bills pack adds 70, and the starter pack adds 20 more, giving the 90 below.
		Assert.Equal(70, GameData.LoadBill());
		callbacks.OnClickOpenPlayer();
		Engine.Step();
		callbacks.OnClickOpenPlayerUpgrades();
		Scene.banner.OnStarterPackClicked();
		Assert.True(ShopCharacter.Instance.IsStarterPackUnlocked());
		Assert.Equal(90, GameData.LoadBill());
		Assert.Equal("True", Banner("boostPack"));
	}

	[Fact]
	public void LeaderboardAsksToSignInThenShows () {
		callbacks.OnClickOMLeaderboard();
		Assert.Equal("Sign in", OpenDialog().title);
		Assert.DoesNotContain("showLeaderboard", log.ToString());
		OpenDialog().OnClickOk();
		Assert.Contains("showLeaderboard leaderboard.distance", log.ToString());
		Assert.False(GameData.LoadShowingLeaderboard());
	}

	[Fact]
	public void OptionsAndShareCallTheBridge () {
		callbacks.OnClickOMRestore();
		Assert.False(gui.panelWait.activeSelf);
		callbacks.OnClickMail();
		callbacks.OnClickOMRateUs();
		run.distance = 42.9f;
		// The distance 42.9 is shared as 42 meters.
		callbacks.OnClickGPShare();
		Assert.Contains("nothing to restore", log.ToString());
		Assert.Contains("Plane Game support (ANDROID - V1.0)", log.ToString());
		Assert.Contains("rating prompt", log.ToString());
		Assert.Contains("I flew 42 meters! Can you beat me? #PlaneGame", log.ToString());
	}

	[Fact]
	public void PlayStartsARunUnlessThePlaneIsLocked () {
		// Car 2 is not owned, so play does not start a run.
		GameData.SaveSelected("Car", 2);
		Play();
		Assert.False(run.isPlaying);
		GameData.SaveSelected("Car", 0);
		callbacks.OnClickPlay();
		Steps(10);
		Assert.True(gui.panelGame.activeSelf && !gui.panelIni.activeSelf);
		// Ten frames cover about 2 meters, roughly 0.2 per frame.
		Assert.InRange(run.distance, 1.9f, 2.1f);
	}

	[Fact]
	public void SaveMeIsPaidFromTheBankThenTheRunsBills () {
		Play();
		GameData.SaveBill(3);
		run.bill = 4;
		// Save-me costs 5 here: the 3 banked bills go first, then 2 of the run's 4, leaving 0 and
		// 2.
		run.life = 0;
		Engine.Step();
		Assert.True(gui.panelSaveMe.activeSelf);
		callbacks.OnClickGPSaveMe();
		Assert.True(run.life == 1 && !gui.panelSaveMe.activeSelf);
		Assert.Equal(0, GameData.LoadBill());
		Assert.Equal(2, run.bill);
		// After one use the next save-me costs 10.
		Assert.Equal(10, GameController.instance.GetSaveMeCost());
		// The run's 2 bills cannot cover 200, so the countdown runs out and the score panel opens.
		GameController.instance.saveMeCost = 200;
		run.life = 0;
		Engine.Step();
		callbacks.OnClickGPSaveMe();
		Steps(300);
		Assert.True(gui.panelScore.activeSelf);
	}

	[Fact]
	public void SaveMeShortOfBillsOffersAPackAndTheCountdownWaits () {
		Play();
		run.life = 0;
		Engine.Step();
		Bridge.IsConnected = false;
		callbacks.OnClickGPSaveMe();
		Assert.Equal("No connection", OpenDialog().title);
		OpenDialog().OnClickOk();
		Bridge.IsConnected = true;
		callbacks.OnClickGPSaveMe();
		// With no bills at all, the shortfall equals the full cost of 5.
		Assert.Contains("You need 5 more bills to keep flying. Get 25 bills for $1.99?", OpenDialog().message);
		Steps(300);
		// The countdown does not advance while the offer dialog is open.
		Assert.False(gui.panelScore.activeSelf);
		OpenDialog().OnClickOk();
		Assert.Contains("bills2 unpaid", log.ToString());
		// Bills gathered in the run are banked when it ends, which gives the 3 saved below.
		run.bill = 3;
		Steps(300);
		Assert.True(gui.panelScore.activeSelf && gui.cameraScore.activeSelf && !run.isPlaying);
		Assert.Equal(3, GameData.LoadBill());
	}

	[Fact]
	public void SaveMeIsFreeOffMobileAndAfterTheVideo () {
		// Off a mobile platform, save-me costs nothing and the video restores life one frame
		// later.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Scene.Build();
		Engine.Step();
		Play();
		run.life = 0;
		callbacks.OnClickGPSaveMe();
		Assert.Equal(1, run.life);
		run.life = 0;
		callbacks.OnClickGPSaveMeVideo();
		Assert.Equal(0, run.life);
		Engine.Step();
		Assert.Equal(1, run.life);
	}

	[Fact]
	public void BackAndHomeBankTheRunsBills () {
		Play();
		run.bill = 7;
		callbacks.OnClickGPBack();
		Assert.True(gui.panelIni.activeSelf && !run.isPlaying);
		Play();
		run.bill = 5;
		callbacks.OnClickGPHome();
		// Back banks 7 and home banks 5, for a total of 7 + 5 = 12.
		Assert.Equal(12, GameData.LoadBill());
		Assert.True(gui.panelIni.activeSelf && !run.isPlaying && SoundManager.Instance.music.isPlaying);
	}

	[Fact]
	public void PauseAndSuspendStopTheRunUntilResumed () {
		Play();
		callbacks.OnClickGPPause();
		float distance = run.distance;
		Steps(10);
		Assert.True(gui.panelPause.activeSelf && run.distance == distance);
		callbacks.OnClickGPResume();
		// The run stays frozen for 140 frames after resume and moves again within the next 20.
		Steps(140);
		Assert.Equal(distance, run.distance);
		Steps(20);
		Assert.True(run.distance > distance && !gui.panelPause.activeSelf);
		callbacks.OnClickGPSuspend();
		Assert.True(run.suspended && AudioListener.volume == 0);
		callbacks.OnClickGPResumeSuspend();
		Assert.True(!run.suspended && AudioListener.volume == 1);
	}

	[Fact]
	public void ImpulseUsesTheStockAndDoesTheTutorialStep () {
		Play();
		Assert.True(GameController.instance.IsDoingTutorial());
		// With no impulses in stock, the first use only ends the tutorial step and starts no
		// nitro.
		callbacks.OnClickGPUseImpulse();
		Assert.False(GameController.instance.IsDoingTutorial());
		Assert.True(run.nitroTime <= 0);
		GameData.SaveCoins(100);
		callbacks.OnClickGPBuyImpulse();
		callbacks.OnClickGPUseImpulse();
		Steps(10);
		Assert.Equal(0, GameData.LoadStock("Impulses"));
		// With the impulse active, ten frames cover about 4 meters, twice the plain rate seen in
		// PlayStartsARunUnlessThePlaneIsLocked.
		Assert.InRange(run.distance, 3.9f, 4.1f);
	}
}
