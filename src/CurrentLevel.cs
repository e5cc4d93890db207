/*
 * Holds the current level number, starting at 1, through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CurrentLevel : MonoBehaviour {

	public static CurrentLevel instance;

	public int currentLevel=1;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
}
