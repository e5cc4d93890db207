using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The objects the screen-edge icons point at, per spawn type.
/// </summary>
public class FollowIcons : MonoBehaviour {
	public static FollowIcons instance;
	public List<GameObject> bonusTargets;

	void Awake () { instance = this; }

	public void RemoveElement (SpawnInPlaneRadius.ObjectTypeSpawn type, GameObject target) {
		if (type == SpawnInPlaneRadius.ObjectTypeSpawn.bonus) {
			bonusTargets.Remove (target);
		}
	}
}
