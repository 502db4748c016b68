/*
 * Initializes DOTween, then loads SplashScene right away.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preload : MonoBehaviour
{

    void Start()
    {
        DOTween.Init();
        SceneManager.LoadScene("SplashScene");
    }

}
