/*
 * Spins the object 0.5 degrees about z every rendered frame.
 */
using UnityEngine;

public class ConstantRotate : MonoBehaviour {

	void Update () {
        transform.Rotate(Vector3.forward * 0.5f);
	}
}
