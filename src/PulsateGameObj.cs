/*
 * Scales gameObj uniformly up and down between shrinkBound and growthBound, using unscaled time so
 * it keeps pulsing while Time.timeScale is 0.
 */
using UnityEngine;

public class PulsateGameObj : MonoBehaviour {
	public GameObject gameObj;
	public bool grow;
	public float approachSpeed = 0.5f;
	public float growthBound = 1.25f;
	public float shrinkBound = 1f;

	float currentRatio = 1f;

	void Update () {
		Pulsate ();
	}

	void Pulsate()
	{
		// The flags flip only at the bounds. With grow false the ratio rises, and with it true the
		// ratio falls, e.g. 1 to 1.25 in 0.5 s at the defaults.
		if(currentRatio >= growthBound)
		{
			grow = true;
		}
		else if(currentRatio <= shrinkBound)
		{	
			grow = false;
		}

		if(currentRatio <= growthBound && !grow)
		{
			currentRatio = Mathf.MoveTowards(currentRatio, growthBound, Time.unscaledDeltaTime * approachSpeed);
			gameObj.transform.localScale = Vector3.one * currentRatio;
		}
		
		if(currentRatio >= shrinkBound && grow)
		{
			currentRatio = Mathf.MoveTowards(currentRatio, shrinkBound, Time.unscaledDeltaTime * approachSpeed);
			gameObj.transform.localScale = Vector3.one * currentRatio;
		}
	}


}
