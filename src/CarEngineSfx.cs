using UnityEngine;

/// <summary>
/// Plays the engine clip through the audio manager and keeps that clip's pitch in step with m_pitch
/// every frame.
/// </summary>
public class CarEngineSfx : MonoBehaviour
{
    //made public so we can link it to the actual audio clip in the unity editor
    public AudioClip m_sfxEngine;

    //the pitch of the audio clip
    public float m_pitch = 1.0f;

    // instance
    static CarEngineSfx m_instance= null;

    public static CarEngineSfx Instance
    {
        get { return m_instance; }
    }

    public void Awake()
    {
        // Only the first instance survives; a later copy destroys its whole GameObject so the
        // engine sound is never started twice.
        if(m_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        m_instance = this;
    }

    public void Reset()
    {

    }

    public void Start () {

        //call the PlaySFX function from OAudioMgr.cs, setting the parameters m_sfxEngine and true.
        Singleton<OAudioMgr>.Instance.PlaySFX(m_sfxEngine, true);

    }

    // Update is called once per frame
    void Update () 
    {
        // lookup the audio source from the audio manager and set its pitch
        AudioSource engine = Singleton<OAudioMgr>.Instance.GetAudioSourceForClip(m_sfxEngine);
        // Runs every frame, so m_pitch can be changed at runtime and is picked up on the next
        // frame.
        engine.pitch = m_pitch;
    }
}
