/*
 * Makes a challenge button usable only when the previous challenge has a saved value above zero.
 * It rechecks this whenever a challenge completes, and it shows an interstitial before loading
 * scene "Level" + id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeButton : MonoBehaviour {
    public int id;
    [SerializeField]
    Image lockedSprite;
    [SerializeField]
    Image[] stars;
    [SerializeField]
    Text challengeNumberText;

    Image image;
    Button button;

    void Start() {
        image = GetComponent<Image>();
        button = GetComponent<Button>();
        CheckUnlock();
        // Zero-pads the one-based label, so id 3 shows "04" and id 9 shows "10".
        challengeNumberText.text = (id < 9) ? "0" + (id + 1) : (id + 1) + "";
        GameController.onChallengeComplete += CheckUnlock;
    }

    void OnDestroy() {
        // Unsubscribing stops the static event from calling a destroyed button.
        GameController.onChallengeComplete -= CheckUnlock;
    }

    void CheckUnlock () {
	    if (id > 0) {
            if (button) {
                button.interactable = (SaveItems.GetChallenge(id - 1) > 0);
            }
            if (image) {
                lockedSprite.gameObject.SetActive(SaveItems.GetChallenge(id - 1) <= 0);
            }
        } else {
            button.interactable = true;
            lockedSprite.gameObject.SetActive(false);
        }
    }

    public void StartGame() {
        InterfaceController.Instance.ShowInsterstitialAd();
        InterfaceController.Instance.LoadScene("Level" + id);
    }
}
