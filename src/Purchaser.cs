using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The coin packs of the store. When the store is ready, SpecialOffer gets both packs' titles and
/// prices; a paid purchase adds the pack's coins.
/// </summary>
public class Purchaser : MonoBehaviour {
	public static Purchaser instance;

	public string pack5Id = "coins_pack_5";
	public string pack6Id = "coins_pack_6";
	public int pack5Coins = 50000;
	public int pack6Coins = 120000;
	public bool initialized;

	void Awake () { instance = this; }

	void Start () {
		InitIAP ();
	}

	public void InitIAP () {
		if (initialized) {
			return;
		}
		Store.Initialize (new string[] { pack5Id, pack6Id }, OnStoreReady);
	}

	void OnStoreReady (Product[] products) {
		initialized = true;
		SpecialOffer.instance.SetShopCoinsData (products [0].title, products [1].title);
		SpecialOffer.instance.SetShopCoinsCostData (products [0].price, products [1].price);
		SpecialOffer.instance.initialized = true;
		SpecialOffer.instance.OnInitialized ();
	}

	public void BuyConsumablePack5 () {
		Store.Purchase (pack5Id, OnPurchased);
	}

	public void BuyConsumablePack6 () {
		Store.Purchase (pack6Id, OnPurchased);
	}

	void OnPurchased (string productId, bool paid) {
		if (!paid) {
			return;
		}
		int coins = productId == pack5Id ? pack5Coins : pack6Coins;
		PlayerPrefs.SetInt ("SPECIALPOINTS", PlayerPrefs.GetInt ("SPECIALPOINTS") + coins);
	}
}
