/*
 * Fades a full-screen image between black and clear by changing its alpha in Update, and starts
 * with a fade-out from black. StarFadingIn and StarFadingOut start a fade, and IsFaded reports
 * once a fade-in has finished.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour
{
    Image image;
    Text loadText;

    bool fadingOut = true, fadingIn, faded;

    private void Awake()
    {
        image = GetComponent<Image>();
        image.color = Color.black;
        loadText = GetComponentInChildren<Text>();
    }

    private void Update()
    {
        if (loadText)
        {
        }

        if (fadingOut)
        {
            // At 5 alpha per second a full fade takes about 0.2 s; it stops at 0.05 and hides the
            // object instead of waiting for exactly zero.
            image.color -= new Color(0, 0, 0, Time.deltaTime * 5f);
            if (image.color.a <= .05f)
            {
                fadingOut = false;
                image.gameObject.SetActive(false);
            }
        }

        if (fadingIn)
        {
            image.color += new Color(0, 0, 0, Time.deltaTime * 5f);
            if (image.color.a >= .95f)
            {
                fadingIn = false;
                // Once faded is set, nothing here clears it.
                faded = true;
            }
        }
    }

    public void setLoadText(string text)
    {
        if (loadText)
        {
            loadText.text = text;
        }
    }

    public void StarFadingIn()
    {
        image.gameObject.SetActive(true);
        fadingIn = true;
    }

    public void StarFadingOut()
    {
        image.gameObject.SetActive(true);
        fadingOut = true;
    }

    public bool IsFaded()
    {
        return faded;
    }

    public void fade()
    {
        faded = true;
    }
}
