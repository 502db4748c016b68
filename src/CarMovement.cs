/*
 * Drives the player's vehicle, but only on the instance whose `id` matches the stored balloon
 * choice; every other instance disables itself in `Start`. `Update` turns key presses, or UI calls
 * to `Throttle`/`Brake`/`Rotate`, into a signed `MovSpeed`. `FixedUpdate` moves the rigidbody
 * along its forward axis by that speed, and `LateUpdate` steers it toward `desiredRot`. Entering
 * the current target trigger enables the action button. `PlayAction` then holds the vehicle still
 * for two seconds, releases pooled characters from the back door, and advances the level route.
 * `Boost` raises the top speed for `boostLast` seconds and has a cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarMovement : MonoBehaviour {
	public int id;
	public float MovSpeed; //MPH;
	public float MaxSpeed;
	public float MinSpeed;
	public float ChangeSpeedRate = 1f;
	/// <summary>
	/// Recomputed every frame as `ChangeSpeedRate` plus a fifth of the absolute speed, so the
	/// vehicle gains and loses speed faster the faster it goes.
	/// </summary>
	float _changeSpeedRate;

	bool _isBraking;
	bool _isThrottlePressed;
	bool _isBrakePressed;
	public Sprite throttleSprite;
	public Sprite brakeSprite;
	public Image switcher;

	public float MaxRotSpeed;
	float _rotSpeed;

	public GameObject[] Wheels;
	public GameObject[] AllWheels;
	public GameObject[] Cameras;
	int cameraIndex;

	bool _isRotating;
	bool _isRotatingRight;

	public GameObject frontDoor;
	public GameObject backDoor;
	public GameObject LookPos;

	Rigidbody _rigidbody;

	/// <summary>
	/// Toggled by `SwitchBrake`. While it is set, the throttle input drives the brake state
	/// instead.
	/// </summary>
	bool brake = false;
	bool rotateSound = false;
	float rotateTime;

	float desiredRot;
	public float rotSpeed = 250;
	public float damping = 10;

	public bool boosting;
	/// <summary>
	/// Starts equal to `boostRate`, so the boost button is usable right away. `Boost` resets it to
	/// zero, which starts a 12 s cooldown.
	/// </summary>
	private float boostTime = 12;
	private float boostRate = 12;
	private float boostSpeed = 32;
	public float boostLast = 4;
	public Button boostButton;
	public GameObject boostParticle;
	ActionTriggerer at;
	bool playingact;

	public enum Actions { None, Use }

	public GameObject[] charPrefabs;
	/// <summary>
	/// Pool of inactive characters parented under `backDoor`. `SpawnChars` takes characters out of
	/// it and `ReturnChar` puts them back.
	/// </summary>
	List<GameObject> chars;

	public Button actionButton;
	public Actions usingAction = Actions.None;

	/// <summary>
	/// The first stop of the route spawns no characters; only later stops do.
	/// </summary>
	private bool firstStop = true;

	private void Awake ()
	{
		_rigidbody = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Builds 30 pooled characters, ten of each of the first three prefabs. It needs `chars` to be
	/// allocated first and `charPrefabs` to hold at least three entries.
	/// </summary>
	void InstantiatePrefabs() {
		for (int i = 0; i < 10; i++) {
			var go = Instantiate(charPrefabs[0]);
			go.transform.parent = backDoor.transform;
			go.transform.position = backDoor.transform.position;
			go.transform.LookAt(LookPos.transform);
			go.SetActive(false);
			chars.Add(go);

			go = Instantiate(charPrefabs[1]);
			go.transform.parent = backDoor.transform;
			go.transform.position = backDoor.transform.position;
			go.transform.LookAt(LookPos.transform);
			go.SetActive(false);
			chars.Add(go);

			go = Instantiate(charPrefabs[2]);
			go.transform.parent = backDoor.transform;
			go.transform.position = backDoor.transform.position;
			go.transform.LookAt(LookPos.transform);
			go.SetActive(false);
			chars.Add(go);
		}
	}

	IEnumerator SpawnChars() {
		// The integer `Random.Range` excludes its upper bound, so 0 to 3 characters appear. The
		// gap between them also depends on the count: 3 characters come out 1.5 s apart.
		var spawnNumber = Random.Range(0, 4);
		var wfs = new WaitForSeconds(spawnNumber / 2f);
		for (var i = 0; i < spawnNumber; i++) {
			var spawningGo = chars[Random.Range(0, chars.Count)];
			spawningGo.transform.SetParent(null);
			spawningGo.SetActive(true);
			var wc = spawningGo.GetComponent<WaitingChar>();
			wc.returner = this;
			wc.returning = true;
			wc.target = LookPos;
			wc.speed = 1;
			wc.distance = 1;
			wc.StarWalking();
			// Removing the character from the pool stops it from being picked twice before it is
			// handed back to `ReturnChar`.
			chars.Remove(spawningGo);

			yield return wfs;
		}
	}

	/// <summary>
	/// Undoes a spawn. The character is hidden again, added back to the pool, and placed at the
	/// back door facing `LookPos`.
	/// </summary>
	public void ReturnChar(GameObject go) {
		go.SetActive(false);
		chars.Add(go);
		go.transform.parent = backDoor.transform;
		go.transform.position = backDoor.transform.position;
		go.transform.rotation = backDoor.transform.rotation;
		go.transform.LookAt(LookPos.transform);
	}

	// Use this for initialization
	void Start () {
		// An instance that was not selected turns off its camera and its own updates, and becomes
		// kinematic so that physics no longer moves it.
		if (PlayerPrefsData.GetBalloon() != id) {
			Cameras[0].SetActive(false);
			enabled = false;
			_rigidbody.isKinematic = true;
			return;
		}

		// Registering here makes this vehicle the target that `Character` chases and attacks.
		LevelController.Instance.Dino = gameObject;
		chars = new List<GameObject>();
		InstantiatePrefabs();
		if (SoundsManager.Instance) {
			SoundsManager.Instance.PlaySound(SoundsManager.sounds.arranque, 0.75f);
			// The engine loop starts 2.1 s after the start-up sound.
			DOVirtual.DelayedCall(2.1f, () => {
				SoundsManager.Instance.PlaySound(SoundsManager.sounds.motor, 1);
			});
		}
	}

	public void PlayAction() {
		if (usingAction == Actions.None)
			return;

		// `at` is only set in `OnTriggerEnter` when `usingAction` becomes non-`None`. The guard
		// above therefore ensures `at` is set before it is used here.
		at.target = frontDoor;
		at.PlayAction();
		playingact = true;
		if (!firstStop) StartCoroutine(SpawnChars());
		firstStop = false;
		// `playingact` keeps `Update` from moving the vehicle until `FinishAction` clears it two
		// seconds later and asks the level for the next trigger.
		DOVirtual.DelayedCall(2.0f, FinishAction);
		usingAction = Actions.None;
	}

	void FinishAction() {
		playingact = false;
		LevelController.Instance.NextTrigger();
	}

	private void OnTriggerEnter(Collider other) {
		ActionTriggerer a = other.GetComponent<ActionTriggerer>();
		// Only the trigger that `LevelController` has currently marked as the target arms an
		// action.
		if (a && a.isTarget) {
			at = a;
			usingAction = a.action;
		}
	}

	private void OnTriggerExit(Collider other) {
		// Leaving any trigger clears the pending action, not only leaving the one that armed it.
		usingAction = Actions.None;
	}

	public void Bocina() {
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.bocina, 1);
	}

	public void SwitchBrake() {
		brake = !brake;
		switcher.sprite = brake ? brakeSprite : throttleSprite;
	}

	public void SwitchCamera() {
		// `Boost` tweens the active camera by index, so switching is refused until the boost ends.
		if (boosting)
			return;

		Cameras[cameraIndex].SetActive(false);
		cameraIndex++;
		// Wraps the index around. With three cameras, index 2 moves on to 0.
		cameraIndex %= Cameras.Length;
		Cameras[cameraIndex].SetActive(true);
	}

	// Update is called once per frame
	public void Update () {

		// When play stops, held inputs and speed are zeroed so the vehicle does not move on when
		// play resumes.
		if (!LevelController.Instance.playing) {
			_isThrottlePressed = false;
			_isBrakePressed = false;
			_isRotating = false;
			MovSpeed = 0;
			return;
		}

		actionButton.interactable = usingAction != Actions.None;

		foreach (GameObject wheel in AllWheels) {
			// Each wheel spins `MovSpeed` degrees per frame, and spins backward when the speed is
			// negative.
			wheel.transform.Rotate(Vector3.right, MovSpeed, Space.Self);
		}

		if (Input.GetKeyDown(KeyCode.W)) {
			Throttle(true);
		}

		if (Input.GetKeyUp(KeyCode.W)) {
			Throttle(false);
		}

		if (Input.GetKeyDown(KeyCode.S)) {
			Brake(true);
		}

		if (Input.GetKeyUp(KeyCode.S)) {
			Brake(false);
		}

		if (Input.GetKeyDown(KeyCode.A)) {
			Rotate(false);
		}

		if (Input.GetKeyUp(KeyCode.A)) {
			StopRotate();
		}

		if (Input.GetKeyDown(KeyCode.D)) {
			Rotate(true);
		}

		if (Input.GetKeyUp(KeyCode.D)) {
			StopRotate();
		}

		// During an action the speed is held at zero. The early return also pauses the boost
		// cooldown.
		if (playingact) {
			MovSpeed = 0;
			return;
		}
		// The clamp is applied before this frame's change, so the speed can pass a limit by one
		// frame's step. Example: with `ChangeSpeedRate` 1 and speed 10, the rate is 3 units per
		// second.
		MovSpeed = Mathf.Clamp(MovSpeed, MinSpeed, boosting ? boostSpeed : MaxSpeed);
		_changeSpeedRate = ChangeSpeedRate + Mathf.Abs(MovSpeed / 5);
		// In drive mode the throttle accelerates and coasting decays toward 0 without going
		// negative. In brake mode, braking pushes the speed down toward `MinSpeed` (reverse) and
		// releasing climbs back to no more than 0.
		if (!_isBraking) {
			if (_isThrottlePressed) {
				MovSpeed += Time.deltaTime * _changeSpeedRate;
			}
			else {
				MovSpeed -= Time.deltaTime * _changeSpeedRate;
				MovSpeed = Mathf.Max(0, MovSpeed);
			}
		}
		else {
			if (_isBrakePressed) {
				MovSpeed -= Time.deltaTime * _changeSpeedRate;
			}
			else {
				MovSpeed += Time.deltaTime * _changeSpeedRate;
				MovSpeed = Mathf.Min(0, MovSpeed);
			}
		}

		boostTime += Time.deltaTime;
		// The button becomes usable again 12 s after the last boost.
		boostButton.interactable = boostTime >= boostRate;
	}

	public void FixedUpdate()
	{
		if (MovSpeed == 0)
			return;

		var newPos = transform.position + transform.forward * MovSpeed * Time.fixedDeltaTime;

		_rigidbody.MovePosition(newPos);
	}

	public void LateUpdate()
	{
		// Steering happens only while the vehicle is moving. In reverse the turn direction is
		// swapped, as when backing up a car.
		if (MovSpeed == 0 || !_isRotating)
			return;

		if (MovSpeed > 0) {
			if (_isRotatingRight) {
				desiredRot = desiredRot + rotSpeed * Time.deltaTime;
			}
			else {
				desiredRot = desiredRot - rotSpeed * Time.deltaTime;
			}
		}
		else {
			if (_isRotatingRight) {
				desiredRot = desiredRot - rotSpeed * Time.deltaTime;
			}
			else {
				desiredRot = desiredRot + rotSpeed * Time.deltaTime;
			}
		}


		Quaternion rotation = Quaternion.Euler(transform.eulerAngles.x, desiredRot, transform.eulerAngles.z);
		// Moves a fraction of the way to the target each frame. With `damping` 10 and a 0.016 s
		// frame, it closes 16% of the gap per frame.
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
	#region Movement
	public void Throttle(bool pressed) {
		if (!LevelController.Instance.playing)
			return;

		// In brake mode the throttle input acts as the brake pedal.
		if (!brake) {
			_isBraking = false;
			_isThrottlePressed = pressed;
		}
		else {
			_isBraking = true;
			_isBrakePressed = pressed;
		}
	}

	public void Brake(bool pressed) {

		_isBraking = true;
		_isBrakePressed = pressed;
	}

	public void Rotate(bool right) {
		if (!LevelController.Instance.playing)
			return;

		DOTween.To(() => _rotSpeed, x => _rotSpeed = x, MaxRotSpeed, 2f);

		_isRotating = true;
		_isRotatingRight = right;

		// The target yaw restarts from the current heading, so a new turn does not jump.
		desiredRot = transform.eulerAngles.y;

		foreach (var wheel in Wheels) {
			// The steered wheels turn ±35 degrees over one second, and `StopRotate` straightens
			// them.
			wheel.transform.DOLocalRotate(right ? new Vector3(0, 35, 0) : new Vector3(0, -35, 0), 1f);
		}
	}

	public void StopRotate() {
		DOTween.To(() => _rotSpeed, x => _rotSpeed = x, 0, 2f);

		_isRotating = false;
		rotateTime = 0;
		if (rotateSound)
			SoundsManager.Instance.StopMarcha();
		rotateSound = false;

		foreach (var wheel in Wheels) {
			wheel.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 1f);
		}
	}

	public void Boost() {
		if (!LevelController.Instance.playing)
			return;

		boosting = true;
		boostTime = 0;
		// Speed ramps up to `boostSpeed` over the first half of `boostLast` and back down to
		// `MaxSpeed` over the second half. With `boostLast` 4, that is 2 s up to 32 and 2 s down.
		DOTween.To(() => MovSpeed, x => MovSpeed = x, boostSpeed, boostLast / 2).OnComplete(() => {
			DOTween.To(() => MovSpeed, x => MovSpeed = x, MaxSpeed, boostLast / 2);
		});
		// The camera at index 2 is left alone. Any other camera pulls back 2.5 units and then
		// returns. It can look up the camera by the current index at completion because
		// `SwitchCamera` is blocked while boosting.
		if (cameraIndex != 2)
			Cameras[cameraIndex].transform.DOLocalMoveZ(Cameras[cameraIndex].transform.localPosition.z - 2.5f, boostLast / 2).OnComplete(() => {
				Cameras[cameraIndex].transform.DOLocalMoveZ(Cameras[cameraIndex].transform.localPosition.z + 2.5f, boostLast / 2);
			});
		DOVirtual.DelayedCall(boostLast, () => boosting = false);
		boostParticle.SetActive(true);
		DOVirtual.DelayedCall(boostLast, () => boostParticle.SetActive(false));
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.boost, 1f);
	}
	private void OnCollisionEnter(Collision collision)
	{
		// Hitting objects tagged Floor or Trozo, or anything while boosting, does not stop the
		// vehicle. Any other collision zeroes its speed.
		if (collision.gameObject.tag.Equals("Floor") || collision.gameObject.tag.Equals("Trozo") || boosting)
			return;

		MovSpeed = 0;
	}
	#endregion
}
