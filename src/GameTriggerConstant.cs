/// <summary>
/// Numeric trigger codes, grouped by range: 1000s for gameplay states, 1100s for the board, 2000s
/// for menu and score, and 3000s for the timer.
/// </summary>
public enum GameTriggerConstant
{
    // Gameplay States.
    TRIGGER_GAME_PLAY       = 1000,
    TRIGGER_GAME_PAUSE      = 1001,
    TRIGGER_GAME_RESUME     = 1002,
    TRIGGER_GAME_RESTART    = 1003,
    TRIGGER_GAME_FINISH     = 1004,
    TRIGGER_EXIT_GAME_PLAY  = 1005,
    TRIGGER_SLIDING_TEXT    = 1006,
    TRIGGER_EXITGAME_ON     = 1007,

    // Board
    TRIGGER_BALL_STATE = 1100,
    TRIGGER_BALL_TOUCHED = 1101,

    // Menu & Score.
    TRIGGER_GAMESTATE_CHANGE = 2000,
    TRIGGER_ADD_SCORE = 2001,
    TRIGGER_FINAL_SCORE = 2002,
    TRIGGER_SHOW_TUTORIAL = 2003,
    TRIGGER_SHOW_STARTING = 2004,
    TRIGGER_NAME_INPUT = 2005,
    TRIGGER_UNLOCK_ACHIEVEMENT = 2006,


    // Timer
    TRIGGER_TIMER_START = 3000,
    TRIGGER_TIMER_PLAY = 3001,
}
