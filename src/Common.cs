/// <summary>
/// Shared enums for game flow, on-screen streak messages and shot outcomes, plus the durations and
/// integer ids of the timers behind the splash, starting countdown, 30-unit play round, time-up and
/// score screens.
/// </summary>
public class Common
{
    public enum GameState
    {
        Idle,
        ShowTutorial,
        Starting,
        Playing,
        Pause,
        Resume,
        Timesup,
        ShowScore,
        NameInput,
        GameOver
    }
    public enum SlidingText
    {
        NiceShot,
        OnARoll,
        NiceStreak,
        KeepItUp,
        OhNo,
        Miss
    }

    public enum BallState
    {
        Missed,
        Scored,
        Idle
    }

    public const int SPLASH_SCREEN_DURATION = 3;
    public const int GAME_STARTING_DURATION = 4;
    public const int GAME_PLAYING_DURATION = 30;
    public const int GAME_TIMESUP_DURATION = 3;
    public const int SHOWSCORE_TIMER_DURATION = 3;

    /// <summary>
    /// The timer ids are the distinct values 99 to 103, one per phase, so each running timer can be
    /// told apart.
    /// </summary>
    public const int SPLASH_SCREEN_TIMER_ID = 99;
    public const int STARTING_TIMER_ID = 100;
    public const int GAME_PLAYING_TIMER_ID = 101;
    public const int GAME_TIMESUP_TIMER_ID = 102;
    public const int SHOWSCORE_TIMER_ID = 103;
}
