/*
 * Runs a level session as a singleton that persists across scenes. StartGame picks the level,
 * shows it and places the bottle at its start point. WinLevel saves stars and shows the completed
 * panel after a delay, and FinishGame hides the level and returns to the splash or continue
 * screen. Static events tell other scripts when a level starts, finishes or is completed, and
 * AddStar raises the shared starsAchieved counter during play.
 */
using DG.Tweening;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public delegate void OnChallengeCompleted();
    public static event OnChallengeCompleted onChallengeComplete;

    public delegate void OnFinishGame();
    public static event OnFinishGame onFinishGame;

    public delegate void OnStartGame();
    public static event OnStartGame onStartGame;

    private static GameController _instance;
    public static GameController Instance
    {
        get
        {
            // With no instance yet, a new object is created, and AddComponent runs Awake at once,
            // which sets _instance before it is returned.
            if (_instance == null)
            {
                GameObject go = new GameObject("GameController");
                go.AddComponent<GameController>();
            }
            return _instance;
        }
    }

    public GameObject Bottle;
    public GameObject[] Levels;
    public Transform[] LevelsStartPos;

    bool isChalleging;
    int activeChallenge, starsAchieved;

    public void DebugFinish()
    {
        if (onFinishGame != null) onFinishGame();
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void StartGame(int challenge = -1)
    {
        // The C# remainder keeps the sign of the dividend, so the default -1 stays -1 (no level),
        // while 12 with 10 levels becomes 2; Levels must not be empty.
        challenge %= Levels.Length;

        activeChallenge = challenge;
        MoveGameElements(true);
        starsAchieved = 0;
        FacebookManager.RegisterPlayedBottle(PlayerPrefsData.GetBalloon().ToString());

        // Tries are counted only for a real level.
        if (challenge > -1)
        {
            SaveItems.AddLevelTries(challenge, 1);
        }
    }

    public void FinishGame(bool toSplash)
    {
        GameStatus.playing = false;
        if (toSplash)
        {
            MoveGameElements(false, () =>
            {
                InterfaceController.Instance.ShowSplash(true);
            });
        }
        else
        {
            MoveGameElements(false);
            InterfaceController.Instance.ShowPanel(InterfaceController.Panels.Continue, true);
        }
    }

    public void CompleteChallenge(int starsAchieved)
    {
        SaveItems.SetChallenge(activeChallenge, starsAchieved);
        FacebookManager.RegisterLevelTries(activeChallenge.ToString(), SaveItems.GetLevelTries(activeChallenge).ToString());

        if (onChallengeComplete != null) onChallengeComplete();
    }

    public void ShowCompletePanel()
    {
        InterfaceController.Instance.ShowCompletedPanel(true, starsAchieved);
    }

    public void WinLevel(int stars = -1)
    {
        // Passing -1 keeps the stars counted by AddStar. The saved value is one higher, so 2
        // collected stars are stored as 3, while the panel shows the count without that
        // adjustment.
        starsAchieved = stars == -1 ? starsAchieved : stars;
        GameStatus.playing = false;
        CompleteChallenge(starsAchieved + 1);
        DOVirtual.DelayedCall(1f, ShowCompletePanel);
    }

    public void AddStar()
    {
        starsAchieved++;
    }

    public void MoveGameElements(bool show, TweenCallback onComplete = null)
    {
        InterfaceController.Instance.ShowCompletedPanel(false, 0);
        starsAchieved = 0;
        if (activeChallenge > -1)
        {
            // onFinishGame fires while the level is still active, and onStartGame fires after it
            // is activated.
            if (!show && onFinishGame != null) onFinishGame();
            Levels[activeChallenge].SetActive(show);
            if (show && onStartGame != null) onStartGame();

            if (show) Bottle.transform.position = LevelsStartPos[activeChallenge].position;
        }
        // The callback runs after half a second instead of at once.
        if (onComplete != null) DOVirtual.DelayedCall(.5f, onComplete);
    }
}
