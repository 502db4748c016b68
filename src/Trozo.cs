/*
 * Debris that destroys itself after five seconds and, with even odds, switches on all its particle
 * objects.
 */
using UnityEngine;

public class Trozo : MonoBehaviour
{
    public GameObject[] particles;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
        if (Random.value < .5f)
        {
            foreach (GameObject particle in particles)
            {
                particle.SetActive(true);
            }
        }
    }

}
