using UnityEngine;

public class ShopItemProperties : MonoBehaviour {
	public float SpeedMultiplier = 1f;
	public float steeringPower = 100f;
	public float fireRate = 1f;
	/// <summary>
	/// Indexes the plane sprite arrays; 13, 15 and 16 have extra parts.
	/// </summary>
	public int planeId;
}
