using UnityEngine;

/// <summary>
/// The player's plane.
/// </summary>
public class Plane : MonoBehaviour {
	public static Plane instance;

	void Awake () { instance = this; }
}
