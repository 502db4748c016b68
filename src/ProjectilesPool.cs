/*
 * Keeps idle projectiles in a list, removes each one from the list as it is handed out, and
 * deactivates it again on return. The pool starts with ten and grows one at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectilesPool : MonoBehaviour
{
    public GameObject projectilePrefab;
    List<GameObject> projectiles;
    // Start is called before the first frame update
    void Start()
    {
        projectiles = new List<GameObject>();
        for (int i = 0; i < 10; i++)
        {
            InstantiateProjectile();
        }
    }

    void InstantiateProjectile()
    {
        GameObject go = Instantiate(projectilePrefab);
        go.GetComponent<Projectile>().pool = this;
        go.SetActive(false);
        projectiles.Add(go);
    }

    public GameObject GetProjectile()
    {
        // An empty list gets one new instance, so callers always receive a projectile and the pool
        // only ever grows. Start must have run first, because the list is created there.
        if(projectiles.Count==0)
        {
            InstantiateProjectile();
        }

        GameObject go = projectiles[0];
       
        projectiles.Remove(go);
        

        return go;
    }
    public void ReturnProjectile(GameObject go)
    {
        go.SetActive(false);
        projectiles.Add(go);
    }
}
