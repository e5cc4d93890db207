using UnityEngine;

/// <summary>
/// The shop's planes and the one in use.
/// </summary>
public class ShopHandler : MonoBehaviour {
	public static ShopHandler instance;

	public ShopItem[] shopItems;
	public ShopItem shopItemToUse;
	public ShopItem selectedItem;

	void Awake () { instance = this; }

	void Start () {
		for (int i = 0; i < shopItems.Length; i++) {
			// Unlocks are kept under the item's name.
			if (PlayerPrefs.GetInt (shopItems [i].name + "Unlocked") == 1) {
				shopItems [i].unlocked = true;
			}
			// The plane in use is the one SaveManager saved by name.
			if (shopItems [i].name == SaveManager.Instance.state.plane) {
				shopItemToUse = shopItems [i];
			}
		}
		selectedItem = shopItemToUse;
	}

	public void SetShopItemToUse (ShopItem item) {
		shopItemToUse = item;
		selectedItem = item;
	}

	public void UnlockShopItemDailyReward (ShopItem item) {
		item.unlocked = true;
		PlayerPrefs.SetInt (item.name + "Unlocked", 1);
	}
}
