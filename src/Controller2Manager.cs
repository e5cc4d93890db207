/*
 * Each frame it shows the second controller object only during play and only when isOn is set,
 * which Settings updates. Outside play it hides that object and levels the plane. It removes
 * itself once the plane is gone.
 */
using UnityEngine;

public class Controller2Manager : MonoBehaviour {
	public static Controller2Manager instance;
	public GameObject controller2;
	public GameObject plane;

	public bool isOn;

	void Awake () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(plane == null){
			Destroy(gameObject);
		}
		if(GameManager.instance.gameState == GameManager.GameState.game){
			if(!isOn){
				controller2.SetActive(false);
			}else{
				controller2.SetActive(true);
			}
		}else{
			controller2.SetActive(false);
			if(plane != null){
				plane.transform.localEulerAngles = Vector3.zero;
			}
		}
	}
}
