using UnityEngine;

/// <summary>
/// VIP planes 1 to 5 are the flare, shield, booster, shooter and shockwave planes, one a page.
/// </summary>
public class VIPPlaneSelector : MonoBehaviour {
	public static VIPPlaneSelector instance;

	void Awake () { instance = this; }

	public void OnSelectPlane (int page) {
		SaveManager.Instance.state.vipPlaneSelected = page + 1;
		SaveManager.Instance.state.flarePlaneSelected = page == 0;
		SaveManager.Instance.state.shieldPlaneSelected = page == 1;
		SaveManager.Instance.state.boosterPlaneSelected = page == 2;
		SaveManager.Instance.state.shooterPlaneSelected = page == 3;
		SaveManager.Instance.state.shockwavePlaneSelected = page == 4;
		SaveManager.Instance.UpdateState ();
	}
}
