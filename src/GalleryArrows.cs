/*
 * Pulses the gallery arrows in and out forever, and hides each arrow when the value reaches its
 * end of the range.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GalleryArrows : MonoBehaviour
{
    public Image rightArrow, leftArrow;

    private void Start()
    {
        Fade();
    }

    void Fade()
    {
        rightArrow.DOFade(rightArrow.color.a > 0 ? 0 : 1, 1f);
        // Both targets read the right arrow's alpha, so the two arrows fade together; OnComplete
        // starts the next cycle.
        leftArrow.DOFade(rightArrow.color.a > 0 ? 0 : 1, 1f).OnComplete(Fade);
    }

    public void CheckDisable(Vector2 value)
    {
        rightArrow.gameObject.SetActive(value.x < .99f);
        leftArrow.gameObject.SetActive(value.x > .01f);
    }
}
