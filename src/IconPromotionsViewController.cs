using UnityEngine;

/// <summary>
/// The cross-promotion icons, one shown at a time.
/// </summary>
public class IconPromotionsViewController : MonoBehaviour {

	static IconPromotionsViewController instance;

	public GameObject[] icons;
	int current;

	void Awake () {
		instance = this;
	}

	/// <summary>Shows the next icon in turn.</summary>
	public static void ChangeCrossPromotion () {
		instance.current = (instance.current + 1) % instance.icons.Length;
		for (int i = 0; i < instance.icons.Length; i++) {
			instance.icons[i].SetActive(i == instance.current);
		}
	}
}
