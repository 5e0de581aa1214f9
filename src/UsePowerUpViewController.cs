/*
 * Use goes on only while a run is playing and the stock is not 0. It then takes one from the stock
 * and saves. The timer set in GameAttribute counts down in its Update, and nitro doubles distance
 * growth while it lasts. Each Buy method buys one item through ShopCharacter at its coin price.
 */
using UnityEngine;

/// <summary>
/// The play screen's power-up buttons: use one from the stock, or buy one.
/// </summary>
public class UsePowerUpViewController : MonoBehaviour {

	public static UsePowerUpViewController Instance;

	public float powerUpSeconds = 5;

	void Awake () {
		Instance = this;
	}

	public void UseNitro () {
		// The timer is set, not added to, so using nitro again while it runs restarts it at
		// powerUpSeconds.
		if (Use("Impulses")) GameAttribute.gameAttribute.nitroTime = powerUpSeconds;
	}

	public void UseShield () {
		if (Use("Shields")) GameAttribute.gameAttribute.shieldTime = powerUpSeconds;
	}

	public void UseFullMultiply () {
		if (Use("Multipliers")) GameAttribute.gameAttribute.multiplyTime = powerUpSeconds;
	}

	bool Use (string powerUp) {
		if (!GameController.instance.IsPlaying() || GameData.LoadStock(powerUp) == 0) return false;
		GameData.AddStock(powerUp, -1);
		GameData.SaveToDisk();
		return true;
	}

	public void BuyNitro () { ShopCharacter.instance.BuyImpulse(1); }

	public void BuyShield () { ShopCharacter.instance.BuyShield(1); }

	public void BuyFullMultiply () { ShopCharacter.instance.BuyFullMultiply(1); }
}
