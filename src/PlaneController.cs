using UnityEngine;

/// <summary>
/// Flies the player's plane with the steering power of the plane in use.
/// </summary>
public class PlaneController : MonoBehaviour {
	public static PlaneController instance;
	public float steeringPower;

	void Awake () { instance = this; }

	void Update () {
		steeringPower = ShopHandler.instance.shopItemToUse.GetComponent<ShopItemProperties> ().steeringPower;
	}
}
