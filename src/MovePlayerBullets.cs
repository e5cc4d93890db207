using UnityEngine;

/// <summary>
/// Sets the bullet's velocity once, at spawn, along its forward axis.
/// </summary>
public class MovePlayerBullets : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		// Later rotation of the bullet does not change its direction of travel.
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
