/*
 * Turns the object one degree per frame about its local up axis.
 */
using UnityEngine;

public class RotateGallery : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, Space.Self);
    }
}
