using UnityEngine;

public class AspectRatioChecker : MonoBehaviour {

    [SerializeField]
    float _aspectRatio;

	void Awake () {
        float ratio = Screen.width * 1f / Screen.height * 1f;

        if (ratio > _aspectRatio + 0.01f || ratio < _aspectRatio - 0.01f)
        {
            gameObject.SetActive(false);
        }
	}
}
