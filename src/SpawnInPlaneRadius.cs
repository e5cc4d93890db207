using UnityEngine;

public class SpawnInPlaneRadius : MonoBehaviour {
	public enum ObjectTypeSpawn {
		bonus
	}
}
