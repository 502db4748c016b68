/*
 * Scene controller reached through the static `Instance`. It keeps the route of action triggers,
 * of which only the current one is a target, and a pointing arrow aimed at it. It also counts
 * obstacles, which decide level completion, and holds the score text, the lose/continue panel and
 * the exits to the splash scene. Obstacles register during their own `Start`, so this `Start`
 * waits briefly before taking the total to destroy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
	/// <summary>
	/// Set in `Awake` and cleared in `OnDestroy`, so other scripts can reach it only while this
	/// scene is loaded.
	/// </summary>
	public static LevelController Instance;

	int levelObstacles;
	int objectsToDestroy;
	int objectsDestroyed;

	public int currentTrigger;
	public ActionTriggerer[] Ruta;
	public GameObject[] PointingArrow;
	public int Level;
	public GameObject Dino;

	float score;

	public Text scoreText;
	public Text counterText;

	public Image destroyImg;
	public Image completeImg;

	public Image FadeImage;

	public bool playing;
	public Image playTimeBar;
	/// <summary>
	/// Static, so it outlives a scene. `Continue` and `Finish` reset it to the full 100.
	/// </summary>
	public static float currentPlayTime = 100;
	private float playTime = 100;
	private float timebarWidth = 465;

	public GameObject continuePanel;

	public void NextTrigger() {
		// Moves the target flag along the route. After the last trigger, the level fades out and
		// shows the completion image.
		Ruta[currentTrigger].isTarget = false;
		currentTrigger++;
		if (currentTrigger < Ruta.Length) {
			Ruta[currentTrigger].isTarget = true;
		}
		else {
			GameStatus.fromBack = true;
			FadeImage.DOFade(1, 1f);
			completeImg.gameObject.SetActive(true);
		}
	}

	void Awake() {
		Instance = this;
		playing = true;
		for (int i = 0; i < PointingArrow.Length; i++)
			PointingArrow[i].SetActive(i == PlayerPrefsData.GetBalloon());
	}

	IEnumerator Start() {
		// The 0.1 s wait gives every `Character.Start` time to add itself before the count is
		// snapshotted.
		yield return new WaitForSeconds(0.1f);
		objectsToDestroy = levelObstacles;
		Ruta[0].isTarget = true;
		counterText.text = objectsDestroyed + "/" + objectsToDestroy;
		FadeImage.DOFade(0, 1);
		destroyImg.DOFade(0, 3);
	}

	void Update() {
		if (currentTrigger < Ruta.Length)
			PointingArrow[PlayerPrefsData.GetBalloon()].transform.LookAt(Ruta[currentTrigger].transform.position);

		if (Input.GetKeyDown(KeyCode.Escape))
			Finish();

		if (Input.GetKeyDown(KeyCode.O))
			AddObstacles(-84);

	}

	public void Lose() {
		SoundsManager.Instance.StopMotor();
		SoundsManager.Instance.StopMarcha();
		continuePanel.SetActive(true);
		playing = false;
	}

	public void ShowVideo() {
		AdsManager.Instance.ShowRewardBasedVideo(AdsManager.rewardType.skip, false);
	}

	public void Continue() {
		continuePanel.SetActive(false);
		currentPlayTime = playTime;
		playing = true;
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.arranque, 0.75f);
		DOVirtual.DelayedCall(2.1f, () => {
			SoundsManager.Instance.PlaySound(SoundsManager.sounds.motor, 1);
		});
	}

	public void Finish() {
		GameStatus.fromBack = true;
		SoundsManager.Instance.StopMotor();
		SoundsManager.Instance.StopMarcha();
		currentPlayTime = playTime;
		SceneManager.LoadScene("SplashScene");
	}

	public void AddScore(float addScore) {
		score += addScore;
		scoreText.text = score.ToString();
	}

	public void NextLevel() {
		SceneManager.LoadScene("SplashScene");
	}

	public void Return() {
		SceneManager.LoadScene("SplashScene");
	}

	public void AddObstacles(int obs) {
		levelObstacles += obs;
		// Only a change of exactly -1, which is what `Character.Kill` sends, raises the destroyed
		// counter.
		if (obs == -1) {
			objectsDestroyed++;
			counterText.text = objectsDestroyed + "/" + objectsToDestroy;
		}

		// Levels 0–2 cap the remaining count at 50, 60 and 70. For example, 55 characters on level
		// 0 leave 50, so 50 kills finish it. Other level numbers have no cap.
		switch (Level) {
			case 0:
				levelObstacles = Mathf.Min(levelObstacles, 50);
				break;
			case 1:
				levelObstacles = Mathf.Min(levelObstacles, 60);
				break;
			case 2:
				levelObstacles = Mathf.Min(levelObstacles, 70);
				break;
		}
		// Reaching zero stops the engine sounds and shows completion, the same as finishing the
		// route.
		if (levelObstacles <= 0) {
			SoundsManager.Instance.StopMotor();
			SoundsManager.Instance.StopMarcha();
			GameStatus.fromBack = true;
			FadeImage.DOFade(1, 1f);
			completeImg.gameObject.SetActive(true);
		}
	}

	private void OnDestroy() {
		Instance = null;
	}
}
