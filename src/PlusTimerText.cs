/*
 * Shows a short "+value" label that stays for one second, then fades to transparent over one more
 * second before hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlusTimerText : MonoBehaviour {
	public static PlusTimerText instance;

	private Text text;
	private Color originalColor;

	void Awake () {
		instance = this;
		text = GetComponent<Text>();
		originalColor = text.color;
		text.enabled = false;
	}
		
	void Start () {
		
	}
	
	void Update () {
		
	}

	public void Show(string value) {
		text.enabled = true;
		text.text = "+"+value;
		text.color = originalColor;
		// Stopping the running fade lets a new Show restart the full two-second cycle from full
		// colour.
		StopAllCoroutines ();
		StartCoroutine (FadeOut());
	}

	public IEnumerator FadeOut() {
		yield return new WaitForSeconds(1.0f);

		Color targetColor = originalColor;
		targetColor.a = 0f;

		float lerper = 0f;
		float lerpTime = 1f;
		while (lerper < 1f) {
			// The lerp fraction grows by frame time divided by lerpTime, so one second of frames
			// takes alpha from the original value to 0.
			lerper += Time.deltaTime / lerpTime;

			//Lerp text colors
			text.color = Color.Lerp(originalColor, targetColor, lerper);
			yield return new WaitForEndOfFrame();
		}

		text.enabled = false;

	}
}
