using UnityEngine;

public class PlayerManager : MonoBehaviour {
	public static PlayerManager instance;
	public int flaresCount;
	public GameObject flares;

	void Awake () { instance = this; }

	/// <summary>
	/// Spends one flare and sets off the flare effect.
	/// </summary>
	public void DeployFlares () {
		if (flaresCount > 0) {
			flaresCount--;
			flares.SetActive (true);
		}
	}
}
