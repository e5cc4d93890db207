/*
 * Keeps the game's save state as one XML string in PlayerPrefs under "save", through a single
 * instance that survives scene loads. Other code edits state and then calls UpdateState, which
 * writes it and reads it back, so state is replaced by a freshly parsed copy. In scene 1 it
 * refreshes plane stats and counters from the shop and PlayerPrefs every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SaveManager : MonoBehaviour {

	public SaveState state;

	public static SaveManager Instance{
		get;
		set;
	}
	void Awake (){
		if(Instance == null){
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}else{
			Destroy (gameObject);
		}
		Load ();
	}

	IEnumerator Start (){
		
		yield return new WaitForSeconds (1f);
		if (state.isVIPSub) {
			// The VIP bonus of 500 points is given once per calendar day, by comparing the stored
			// date string with today's.
			if (state.lastLoginDate == ""  || state.lastLoginDate != DateTime.Now.Date.ToString ()) {
				int points = PlayerPrefs.GetInt ("SPECIALPOINTS") + 500;
				PlayerPrefs.SetInt ("SPECIALPOINTS", points);
				state.lastLoginDate = DateTime.Now.Date.ToString();
				UpdateState ();
				MainMenuGUI.instance.ShowVipBonusCoins ();
			}
		}
	}

	void Update () {
		
		if (Input.GetKeyDown (KeyCode.D)) {
			Reset ();
		}

		if(SceneManager.GetActiveScene().buildIndex != 1){
			return;
		}

		state.plane = ShopHandler.instance.shopItemToUse.name;
		state.speed = ShopHandler.instance.shopItemToUse.gameObject.GetComponent<ShopItemProperties>().SpeedMultiplier;
		state.turnSpeed = ShopHandler.instance.shopItemToUse.gameObject.GetComponent<ShopItemProperties>().steeringPower;
		state.firerate = ShopHandler.instance.shopItemToUse.gameObject.GetComponent<ShopItemProperties>().fireRate;

		state.flareCount = PlayerPrefs.GetInt ("fcount");
		state.bonusSTime = PlayerPrefs.GetInt ("scount");
		state.bonusATime = PlayerPrefs.GetInt ("acount");
		state.bonusBTime = PlayerPrefs.GetInt ("bcount");

		state.controllerIndex = PlayerPrefs.GetInt ("controllerIndex");

		Save ();
		Load ();
	}
	public void Save (){
		PlayerPrefs.SetString ("save", state.Serialize ());
	}
	public void Load (){
		if (PlayerPrefs.HasKey ("save")) {
			state = PlayerPrefs.GetString ("save").Deserialize<SaveState> ();
		} else {
			state = new SaveState ();
		}
	}
	public void UpdateState () {
		Save ();
		Load ();
	}
	/// <summary>
	/// Only the stored key is deleted; the state in memory stays and is written again at the next
	/// Save.
	/// </summary>
	public void Reset () {
		if (PlayerPrefs.HasKey ("save")) {
			PlayerPrefs.DeleteKey ("save");
		}
	}
}
