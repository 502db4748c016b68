/*
 * Plays game sound effects from one persistent object. Short clips go through PlayOneShot on
 * motorAudioSource, so several can overlap. Two sounds instead start and stop the clip already set
 * on a dedicated AudioSource. Callers reach the object through Instance, which builds a bare
 * object with this component and its two audio sources, holding no clips, if none has woken yet.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class SoundsManager : MonoBehaviour
{
    private static SoundsManager _instance;
    public enum sounds
    {
        bocina,
        bricks,
        woods,
        woodwall,
        marchatras,
        motor,
        casa,
        boost,
        arranque,
        gritos,
        pisadas
    }

    /// <summary>
    /// Adding the component runs Awake at once, which sets _instance, so the getter never returns
    /// null after the first call.
    /// </summary>
    public static SoundsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject o = new GameObject("SoundsManager") ;
                o.AddComponent<SoundsManager>();
                _instance.motorAudioSource = o.AddComponent<AudioSource>();
                _instance.atrasAudioSource = o.AddComponent<AudioSource>();
            }
            return _instance;
        }
    }

    [SerializeField]
    private AudioClip bocina;
    [SerializeField]
    private AudioClip bricks;
    [SerializeField]
    private AudioClip woods;
    [SerializeField]
    private AudioClip woodwall;
    [SerializeField]
    private AudioClip marchatras;
    [SerializeField]
    private AudioClip motor;
    [SerializeField]
    private AudioClip casa;
    [SerializeField]
    private AudioClip arranque;
    [SerializeField]
    private AudioClip alarm1;
    [SerializeField]
    private AudioClip alarm2;
    [SerializeField]
    private AudioClip boost;
    [SerializeField]
    private AudioClip[] gritos;
    [SerializeField]
    private AudioClip[] pisadas;
    public AudioSource motorAudioSource;
    public AudioSource atrasAudioSource;



    private bool playingAtras = false;


    private void Awake()
    {
        // Each Awake overwrites _instance, so Instance returns the copy that woke most recently.
        _instance = this;
        // Kept alive across scene loads so that one object serves every scene.
        DontDestroyOnLoad(gameObject);
    }
    
    public void PlayAlarm()
    {
       
        // Picks either alarm clip with even odds, at 0.6 volume.
        motorAudioSource.PlayOneShot(Random.value < 0.5f ? alarm1 : alarm2,0.6f);
       
    }
    public void PlaySound(sounds sound, float volume=1f)
    {
        switch (sound)
        {
            case sounds.bocina:
                motorAudioSource.PlayOneShot(bocina,volume);
                break;
            case sounds.bricks:
                motorAudioSource.PlayOneShot(bricks,volume);

                break;
            case sounds.woods:
                motorAudioSource.PlayOneShot(woods, volume);
                break;
            case sounds.woodwall:
                motorAudioSource.PlayOneShot(woodwall, volume);
                break;
            case sounds.arranque:
                motorAudioSource.PlayOneShot(arranque, volume);
                break;
            case sounds.casa:
                motorAudioSource.PlayOneShot(casa, volume);
                break;
            case sounds.boost:
                motorAudioSource.PlayOneShot(boost, volume);
                break;
            case sounds.gritos:
                // Random.Range with ints excludes the upper bound, so any clip in the array can be
                // chosen. An empty array makes the index invalid, and the access throws.
                motorAudioSource.PlayOneShot(gritos[Random.Range(0,gritos.Length)], volume);
                break;
            case sounds.pisadas:
                motorAudioSource.PlayOneShot(pisadas[Random.Range(0, pisadas.Length)], volume);
                break;

            // These two cases play whatever clip the dedicated source holds and ignore volume.
            // StopMarcha and StopMotor end them.
            case sounds.marchatras:
                atrasAudioSource.Play();
               
                break;
            case sounds.motor:
                motorAudioSource.Play();

               
                break;

        }
    }

    private void ResetAtras()
    {
        playingAtras = false;
    }

  
    public void StopMotor()
    {
        motorAudioSource.Stop();
    }

    public void StopMarcha()
    {
        atrasAudioSource.Stop();
    }



}
