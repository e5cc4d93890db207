/*
 * When a collider tagged Player enters this trigger, it adds one flare, deploys flares, removes
 * the item and its tracking icon, and plays a sound. In mission mode it also counts the pickup.
 */
using UnityEngine;

public class AutoFlares : MonoBehaviour {
	
	void OnTriggerEnter(Collider obj){
		if (obj.transform.tag == "Player") {
			PlayerManager.instance.flaresCount++;
			PickUp ();
			if (ModeSelector.instance.gameMode == GameMode.MissionMode) {
				MissionManager.instance.powersCollected++; 
			}
		}
	}

	void PickUp () {
		PlayerManager.instance.DeployFlares();
		DeleteItem ();
		SoundsManager.instance.PlayPerfectLandingSound ();
	}

	public void DeleteItem () {
		FollowIcons.instance.RemoveElement (SpawnInPlaneRadius.ObjectTypeSpawn.bonus, gameObject);
		Destroy (gameObject);
	}
}
