/*
 * Sweeps an image's local x back and forth between x1 and x2 at approachSpeed units per second of
 * scaled time. The image shows at half alpha on the outward sweep and is hidden on the return.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shine : MonoBehaviour {
	public Image shineImg;
	public bool shineOn;
	public float approachSpeed = 0.5f;
	public float x1 = 1f;
	public float x2 = 1.25f;

	float currentRatio = 1f;

	// Use this for initialization
	void Start () {
		// Starting at x1 makes the first DoShine set shineOn to false and begin the outward,
		// visible sweep.
		currentRatio = x1;
		shineOn = true;
	}
	
	// Update is called once per frame
	void Update () {
		DoShine ();
	}

	void DoShine()
	{
		if(currentRatio >= x2)
		{
			shineOn = true;
			shineImg.color = new Color (1f, 1f, 1f, 0f);
		}
		else if(currentRatio <= x1)
		{	
			shineOn = false;
			shineImg.color = new Color (1f, 1f, 1f, 0.5f);
		}
		
		if(currentRatio <= x2 && !shineOn)
		{
			currentRatio = Mathf.MoveTowards(currentRatio, x2, Time.deltaTime * approachSpeed);
			shineImg.transform.localPosition = new Vector3 (currentRatio, shineImg.transform.localPosition.y, shineImg.transform.localPosition.z);
		}
		
		if(currentRatio >= x1 && shineOn)
		{
			currentRatio = Mathf.MoveTowards(currentRatio, x1, Time.deltaTime * approachSpeed);
			shineImg.transform.localPosition = new Vector3 (currentRatio, shineImg.transform.localPosition.y, shineImg.transform.localPosition.z);
		}
	}
}
