/*
 * Persists app settings in PlayerPrefs: a launch counter, a rating flag, and on/off states for the
 * tutorial, background music and sound effects. Each property setter saves immediately. The flags
 * use 0 for on, so an unset key, which GetInt reads as 0, means the tutorial shows and both audio
 * channels are on. The audio toggles also push the new volume to AudioManager, so the stored state
 * and the live volume change together.
 */
using UnityEngine;

public class GameSettings
{
    private const string APP_LOG_ID = "app_log_id";
    private const string FINISH_RATING = "finish_rating";
    private const string SHOW_TUTORIAL_ID = "show_tutorial";
    private const string BGM_STAT_ID = "bgm_stat";
    private const string SFX_STAT_ID = "sfx_stat";
    /// <summary>
    /// TRUE is 0 and FALSE is 1, so a missing tutorial key reads as TRUE.
    /// </summary>
    public const int TRUE = 0;
    public const int FALSE = 1;

    public static int appLogCtr
    {
        get { return PlayerPrefs.GetInt(APP_LOG_ID); }
        set
        {
            PlayerPrefs.SetInt(APP_LOG_ID, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stores a raw int; an unset key reads 0.
    /// </summary>
    public static int isAppNotRated
    {
        get { return PlayerPrefs.GetInt(FINISH_RATING); }
        set
        {
            PlayerPrefs.SetInt(FINISH_RATING, value);
            PlayerPrefs.Save();
        }
    }

    private static int showTutorial
    {
        get { return PlayerPrefs.GetInt(SHOW_TUTORIAL_ID); }
        set 
        {
            PlayerPrefs.SetInt(SHOW_TUTORIAL_ID, value); 
            PlayerPrefs.Save(); 
        }
    }

    public static void ToggleShowTutorial()
    {
        if (showTutorial == TRUE)
            showTutorial = FALSE;
        else
            showTutorial = TRUE;
    }

    public static bool IsShowTutorial()
    {
        if (showTutorial == TRUE)
            return true;
        else
            return false;
    }

    //--- BGM ---//
    public static int m_bgmStat
    {
        get { return PlayerPrefs.GetInt(BGM_STAT_ID); }
        set 
        {
            PlayerPrefs.SetInt(BGM_STAT_ID, value);
            PlayerPrefs.Save();
        }
    }

    public static void ToggleBgm()
    {
        // Going from on (0) to off (1) sets the volume to 0; going from off to on sets it to 100.
        // Both the flag and the volume change in one call.
        if (m_bgmStat == 0)
        {
            m_bgmStat = 1;
            AudioManager.Instance.SetBgmVolume(0f);
        }
        else 
        {
            m_bgmStat = 0;
            AudioManager.Instance.SetBgmVolume(100f);
        }
    }

    public static bool IsBgmON()
    {
        if (m_bgmStat == 0)
            return true;
        else
            return false;
    }

    //--- SFX ---//
    public static int m_sfxStat
    {
        get { return PlayerPrefs.GetInt(SFX_STAT_ID); }
        set 
        {
            PlayerPrefs.SetInt(SFX_STAT_ID, value);
            PlayerPrefs.Save();
        }
    }

    public static void ToggleSfx()
    {
        // Mirrors ToggleBgm for the sound-effect channel: 0 means on, and the volume switches
        // between 0 and 100.
        if (m_sfxStat == 0)
        {
            m_sfxStat = 1;
            AudioManager.Instance.SetSfxVolume(0f);
        }
        else 
        {
            m_sfxStat = 0;
            AudioManager.Instance.SetSfxVolume(100f);
        }
    }

    public static bool IsSfxON()
    {
        if (m_sfxStat == 0)
            return true;
        else
            return false;
    }
}
