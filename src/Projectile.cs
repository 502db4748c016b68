/*
 * Pooled shot that goes back to its pool two seconds after being enabled, or on any collision; on
 * a hit it kills any Character found on the hit object or its parents.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public GameObject Com;
    Rigidbody rb;
    public ProjectilesPool pool;
    public GameObject particle;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = Com.transform.localPosition;
    }

    private void OnEnable()
    {
        Invoke("Return", 2);
    }
    private void OnDisable()
    {
        // Clears the pending two-second return, so each enable starts with exactly one timer.
        CancelInvoke("Return");
    }

    void Return()
    {
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        pool.ReturnProjectile(gameObject);
    }
    private void OnCollisionEnter(Collision collision)
    {
        print(collision.gameObject.name);
        Character character = collision.gameObject.GetComponentInParent<Character>();
        if(character)
        {
            character.Kill();
        }
        Return();
    }
}
