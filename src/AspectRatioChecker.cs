/*
 * Disables its GameObject at startup unless the screen's width-to-height ratio lies within 0.01 of
 * _aspectRatio.
 */
using UnityEngine;

public class AspectRatioChecker : MonoBehaviour {

    [SerializeField]
    float _aspectRatio;

	void Awake () {
        float ratio = (float)Screen.width / Screen.height;

        if (ratio > _aspectRatio + 0.01f || ratio < _aspectRatio - 0.01f)
        {
            gameObject.SetActive(false);
        }
	}
}
