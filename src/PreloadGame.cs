/*
 * Makes sure the shared update hub exists and is active, then loads scene 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadGame : MonoBehaviour
{
    private void Start()
    {
        Updater.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene(1);
    }

}
