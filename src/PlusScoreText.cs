/*
 * Shows a floating score change with its label, then fades both out. Show sets the text and the
 * sign colour and restarts FadeOut. FadeOut moves alpha from full to zero over 1.5 seconds and
 * then disables both texts. OnEnable makes both texts transparent in the last colour used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlusScoreText : MonoBehaviour
{
    public Text text;
    public Text writtenScoretext;
    public Color plusColor;
    public Color minusColor;

    /// <summary>
    /// Starts as the inspector colour of text and then holds the plus or minus colour from the last
    /// Show; OnEnable and FadeOut work from it.
    /// </summary>
    Color originalColor;

    void Awake()
    {
        originalColor = text.color;
        text.enabled = false;
        writtenScoretext.enabled = false;
    }

    void Start()
    {
        text.enabled = false;
        writtenScoretext.enabled = true;
    }

    void OnEnable()
    {
        Color color = originalColor;
        color.a = 0;
        text.color = color;
        writtenScoretext.color = color;
    }

    public void Show(string value, bool positive)
    {
        text.enabled = true;
        writtenScoretext.enabled = true;
		
        if (positive)
        {
            originalColor = plusColor;
            text.color = originalColor;
            writtenScoretext.color = originalColor;
            text.text = "+" + value;
            writtenScoretext.text = LocalizationManager.ScoreString;
        }
        else
        {
            originalColor = minusColor;
            text.color = originalColor;
            text.text = value;
            writtenScoretext.color = originalColor;
            writtenScoretext.text = LocalizationManager.ScoreString;
        }
		
        // A new Show while a fade runs stops that fade and starts its own.
        StopAllCoroutines();
        StartCoroutine(FadeOut());
    }

    public IEnumerator FadeOut()
    {
        Color targetColor = originalColor;
        targetColor.a = 0f;
        float timer = 0f;
        // Example: 0.75 seconds in, both texts are halfway to transparent; the loop ends once
        // timer reaches 1.5.
        while (timer < 1.5f)
        {
            timer += Time.deltaTime;
            text.color = Color.Lerp(originalColor, targetColor, (timer / 1.5f));
            writtenScoretext.color = Color.Lerp(originalColor, targetColor, (timer / 1.5f));
            yield return new WaitForEndOfFrame();
        }
        text.enabled = false;
        writtenScoretext.enabled = false;
    }
}
