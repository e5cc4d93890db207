/*
 * Holds one shared count of collected powers, reachable through instance.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	public static MissionManager instance;
	public int powersCollected;

	void Awake () { instance = this; }
}
