/*
 * A weapon that stays active only when its id matches the stored selection, registers itself with
 * the level controller, and fires pooled projectiles at a limited rate. Aim toggles a zoomed
 * scoped mode. That mode changes the shot origin and hides the weapon model and the muzzle effect,
 * and Shoot reads it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProjectileShoter : MonoBehaviour
{
    public int id;
    public ProjectilesPool pool;
    public Transform shootPos;
    public Transform shootPosAim;
    public MeshRenderer Sniper;
    public GameObject Mirilla;
    public GameObject MirillaCanvas;
    public ParticleSystem fireParticle;
    public float fireForce;
    public float fireRate;
    float fireTime;
    public Image RedImage;
    public Camera camera;
    bool aiming;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefsData.GetBalloon()!=id)
        {
            gameObject.SetActive(false);
        }

        if(gameObject.activeSelf)
        {
            LevelController.Instance.Dino = gameObject;
        }

        // Starting the timer at fireRate lets the first shot fire at once.
        fireTime = fireRate;
    }

    // Update is called once per frame
    void Update()
    {
        fireTime += Time.deltaTime;
    }

    public void FakeDmg()
    {
        RedImage.DOFade(.75f, .25f).OnComplete(()=> {

            RedImage.DOFade(0, .5f);

        });
    }

    public void Aim()
    {
        aiming = !aiming;
        // Each call flips the mode, so calls alternate between a 25 and a 60 degree field of view.
        camera.fieldOfView = aiming ? 25 : 60;
        Mirilla.SetActive(aiming);
        MirillaCanvas.SetActive(!aiming);
        Sniper.enabled = !aiming;
    }

    public void Shoot()
    {
        // Example: with fireRate 0.5, a tap 0.3 seconds after the last shot is ignored, and
        // fireTime keeps growing until it reaches 0.5.
        if(fireTime<fireRate)
        {
            return;
        }

        fireTime = 0;

        if (!aiming)
        {
            // Stopping first makes the effect restart on rapid shots.
            if (fireParticle.isPlaying)
            {
                fireParticle.Stop();
            }
            fireParticle.Play();
        }

        
        
        GameObject projectile = pool.GetProjectile();
        projectile.transform.position = aiming ? shootPosAim.position : shootPos.position;
        projectile.transform.forward = aiming ? shootPosAim.forward : shootPos.forward;
        projectile.SetActive(true);
        projectile.GetComponent<Rigidbody>().AddForce(projectile.transform.forward * fireForce, ForceMode.Impulse);
        SoundsManager.Instance.PlaySound(SoundsManager.sounds.boost, 1f);
    }
}
