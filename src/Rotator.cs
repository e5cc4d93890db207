/*
 * Spins this object each frame by x, y, z degrees around its local axes.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	
	public float x;
	public float y;
	public float z;
	
	
	void Update () {
		transform.Rotate (new Vector3 (x, y, z));
	}
}
