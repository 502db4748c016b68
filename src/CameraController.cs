/*
 * Turns a camera around the root object while the primary mouse button or touch is held, and
 * glides it back to its saved local position and to the `targetFinalRot` rotation when the press
 * ends. `Start` saves the starting pose. `Update` runs the same return glide once, on the first
 * press. `LateUpdate` swipes the camera, and the `returning` flag blocks swiping while the glide
 * is running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraController : MonoBehaviour {
	Vector3 startingLocalPosition;
	Quaternion startingLocalRotation;

	Vector3 mouseInititalPos;
	public Vector3 targetFinalRot;
	bool started = false;
	int fingerId = -1;

	bool returning;

	[SerializeField]
	public float turnSpeed = 4.0f;    // speed when swiping

	void Start() {
		// save original position and rotation so we can return later
		startingLocalPosition = transform.localPosition;
		startingLocalRotation = transform.localRotation;
		// When `startSide` is set, the camera begins 90 degrees around the root. The pose it
		// returns to is still the one saved before this turn.
		if (startSide)
			transform.RotateAround(transform.root.position, Vector3.up, 90f);

		fingerId = 0;
	}

	void Update() {
		// Because `Update` runs before `LateUpdate`, setting `returning` here stops that first
		// press from also swiping on the same frame.
		if (Input.GetMouseButton(0) && !started) {
			returning = true;
			transform.DOLocalMove(startingLocalPosition, 1f).OnComplete(() => returning = false);
			transform.DOLocalRotate(targetFinalRot, 1f);
			started = true;
		}
	}

	public bool startSide;

	void LateUpdate() {
		if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject(fingerId) && !returning) {
			// Any running return tween is stopped so it does not fight the manual rotation.
			transform.DOKill();
			float deltaSwipe = Input.GetAxis("Mouse X");

			// Only the sign of the swipe counts. With `turnSpeed` 4 and a 0.02 s frame, each frame
			// turns 0.08 degrees, however fast the finger moves.
			if (deltaSwipe > 0) {
				transform.RotateAround(transform.root.position, Vector3.up, turnSpeed * Time.deltaTime);
			}
			else if (deltaSwipe < 0) {
				transform.RotateAround(transform.root.position, Vector3.up, -turnSpeed * Time.deltaTime);
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			returning = true;
			transform.DOLocalMove(startingLocalPosition, 1f).OnComplete(() => returning = false);
			transform.DOLocalRotate(targetFinalRot, 1f);
		}


	}
}
