/*
 * Pins this object's local Y to zero every frame, keeping X and Z.
 */
using UnityEngine;

public class GameObjTransform : MonoBehaviour {
	void Start () {
				
	}
	
	void Update () {
		transform.localPosition = new Vector3 (transform.localPosition.x, 0f, transform.localPosition.z);
	}
}
