/*
 * Plays music and sound effects through three AudioSource components on one object that survives
 * scene loads, reached through the static Instance set in Awake. Awake must run before any other
 * method, because it fills the source array, loads the saved volumes and every clip, and builds
 * the effect table. Music uses one source, one-shot and looping effects share a second, and a
 * third carries its own looping effect so that two loops can run at once. The volume setters save
 * each level to PlayerPrefs and apply it to the matching sources at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script to handle sound playonAudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum BgmToPlay { None, MainMenu, Gameplay };

    /// <summary>
    /// Indexes into m_src; Awake makes sure the array has at least REPEATER + 1 entries, so these
    /// three slots always hold a source once it has run.
    /// </summary>
    private const int BGM = 0;
    private const int SFX = 1;
    private const int REPEATER = 2;

    public const string GLOBAL_BGM = "global_bgm";
    public const string GLOBAL_SFX = "global_sfx";

    /// <summary>
    /// Set only by the first instance whose Awake runs; later instances destroy their own object,
    /// so Instance stays null until some instance has awoken.
    /// </summary>
    private static AudioManager m_instance = null;
    public static AudioManager Instance
    {
        get { return m_instance; }
    }

    private AudioID.Bgm PlayingNow { get; set; }

    /// <summary>
    /// Static so other code can read the current levels; Awake sets both from PlayerPrefs.
    /// </summary>
    public static float GlobalBgm { get; set; }
    public static float GlobalSfx { get; set; }

    private Dictionary<AudioID.Sfx, AudioClip> m_sfx = new Dictionary<AudioID.Sfx, AudioClip>();
    private AudioSource[] m_src = null;

    private AudioClip m_bgmGamePlaying = null;
    private AudioClip m_bgmMainMenu = null;

    /// <summary>
    /// Method to Init sfx.
    /// </summary>
    private void InitSfx()
    {
        // Resources.Load returns an Object, and the as-cast gives null when the asset is missing
        // or is not an AudioClip, so a bad path puts a null clip in the table instead of failing
        // here.
        m_sfx.Add(AudioID.Sfx.backBoard, Resources.Load("audio/sfx/backboard") as AudioClip);
        m_sfx.Add(AudioID.Sfx.bounce, Resources.Load("audio/sfx/ball bounce") as AudioClip);
        m_sfx.Add(AudioID.Sfx.buttonClick, Resources.Load("audio/sfx/buttonClick") as AudioClip);
        m_sfx.Add(AudioID.Sfx.buzzer, Resources.Load("audio/sfx/buzzer") as AudioClip);

        m_sfx.Add(AudioID.Sfx.countDown3, Resources.Load("audio/sfx/countDown3") as AudioClip);
        m_sfx.Add(AudioID.Sfx.countDown2, Resources.Load("audio/sfx/countDown2") as AudioClip);
        m_sfx.Add(AudioID.Sfx.countDown1, Resources.Load("audio/sfx/countDown1") as AudioClip);
        m_sfx.Add(AudioID.Sfx.go, Resources.Load("audio/sfx/go") as AudioClip);

        m_sfx.Add(AudioID.Sfx.miss, Resources.Load("audio/sfx/miss") as AudioClip);
        m_sfx.Add(AudioID.Sfx.net, Resources.Load("audio/sfx/net") as AudioClip);
        m_sfx.Add(AudioID.Sfx.ohNo, Resources.Load("audio/sfx/oh no") as AudioClip);
        m_sfx.Add(AudioID.Sfx.onARoll, Resources.Load("audio/sfx/on a roll") as AudioClip);
        m_sfx.Add(AudioID.Sfx.playButton, Resources.Load("audio/sfx/menu button") as AudioClip);
        m_sfx.Add(AudioID.Sfx.ring, Resources.Load("audio/sfx/ring") as AudioClip);
        m_sfx.Add(AudioID.Sfx.timeExtended, Resources.Load("audio/sfx/time extended") as AudioClip);

        m_sfx.Add(AudioID.Sfx.keepItUp, Resources.Load("audio/sfx/keep it up") as AudioClip);
        m_sfx.Add(AudioID.Sfx.niceShotVoice, Resources.Load("audio/sfx/niceshotvoice") as AudioClip);

        // Low-time
        m_sfx.Add(AudioID.Sfx.last10Sec, Resources.Load("audio/sfx/10 secs") as AudioClip);
        m_sfx.Add(AudioID.Sfx.last5Sec, Resources.Load("audio/sfx/last5") as AudioClip);
        m_sfx.Add(AudioID.Sfx.last4Sec, Resources.Load("audio/sfx/last4") as AudioClip);
        m_sfx.Add(AudioID.Sfx.last3Sec, Resources.Load("audio/sfx/last3") as AudioClip);
        m_sfx.Add(AudioID.Sfx.last2Sec, Resources.Load("audio/sfx/last2") as AudioClip);
        m_sfx.Add(AudioID.Sfx.last1Sec, Resources.Load("audio/sfx/last1") as AudioClip);
    }


    /// <summary>
    /// Method to Set the global Bgm Volume.
    /// </summary>
    /// <param name="p_volume">Volume to set.</param>
    public void SetBgmVolume(float p_volume)
    {
        // Writes the level to the static property, to PlayerPrefs and then to the music source;
        // m_src is null before Awake, so calling this earlier throws.
        GlobalBgm = p_volume;
        PlayerPrefs.SetFloat(GLOBAL_BGM, p_volume);

        m_src[BGM].volume = GlobalBgm;
    }
    /// <summary>
    /// Method to Set the global Sfx Volume.
    /// </summary>
    /// <param name="p_volume">Volume to set.</param>
    public void SetSfxVolume(float p_volume)
    {
        GlobalSfx = p_volume;
        PlayerPrefs.SetFloat(GLOBAL_SFX, p_volume);

        m_src[SFX].volume = GlobalSfx;
        m_src[REPEATER].volume = GlobalSfx;
    }

    /// <summary>
    /// Method to Play BGM.
    /// </summary>
    /// <param name="p_bgm">BGM type to play.</param>
    public void PlayBgm(AudioID.Bgm p_bgm)
    {
        // Asking for the music that is already current does nothing, even after StopBgm, so a
        // stopped or paused track must be restarted with ResumeBgm. PlayingNow starts as None, so
        // a first PlayBgm(None) returns here.
        if (p_bgm == PlayingNow)
            return;

        PlayingNow = p_bgm;

        // The source is stopped and emptied before a clip is chosen, so any value without a case
        // below, such as None, leaves the music silent.
        m_src[BGM].Stop();
        m_src[BGM].clip = null;
        m_src[BGM].loop = true;
        m_src[BGM].volume = GlobalBgm;

        switch (p_bgm)
        {
            case AudioID.Bgm.MainMenu:
            {
                m_src[BGM].clip = m_bgmMainMenu;
                m_src[BGM].Play();
                break;
            }

            case AudioID.Bgm.GamePlay:
            {
                m_src[BGM].clip = m_bgmGamePlaying;
                m_src[BGM].Play();
                break;
            }

            default:
                break;
        }
    }

    /// <summary>
    /// Method to Stop BGM.
    /// </summary>
    /// <param name="p_doRewind">true : rewind to Time.zero. false : keep the last position.</param>
    public void StopBgm(bool p_doRewind)
    {
        // Stop rewinds the clip to its start, while Pause keeps the position for ResumeBgm; in
        // both cases PlayingNow keeps its value.
        if (p_doRewind)
        {
            m_src[BGM].Stop();
        }
        else
        {
            m_src[BGM].Pause();
        }
    }

    /// <summary>
    /// Method to Resume a stopped BGM.
    /// </summary>
    public void ResumeBgm()
    {
        m_src[BGM].Play();
    }

    /// <summary>
    /// Method to Play one shot sfx.
    /// </summary>
    /// <param name="p_audioID">Audio ID.</param>
    public void PlaySfx(AudioID.Sfx p_audioID)
    {
        // The volume is applied again on each call, so a change made to GlobalSfx directly still
        // takes effect. Indexing m_sfx throws KeyNotFoundException for an id that InitSfx did not
        // add.
        m_src[SFX].volume = GlobalSfx;
        m_src[SFX].PlayOneShot(m_sfx[p_audioID]);
    }

    /// <summary>
    /// Method to Play a sfx that loops until StopSfxLooping() is called.
    /// Able to change a Looping Sfx clip while it's still playing.
    /// </summary>
    /// <param name="p_clip">Clip to play.</param>
    public void PlaySfxLooping(AudioClip p_clip)
    {
        // Uses the same source as PlaySfx, so one-shots and this loop share its volume; setting a
        // new clip and calling Play switches the loop without stopping it first.
        m_src[SFX].loop = true;
        m_src[SFX].clip = p_clip;
        m_src[SFX].volume = GlobalSfx;
        m_src[SFX].Play();
    }

    /// <summary>
    /// Method to Stop the looping sfx.
    /// </summary>
    public void StopSfxLooping()
    {
        // The clip is cleared, so ResumeSfxLooping plays nothing until PlaySfxLooping sets a clip
        // again.
        m_src[SFX].loop = false;
        m_src[SFX].Stop();
        m_src[SFX].clip = null;
    }

    public void PauseSfxLooping()
    {
        m_src[SFX].Pause();
    }

    public void ResumeSfxLooping()
    {
        m_src[SFX].Play();
    }

    public bool CheckIfSfxPlaying()
    {
        return m_src[SFX].isPlaying;
    }

    /// <summary>
    /// Works like the looping-effect methods but on its own source, so this loop can run alongside
    /// the one started by PlaySfxLooping.
    /// </summary>
    public void PlaySfxRepeating(AudioClip p_clip)
    {
        m_src[REPEATER].loop = true;
        m_src[REPEATER].clip = p_clip;
        m_src[REPEATER].volume = GlobalSfx;
        m_src[REPEATER].Play();
    }

    public void StopSfxRepeating()
    {

        m_src[REPEATER].loop = false;
        m_src[REPEATER].Stop();
        m_src[REPEATER].clip = null;
    }

    public void PauseSfxRepeating()
    {
        m_src[REPEATER].Pause();
    }

    public void ResumeSfxRepeating()
    {
        m_src[REPEATER].Play();
    }

    public bool CheckIfSfxRepeating()
    {
        return m_src[REPEATER].isPlaying;
    }

    #region UNITY FUNCTIONS.
    private void Awake()
    {
        // A second manager, for example from loading a scene that holds one, destroys its own
        // object and returns before touching any shared state.
        if (m_instance != null && m_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_instance = this;

        // Existing AudioSource components take the slots in the order GetComponents returns them;
        // the array grows to three entries if fewer exist, and the empty slots get new components.
        m_src = GetComponents<AudioSource>();
        if (m_src.Length < REPEATER + 1)
        {
            System.Array.Resize(ref m_src, REPEATER + 1);
        }

        if (m_src[BGM] == null)
        {
            m_src[BGM] = gameObject.AddComponent<AudioSource>();
        }
        if (m_src[SFX] == null)
        {
            m_src[SFX] = gameObject.AddComponent<AudioSource>();
        }
        if (m_src[REPEATER] == null)
        {
            m_src[REPEATER] = gameObject.AddComponent<AudioSource>();
        }

        // Saved levels, or full volume (1) when none are stored yet.
        GlobalBgm = PlayerPrefs.GetFloat(GLOBAL_BGM, 1);
        GlobalSfx = PlayerPrefs.GetFloat(GLOBAL_SFX, 1);

        InitSfx();

        PlayingNow = AudioID.Bgm.None;

        // Init real sound.
        m_bgmGamePlaying = Resources.Load("audio/bgm/arcade bball ingame") as AudioClip;
        m_bgmMainMenu = Resources.Load("audio/bgm/arcade bball menu") as AudioClip;

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion
}
