/*
 * A character that, once StarWalking is called, plays its walk animation and moves toward a target
 * each frame while facing it. Within distance of the target, it either deactivates itself or, when
 * returning is set, is handed to returner.ReturnChar.
 */
using UnityEngine;

public class WaitingChar : MonoBehaviour
{
    Animation anim;
    public GameObject target;
    public bool walk;
    public float speed;
    public float distance;
    public bool returning;
    public CarMovement returner;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if(walk)
        {
            Vector3 newDir = (target.transform.position - transform.position).normalized;
            Quaternion lookRotation = Quaternion.LookRotation(newDir);
            transform.rotation = lookRotation;
            // Facing the target first means moving along local forward carries the character speed
            // units per second straight at it.
            transform.Translate(Vector3.forward * speed * Time.deltaTime,Space.Self);

            if (Vector3.Distance(transform.position, target.transform.position) < distance)
            {
                if(!returning)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    returner.ReturnChar(gameObject);
                }
            }
        }
    }

    public void StarWalking()
    {
        walk = true;
        // StarWalking may be called before Start, so the Animation is fetched here if it is still
        // unset.
        if(!anim)
        {
            anim = GetComponent<Animation>(); 
        }
        anim.Play("walk");
    }
}
