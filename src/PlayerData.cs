/*
 * Holds inspector references to the images and texts of one player's ranked row; it has no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerData : MonoBehaviour
{
    public Image bgImg;
    public Text rankText;
    public Image vehicleImg;
    public Text idText;
    public Text scoreText;
    public Text countryText;
    public Text prizeText;
    public GameObject coinImg;
    public GameObject[] planeExtras;
}
