/*
 * Fills a shop banner with either a starter pack or a boost pack, showing store prices and item
 * counts, and starts purchases from button clicks. OnEnable picks which pack is visible and fills
 * every label. A click calls buyPack, which subscribes onTransactionFinished to the transaction
 * event and asks the store to buy. When the purchase succeeds, the handler swaps the banner to the
 * boost pack.
 */
using UnityEngine;
using Purchases;

public class ShopBoostBannerController : MonoBehaviour {

	#region SerializeFields
	[SerializeField] private UILabel starterPackPrice;
	[SerializeField] private UILabel boostPackPrice;

	[SerializeField] private UILabel starterPackImpulsesAmount;
	[SerializeField] private UILabel starterPackShieldsAmount;
	[SerializeField] private UILabel starterPackMultipliersAmount;
	[SerializeField] private UILabel starterPackCoinsAmount;
	[SerializeField] private UILabel starterPackBucksAmount;

	[SerializeField] private UILabel boostPackImpulsesAmount;
	[SerializeField] private UILabel boostPackShieldsAmount;
	[SerializeField] private UILabel boostPackMultipliersAmount;
	[SerializeField] private UILabel boostPackCoinsAmount;
	[SerializeField] private UILabel boostPackBucksAmount;



	[SerializeField] private GameObject starterPack;
	[SerializeField] private GameObject boostPack;
	#endregion

	[SerializeField]
	private TimerOfferController starterLimitedOfferController;

	/// <summary>
	/// Does nothing until the pattern system exists and has finished loading, so the labels keep
	/// their previous text. The two packs are exclusive: the starter pack shows until it is
	/// unlocked, and after that the boost pack shows.
	/// </summary>
	private void OnEnable () {
		if (PatternSystem.instance != null && PatternSystem.instance.GetLoadingComplete()) {
			starterPack.SetActive (!ShopCharacter.Instance.IsStarterPackUnlocked ());
			boostPack.SetActive (ShopCharacter.Instance.IsStarterPackUnlocked ());

			setPrices ();

			setStarterPackAmounts ();
			setBoostPackAmounts ();
		} 
	}

	/// <summary>
	/// While the timed offer is still running, the starter label shows the offer product's price.
	/// This matches the product that OnStarterPackClicked buys.
	/// </summary>
	private void setPrices(){
		starterPackPrice.text = LabCave.Bridge.getProductLocalizedPrice (
			starterLimitedOfferController.OfferHasExpired() ? "com.example.mini.planes.2112.starterpack" : "com.example.mini.planes.2112.starterpackoffer"
		);
		boostPackPrice.text = LabCave.Bridge.getProductLocalizedPrice("com.example.mini.planes.2112.boostpack");
	}

	private void setStarterPackAmounts(){
		Pack starterPack = PurchasesManager.Instance.GetPackWithId("com.example.mini.planes.2112.starterpack");

		// Counts are prefixed with "X", so an ImpulsesAmount of 3 shows as "X3".
		starterPackImpulsesAmount.text = "X" + starterPack.ImpulsesAmount;
		starterPackShieldsAmount.text = "X" + starterPack.ShieldsAmount;
		starterPackMultipliersAmount.text = "X" + starterPack.MultipliersAmount;
		starterPackBucksAmount.text = "X" + starterPack.BucksAmount;
		starterPackCoinsAmount.text = "X" + starterPack.CoinsAmount;
	}

	private void setBoostPackAmounts(){
		Pack boostPack = PurchasesManager.Instance.GetPackWithId("com.example.mini.planes.2112.boostpack");

		boostPackImpulsesAmount.text = "X" + boostPack.ImpulsesAmount;
		boostPackShieldsAmount.text = "X" + boostPack.ShieldsAmount;
		boostPackMultipliersAmount.text = "X" + boostPack.MultipliersAmount;
		boostPackBucksAmount.text = "X" + boostPack.BucksAmount;
		boostPackCoinsAmount.text = "X" + boostPack.CoinsAmount;
	}


	#region OnClicked

	public void OnStarterPackClicked(){
		buyPack (starterLimitedOfferController.OfferHasExpired() ? "com.example.mini.planes.2112.starterpack" : "com.example.mini.planes.2112.starterpackoffer");
	}

	public void OnBoostPackClicked(){
		buyPack ("com.example.mini.planes.2112.boostpack");
	}
	#endregion



	void buyPack(string packId){
		// The handler is subscribed before the purchase request, so the transaction result is not
		// missed.
		AppEventHandler.Instance.OnTransactionFinished += onTransactionFinished;
		if (PatternSystem.instance.GetLoadingComplete ()) {
			ShopCharacter.instance.buying = true;
			LabCave.Bridge.buyProduct (packId);
		}
	}

	/// <summary>
	/// Applies the same swap as OnEnable after a successful purchase. The handler then unsubscribes
	/// itself whether or not the purchase succeeded.
	/// </summary>
	void onTransactionFinished(bool succeded){
		if (succeded && starterPack.activeSelf) {
			starterPack.SetActive (false);
			boostPack.SetActive (true);
		}

		AppEventHandler.Instance.OnTransactionFinished -= onTransactionFinished;
	}

}
