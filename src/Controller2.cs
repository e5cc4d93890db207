using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch steering: the first touch on the right half of the screen turns right, on the left half
/// turns left.
/// </summary>
public class Controller2 : MonoBehaviour{
	public GameObject player;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Watch for the player touching the screen 
		if (GameManager.instance.gameState != GameManager.GameState.game || GUIManager.instance.pauseGUI.gameObject.activeInHierarchy) {
			return;
		}
		
		if ((Input.touchCount > 0) ) {

			// Screen.width / 2 is integer division. A touch exactly on the midline does not turn.
			if (Input.GetTouch (0).position.x > Screen.width / 2) {
				Rotate (1f);
			} else if (Input.GetTouch (0).position.x < Screen.width / 2) {
				Rotate (-1f);
			}
		}
	}

	void Rotate (float dir){
		if (player != null) {
			// The turn rate is steeringPower * 0.8 degrees per second, e.g. 100 gives 80 degrees
			// per second.
			player.transform.Rotate (Vector3.up * PlaneController.instance.steeringPower * dir * Time.deltaTime * 0.8f);
		}
	}
}
