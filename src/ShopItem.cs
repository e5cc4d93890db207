using UnityEngine;

public class ShopItem : MonoBehaviour {
	public bool unlocked;
}
