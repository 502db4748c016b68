/*
 * Drives an animated dinosaur with the same speed and steering model as the car. `Update`
 * integrates a signed `MovSpeed` from key or UI input, `FixedUpdate` moves the rigidbody along its
 * forward axis, and `LateUpdate` eases its yaw toward `desiredRot`. Roar, attack and footstep
 * calls pair an animator trigger or a sound with the move. Unlike the car it has no boost, route
 * actions or wheel visuals, and it can turn while standing still.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DinoMovement : MonoBehaviour {
	public float MovSpeed; //MPH;
	public float MaxSpeed;
	public float MinSpeed;
	public float ChangeSpeedRate = 1f;
	float _changeSpeedRate;

	bool _isBraking;
	bool _isThrottlePressed;
	bool _isBrakePressed;

	public float MaxRotSpeed;
	float _rotSpeed;

	public GameObject[] Cameras;
	int cameraIndex;

	bool _isRotating;
	bool _isRotatingRight;

	Rigidbody _rigidbody;

	bool brake = false;
	bool rotateSound = false;
	float rotateTime;

	float desiredRot;
	public float rotSpeed = 250;
	public float damping = 10;
	private Animator animator;

	private void Awake ()
	{
		_rigidbody = GetComponent<Rigidbody>();
		animator = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		// The dinosaur roars once as it appears.
		Bocina();
	}

	public void Bocina() {
		animator.SetTrigger("Rugido");
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.bocina, 1);
	}

	public void Ataque() {
		animator.SetTrigger("Ataque");
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.boost, 1);
	}

	public void SwitchCamera() {
		Cameras[cameraIndex].SetActive(false);
		cameraIndex++;
		cameraIndex %= Cameras.Length;
		Cameras[cameraIndex].SetActive(true);
	}

	// Update is called once per frame
	public void Update () {
		// The speed is sent to the animator before the playing check, so the walk blend still
		// drops to 0 after play stops.
		animator.SetFloat("Speed", Mathf.Abs(MovSpeed));

		if (!LevelController.Instance.playing) {
			_isThrottlePressed = false;
			_isBrakePressed = false;
			_isRotating = false;
			MovSpeed = 0;
			return;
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

		// Clamped before this frame's change. With `ChangeSpeedRate` 1 and a speed of 5, the rate
		// is 2 units per second, so a 0.5 s press adds about 1.
		MovSpeed = Mathf.Clamp(MovSpeed, MinSpeed, MaxSpeed);
		_changeSpeedRate = ChangeSpeedRate + Mathf.Abs(MovSpeed / 5);
		// Drive mode accelerates, or coasts down to a floor of 0. Brake mode reverses toward
		// `MinSpeed`, or recovers up to a ceiling of 0.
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
		if (!_isRotating)
			return;

		// A speed of zero counts as forward, so turning in place rotates the same way as turning
		// while walking.
		if (MovSpeed >= 0) {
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
		// Eases a fraction of the remaining angle each frame, scaled by `damping`.
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
	#region Movement
	public void Throttle(bool pressed) {
		if (!LevelController.Instance.playing)
			return;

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

		// Restarts the target yaw from the current heading so the turn begins without a jump.
		desiredRot = transform.eulerAngles.y;
	}

	public void StopRotate() {
		DOTween.To(() => _rotSpeed, x => _rotSpeed = x, 0, 2f);

		_isRotating = false;
		rotateTime = 0;
		if (rotateSound)
			SoundsManager.Instance.StopMarcha();
		rotateSound = false;
	}

	public void Step() {
		SoundsManager.Instance.PlaySound(SoundsManager.sounds.pisadas, 0.7f);
	}
	#endregion
}
