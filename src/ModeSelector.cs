/*
 * Tracks which game mode the menu has chosen and whether that mode may be played, based on the
 * player level stored in PlayerPrefs. SelectMode turns a button index into a GameMode, shows the
 * level UI only for career, and re-runs CheckPlayerLevel. CheckPlayerLevel refreshes the labels,
 * lock icons and button colours for survival and time attack, then sets canPlay. Other scripts
 * read gameMode and canPlay. PromoBanners also writes gameMode directly, without going through
 * SelectMode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ModeSelector : MonoBehaviour {
    public static ModeSelector instance;
    public GameMode gameMode;
    public Text careerModeTagText;
    public Text survivalModeUnlockText;
    public Text timeattackModeUnlockText;
    public Text multiplayerModeTagText;
    public Text tournamentTagText;
    public Image survivalButtonImage;
    public Image timeAttackButtonImage;
    public GameObject survivalLock;
    public GameObject timeAttackLock;
    public GameObject levelGo;
    public Color survivalColor;
    public Color timeAttackColor;
    public Color lockColor;
    public int modeNumber;
    private int playerLevel;

    /// <summary>
    /// Recomputed only inside CheckPlayerLevel.
    /// </summary>
    public bool canPlay = true;
    /// <summary>
    /// Level thresholds. With 4 and 7, a player at level 5 can play survival but not time attack.
    /// </summary>
    public int unlockSLev = 4;
    public int unloakTAlev = 7;

    void Awake () {
        instance = this;
    }
	
	/// <summary>
	/// modeNumber is reset to 0 after the delay, but gameMode keeps its serialized value until
	/// SelectMode runs.
	/// </summary>
	IEnumerator Start () {
        yield return new WaitForSeconds(0.1f);
        modeNumber = 0;
        CheckPlayerLevel();
        multiplayerModeTagText.text = LocalizationManager.multiplayerModeTagString;
        tournamentTagText.text = LocalizationManager.tournamentTagString;
    }

    /// <summary>
    /// The index is cast straight to GameMode, so button indexes must follow the enum's numeric
    /// order. A value matching none of CheckPlayerLevel's branches leaves canPlay unchanged.
    /// </summary>
    public void SelectMode (int i) {
        modeNumber = i;
        gameMode = (GameMode)modeNumber;

        if (gameMode != GameMode.career) {
            levelGo.SetActive(false);
        } else {
            levelGo.SetActive(true);
        }

        CheckPlayerLevel();
    }

    void CheckPlayerLevel () {
        // GetInt returns 0 for a missing key, so a player with no saved level sees both modes
        // locked.
        playerLevel = PlayerPrefs.GetInt("PlayerLevel");
        careerModeTagText.text = LocalizationManager.MainMenuCareerTagString;

        if (playerLevel >= unlockSLev) {
            survivalModeUnlockText.text = LocalizationManager.MainMenuSurvivalModeTagString;
            survivalLock.SetActive(false);
            survivalButtonImage.color = survivalColor;
        } else {
            survivalModeUnlockText.text = LocalizationManager.MainMenuModeUnlocksAtLev4String;
            survivalLock.SetActive(true);
            survivalButtonImage.color = lockColor;
        }

        if (playerLevel >= unloakTAlev) {
            timeattackModeUnlockText.text = LocalizationManager.MainMenuTimeAttackModeTagString;
            timeAttackLock.SetActive(false);
            timeAttackButtonImage.color = timeAttackColor;
        } else {
            timeattackModeUnlockText.text = LocalizationManager.MainMenuModeUnlocksAtLev7String;
            timeAttackLock.SetActive(true);
            timeAttackButtonImage.color = lockColor;
        }

        // Career, tournament and multiplayer are always playable. Only survival and time attack
        // depend on the player's level.
        if (gameMode == GameMode.career) {
            canPlay = true;
        } else if (gameMode == GameMode.survival) {
            if (playerLevel >= unlockSLev) {
                canPlay = true;
            }  else {
                canPlay = false;
            }
        } else if (gameMode == GameMode.timeattack) {
            if (playerLevel >= unloakTAlev) {
                canPlay = true;
            } else {
                canPlay = false;
            }
        } else if (gameMode == GameMode.tournament) {
            canPlay = true;
        } else if (gameMode == GameMode.multiplayer) {
            canPlay = true;
        }
    }
}
