/*
 * Rotates the player about the vertical axis while a pointer is held down on this UI element, at
 * steeringPower times rotateSensitivity times 0.8 degrees per second. The sign of
 * rotateSensitivity sets the direction.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class Controller22 : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
	public GameObject player;
	public float rotateSensitivity = 1f;

	bool canRotate;
	float timer;


	public void OnPointerDown (PointerEventData eventData){

		canRotate = true;
	}

	public void OnPointerUp (PointerEventData eventData){

		canRotate = false;
	}

	// Update is called once per frame
	void Update () {
	
		if(canRotate && player != null){
			player.transform.Rotate(Vector3.up * PlaneController.instance.steeringPower * rotateSensitivity * Time.deltaTime * 0.8f);
		}
	}
}
