/*
 * Keeps the player's profile picture for the multiplayer screens and shows a lost-connection
 * popup. Awake publishes the component through the static instance, which MultiPregame reads for
 * playerPicSprite. Start hides the popup and fills its texts, then downloads the Play Games user
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MultiProfile : MonoBehaviour
{
    public static MultiProfile instance;
    public string playerPicUrl;
    public Sprite playerPicSprite;

    [Header("LostFocusPopup")]
    public GameObject lostPopup;
    public Text lostPopupTitleText;
    public Text lostPopupInfoText;
    public Text lostPopupOkText;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        OnClickLostPopupOk();
        StartCoroutine(SetImage());
    }

    /// <summary>
    /// playerPicSprite stays unchanged when Play Games has no image URL, the download has not
    /// finished or it failed.
    /// </summary>
    IEnumerator SetImage()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl() != null && GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl() != string.Empty)
        {
            WWW www = new WWW(GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl());

            while (!www.isDone)
            {
                yield return null;
            }

            if (www.error == null)
            {
                Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100);
                playerPicSprite = sprite;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Only shows the popup; its texts were already set in Start through OnClickLostPopupOk.
    /// </summary>
    public void OnLostConnection()
    {
        lostPopup.SetActive(true);
    }

    /// <summary>
    /// Serves both startup and the OK button: it hides the popup and refreshes its localized texts.
    /// </summary>
    public void OnClickLostPopupOk()
    {
        lostPopup.SetActive(false);
        lostPopupTitleText.text = LocalizationManager.lostPopupTitleString;
        lostPopupInfoText.text = LocalizationManager.lostPopupInfoString;
        lostPopupOkText.text = LocalizationManager.PopupOkString;
    }
}
