/*
 * Smoothly tracks followingItem while a game runs; GameController's start event turns following
 * on, and its finish event snaps the camera back to the origin.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform followingItem;
    [SerializeField]
    Vector3 offset;

    Vector3 velocity;

    public bool following;

    void Awake() {
        GameController.onFinishGame += ResetCamera;
        GameController.onStartGame += Follow;
    }
    void Update()
    {
        Vector3 point = Camera.main.WorldToScreenPoint(followingItem.transform.position);
    }

    void FixedUpdate()
    {
        if (!following) return;
        Vector3 destination = followingItem.position + offset;
        // Keeping the current height means only x and z ease toward the target plus offset;
        // SmoothDamp carries velocity between physics steps.
        destination.y = transform.position.y;
        Vector3 newPosition = Vector3.SmoothDamp(transform.position, destination, ref velocity, 0.25f, float.PositiveInfinity, Time.fixedDeltaTime);
        transform.position = newPosition;

    }

    public void Follow() {
        following = true;
    }

    public void ResetCamera() {
        following = false;
        transform.position = new Vector3(0f, 0f, -10f);
    }
}
