/*
 * Runs an arcade round as a state machine. Update calls one handler for each Common.GameState, and
 * each handler does its one-time setup only while SetGameState has raised m_isGameStateChange,
 * then clears that flag. TimerHandler slots move the game from Starting through Playing, Timesup
 * and ShowScore to NameInput or GameOver. TriggerListener takes EventManager events to change
 * state, count scores and streaks and submit the final score, while the script dispatches score,
 * timer and sliding-text events in turn. Pause sets Time.timeScale to 0 and can come from Escape,
 * application pause, a focus change or an event.
 */
using UnityEngine;
using MenueLib;

public class GameCoreScript : MonoBehaviour {

	/// <summary>
	/// InitBalls finds balls by the names Ball1 to Ball5, so the scene must hold this many.
	/// </summary>
	const int BALL_COUNT = 5;
	private const int GAME_ID = 10003;

	private TimerHandler m_timerHandler;

	private Common.GameState m_currentGameState;
	private bool m_isGamePause;
	/// <summary>
	/// Raised by SetGameState and cleared by the new state's handler once its setup has run, so
	/// that setup happens once per entry.
	/// </summary>
	private bool m_isGameStateChange;
	private int m_currScore;
	private int m_finalScore;
	/// <summary>
	/// Last timer value seen, shared by the start and play countdowns; a drop below it marks a tick
	/// and sends a timer event.
	/// </summary>
	private int m_tempTime;

	private GameObject[] m_ball;
	private Vector3[] m_ballInitPos;
	private bool m_isBallReady;
	private Vector3 m_initBoardPosition = new Vector3();
	private GameObject m_board;

	/// <summary>
	/// Streak that drives bonus time; it resets on a miss or at 18, while m_achieveConsShotCtr only
	/// resets on a miss.
	/// </summary>
	private int m_consecutiveCtr;
	private int m_achieveConsShotCtr;
	private int m_achieveConsFailCtr;
	/// <summary>
	/// Streak after the previous ball event; a new streak lower than this shows miss text.
	/// </summary>
	private int m_prevConsCtr;

	private bool m_isPopupExitOn;
    private AdManager m_adManager;


	private void Awake() {

		EventManager.AddTriggerListener (TriggerListener);
		m_timerHandler = this.GetComponent (typeof(TimerHandler)) as TimerHandler;
		InitBalls ();

		m_board = GameObject.Find ("BoardHolder");

		m_finalScore = 0;
		// Restored by InitArcadeGameMode and GameTimesUp after board animations have moved the
		// board.
		m_initBoardPosition = m_board.transform.position;

		GameSettings.appLogCtr++;

        m_adManager = NetworkManager.GetInstance().GetAdManager();
        m_adManager.ChangeAdsPos(AdType.AdPosition.MiddleRight);
        m_adManager.UndisplayAds();
        Notification.GetInstance().requestPush(GAME_ID.ToString());

        GameHall.GetInstance();
        GameHall.setDebugLevel(0);
        GameHall.setGameId(GAME_ID);
    }

    private void Start() {
		Achievements.InitializeLevelProperties ();
		SetGameState (Common.GameState.Idle);

		m_isPopupExitOn = false;

        m_adManager.ChangeAdsPos(AdType.AdPosition.MiddleRight);
        m_adManager.DisplayAds();
	}

	private void InitBalls() {
		m_ball = new GameObject[BALL_COUNT];
		m_ballInitPos = new Vector3[BALL_COUNT];
		for (int i = 0; i < BALL_COUNT; i++) {
			m_ball [i] = GameObject.Find ("Ball" + (i + 1));
			m_ballInitPos [i] = m_ball [i].transform.localPosition;
		}
		m_isBallReady = false;
	}

	/// <summary>
	/// Makes balls kinematic, hidden and back at their start positions; clearing m_isBallReady lets
	/// GamePlaying call BallReady again next round.
	/// </summary>
	private void ResetBall() {
		for (int i = 0; i < BALL_COUNT; i++) {
			m_ball [i].rigidbody.isKinematic = true;
			m_ball [i].transform.localPosition = m_ballInitPos [i];
			m_ball [i].renderer.enabled = false;
		}
		m_isBallReady = false;
	}

	private void BallReady() {
		for (int i = 0; i < BALL_COUNT; i++) {
			m_ball [i].rigidbody.isKinematic = false;
			m_ball [i].rigidbody.useGravity = true;
			m_ball [i].renderer.enabled = true;
		}
		m_isBallReady = true;
	}

	/// <summary>
	/// Resets time scale, board, score, streaks and the start and play timers, then sends score 0
	/// and timer 0 so listeners refresh. m_finalScore is left alone so the last result survives the
	/// reset.
	/// </summary>
	private void InitArcadeGameMode () {
		System.GC.Collect ();
		System.GC.WaitForPendingFinalizers ();
		Time.timeScale = 1.0f;
		// fixedDeltaTime follows timeScale: 0.02 at full speed, 0 while paused.
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
		m_isGamePause = false;
		m_isGameStateChange = false;
		m_board.animation.Stop ();
		m_board.transform.position = m_initBoardPosition;
		m_currScore = 0;
		m_consecutiveCtr = 0;
		m_achieveConsShotCtr = 0;
		m_achieveConsFailCtr = 0;
		m_prevConsCtr = 0;
		m_tempTime = 0;
		EventManager.DispatchTriggerEvent (this.ToString (), GameTriggerConstant.TRIGGER_ADD_SCORE, m_currScore);
		EventManager.DispatchTriggerEvent (this.ToString (), GameTriggerConstant.TRIGGER_TIMER_PLAY, m_tempTime);
		ClearAllTimer ();
	}

	/// <summary>
	/// Only the start and play slots are cleared here; the finish and score slots are removed by
	/// their own handlers when they end.
	/// </summary>
	private void ClearAllTimer () {
		if (m_timerHandler.IsTimerValid (TimerHandler.StartTimerSlot)) {
			m_timerHandler.RemoveTimer (TimerHandler.StartTimerSlot);
		}
		if (m_timerHandler.IsTimerValid (TimerHandler.PlayTimerSlot)) {
			m_timerHandler.RemoveTimer (TimerHandler.PlayTimerSlot);
		}
	}

	private void SetGameToPause() {

		// The flag keeps pause from repeating, so several pause requests send one Pause event.
		if (!m_isGamePause) {
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
			m_isGamePause = true;
			EventManager.DispatchTriggerEvent (this.ToString (), GameTriggerConstant.TRIGGER_GAMESTATE_CHANGE, Common.GameState.Pause);
		}
	}

	private void SetGameToResume() {
		if (m_isGamePause) {
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
			m_isGamePause = false;
			EventManager.DispatchTriggerEvent (this.ToString (), GameTriggerConstant.TRIGGER_GAMESTATE_CHANGE, Common.GameState.Resume);
		}
	}

	/// <summary>
	/// The Escape, resume and application handlers set m_currentGameState directly instead, which
	/// leaves m_isGameStateChange false so no setup block runs again.
	/// </summary>
	private void SetGameState(Common.GameState p_currGameState) {
		m_currentGameState = p_currGameState;
		m_isGameStateChange = true;
		EventManager.DispatchTriggerEvent (this.ToString (), GameTriggerConstant.TRIGGER_GAMESTATE_CHANGE, m_currentGameState);
	}

	/// <summary>
	/// Acts only on exact streak lengths: 3 adds 3 seconds, 9 adds 10, 18 adds 20 and restarts the
	/// streak, and 6 and 12 only play a sound. A run of 21 therefore hits 3, 6, 9, 12 and 18, then
	/// 3 again.
	/// </summary>
	private void BonusTimeManager (int p_consCount) {

		switch (p_consCount) {
		case 3:
			m_timerHandler.AddTime(TimerHandler.PlayTimerSlot, 3);
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.KeepItUp);
			AudioManager.Instance.PlaySfx(AudioID.Sfx.keepItUp);
			break;

		case 6:
			AudioManager.Instance.PlaySfx(AudioID.Sfx.keepItUp);
			break;

		case 9:
			m_timerHandler.AddTime(TimerHandler.PlayTimerSlot, 10);
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.NiceStreak);
			break;

		case 12:
			AudioManager.Instance.PlaySfx(AudioID.Sfx.niceShotVoice);
			break;

		case 18:
			m_timerHandler.AddTime(TimerHandler.PlayTimerSlot, 20);
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.OnARoll);
			m_consecutiveCtr = 0;
			// Resetting the previous streak too stops the drop from 18 to 0 from counting as a
			// miss in TriggerListener.
			m_prevConsCtr = 0;
			break;
		}
	}

	private void TriggerListener(string p_callerName, EventObject p_event) {

		switch (p_event.ID) {
		case GameTriggerConstant.TRIGGER_EXITGAME_ON:
			// While the exit popup is open, Escape will not resume from pause.
			m_isPopupExitOn = (bool)p_event.data;
			break;

		case GameTriggerConstant.TRIGGER_SHOW_TUTORIAL:
			SetGameState(Common.GameState.ShowTutorial);
			break;

		case GameTriggerConstant.TRIGGER_SHOW_STARTING:
			SetGameState(Common.GameState.Starting);
			break;

		case GameTriggerConstant.TRIGGER_EXIT_GAME_PLAY:
			SetGameState(Common.GameState.Idle);
			ResetBall();
			ClearAllTimer();
			break;

		case GameTriggerConstant.TRIGGER_GAME_PAUSE:
			SetGameToPause();
			break;

		case GameTriggerConstant.TRIGGER_GAME_RESUME:
            m_adManager.ChangeAdsPos(AdType.AdPosition.MiddleRight);
            m_adManager.DisplayAds();
			// Setting Playing directly skips GamePlaying's setup, so the running play timer is
			// kept.
			m_currentGameState = Common.GameState.Playing;
			SetGameToResume();
			break;

		case GameTriggerConstant.TRIGGER_GAME_RESTART:
			ResetBall();
			// Balls reset first, then the round, then Starting, so the next Update starts the
			// countdown from clean state.
			InitArcadeGameMode();
			SetGameState(Common.GameState.Starting);
			break;

		case GameTriggerConstant.TRIGGER_BALL_STATE:
			if (((Common.BallState) p_event.data).Equals(Common.BallState.Scored)) {
				m_currScore++;
				m_consecutiveCtr++;
				m_achieveConsShotCtr++;
				m_achieveConsFailCtr = 0;

				EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_ADD_SCORE, m_currScore);

				Achievements.UpdateConsCount(m_achieveConsShotCtr);

				BonusTimeManager(m_consecutiveCtr);

				// Score 1 shows Nice Shot, and multiples of 140 start the front-back board
				// animation. Other multiples of 70 start the side-to-side one, and 140 is tested
				// first since it is also a multiple of 70: 70 and 210 go side to side, 140 and 280
				// front to back.
				if (m_currScore == 1) {	//	Show 'Nice Shot' sign after FIRST SCORE
					EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.NiceShot);
					AudioManager.Instance.PlaySfx(AudioID.Sfx.niceShotVoice);
				} else if (m_currScore > 0 && m_currScore % 140 == 0) {
					m_board.animation.CrossFade("BoardFrontBackAnim");
				} else if (m_currScore > 0 && m_currScore % 70 == 0) {
					m_board.animation.CrossFade("BoardSidetoSideAnim");
				}

			} else if (((Common.BallState) p_event.data).Equals(Common.BallState.Missed)) {
				m_consecutiveCtr = 0;
				m_achieveConsShotCtr = 0;
				m_achieveConsFailCtr++;
				Achievements.UpdateMissCount();
			}

			// Random.Range on ints excludes the maximum, so it yields 1 or 2 and each text has an
			// even chance. A miss with no streak running, 0 to 0, shows nothing.
			if (m_prevConsCtr > m_consecutiveCtr) {
				if (Random.Range(1, 3) > 1) {
					EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.Miss);
					AudioManager.Instance.PlaySfx(AudioID.Sfx.miss);
				} else {
					EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SLIDING_TEXT, Common.SlidingText.OhNo);
					AudioManager.Instance.PlaySfx(AudioID.Sfx.ohNo);
				}
			}

			m_prevConsCtr = m_consecutiveCtr;

			break;

		case GameTriggerConstant.TRIGGER_NAME_INPUT:
			// Only a positive final score is saved and submitted, and data must be the player name
			// string.
			if (m_finalScore > 0) {
				string playerName = (string) p_event.data;
				HighScore.Instance.AddHighScore(playerName, m_finalScore);
                Debug.Log("Submitting scores : " + m_finalScore);
                GameHall.GetInstance().submitScore("" + m_finalScore, new string[0]);
            }
			break;
		}
	}

	private void GameIdle () {

		// Idle resets the round once on entry, then waits for an event such as
		// TRIGGER_SHOW_STARTING.
		if (m_isGameStateChange) {
			InitArcadeGameMode();
			m_isGameStateChange = false;
		}
	}

	private void GameStarting () {

		if (m_isGameStateChange) {
			// A slot that is still valid is kept, so entering Starting again does not restart a
			// running countdown.
			if (!m_timerHandler.IsTimerValid(TimerHandler.StartTimerSlot)) {
				m_timerHandler.SetTimer(TimerHandler.StartTimerSlot, Common.GAME_STARTING_DURATION, false);	//	timer round down (Target,Switch)
				m_timerHandler.StartTimer(TimerHandler.StartTimerSlot);
			}
			m_isGameStateChange = false;
		}

		// The old value is sent, so a change from 3 to 2 dispatches 3; m_tempTime starts at 0, so
		// the first frame sends nothing.
		if (m_tempTime > m_timerHandler.GetState(TimerHandler.StartTimerSlot)) {
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_TIMER_START, m_tempTime);
		}
		m_tempTime = m_timerHandler.GetState(TimerHandler.StartTimerSlot);

		// Sending 0 clears the display, and m_tempTime is 0 when the play countdown begins.
		if (m_timerHandler.IsTimerEnd(TimerHandler.StartTimerSlot)) {
			m_timerHandler.RemoveTimer(TimerHandler.StartTimerSlot);
			m_tempTime = 0;
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_TIMER_START, m_tempTime);
			SetGameState(Common.GameState.Playing);
		}
	}

	private void GamePlaying () {

		if (m_isGameStateChange) {
			if (!m_timerHandler.IsTimerValid(TimerHandler.PlayTimerSlot)) {
				m_timerHandler.SetTimer(TimerHandler.PlayTimerSlot, Common.GAME_PLAYING_DURATION, false);	// timer round down (Target,Switch)
				m_timerHandler.StartTimer(TimerHandler.PlayTimerSlot);
			}
			m_isGameStateChange = false;
		}

		if (!m_isBallReady)	BallReady();	//	Make the ball droppable for the first time

		//	Trigger the countdown timer
		if (m_tempTime > m_timerHandler.GetState(TimerHandler.PlayTimerSlot)) {
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_TIMER_PLAY, m_tempTime);

			// Each cue plays for the value just passed, so the 10 cue plays as the timer leaves
			// 10.
			switch (m_tempTime) {
			case 10:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last10Sec);
				break;
			case 5:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last5Sec);
				break;
			case 4:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last4Sec);
				break;
			case 3:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last3Sec);
				break;
			case 2:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last2Sec);
				break;
			case 1:
				AudioManager.Instance.PlaySfx(AudioID.Sfx.last1Sec);
				break;
			}
		}
		m_tempTime = m_timerHandler.GetState(TimerHandler.PlayTimerSlot);

		if (m_timerHandler.IsTimerEnd(TimerHandler.PlayTimerSlot)) {
			// Captured before InitArcadeGameMode later clears m_currScore.
			m_finalScore = m_currScore;
			m_timerHandler.RemoveTimer(TimerHandler.PlayTimerSlot);
			m_tempTime = 0;
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_TIMER_PLAY, m_tempTime);
			SetGameState(Common.GameState.Timesup);
		}
	}

	private void GamePause () {

		if (m_isGameStateChange) {
			m_isGameStateChange = false;
		}
	}

	private void GameTimesUp () {

		if (m_isGameStateChange) {
			m_board.animation.Stop();
			m_board.transform.position = m_initBoardPosition;
			AudioManager.Instance.PlaySfx(AudioID.Sfx.buzzer);
			if (!m_timerHandler.IsTimerValid(TimerHandler.FinishTimerSlot)) {
				m_timerHandler.SetTimer(TimerHandler.FinishTimerSlot, Common.GAME_TIMESUP_DURATION, false); // timer round down (Target,Switch)
				m_timerHandler.StartTimer(TimerHandler.FinishTimerSlot);
			}
			m_isGameStateChange = false;
		}

		// On the first Timesup frame this hides the balls and clears m_isBallReady for the next
		// round.
		if (m_isBallReady) ResetBall();	//	Reset ball to droppable position before time's up

		if (m_timerHandler.IsTimerEnd(TimerHandler.FinishTimerSlot)) {
			EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_FINAL_SCORE, m_finalScore);
			m_timerHandler.RemoveTimer(TimerHandler.FinishTimerSlot);
			// The reset runs before ShowScore, so the next round starts clean while m_finalScore
			// remains for the score screen and name input.
			InitArcadeGameMode();
			SetGameState(Common.GameState.ShowScore);
		}
	}

	private void GameShowScore () {

		if (m_isGameStateChange) {
			if (!m_timerHandler.IsTimerValid(TimerHandler.ScoreTimerSlot)) {
				m_timerHandler.SetTimer(TimerHandler.ScoreTimerSlot, Common.SHOWSCORE_TIMER_DURATION, false);	//	timer round down (Target,Switch)
				m_timerHandler.StartTimer(TimerHandler.ScoreTimerSlot);
			}
			m_isGameStateChange = false;
		}
		
		if (m_timerHandler.IsTimerEnd(TimerHandler.ScoreTimerSlot)) {
			m_timerHandler.RemoveTimer(TimerHandler.ScoreTimerSlot);
			// NameInput leads to TRIGGER_NAME_INPUT, which saves and submits m_finalScore.
			if (HighScore.Instance.IsFinalScoreValid(m_finalScore))
				SetGameState(Common.GameState.NameInput);	//	Score validation is set before entering the final score
			else
				SetGameState(Common.GameState.GameOver);
		}
	}

	private void GameFinish () {

		if (m_isGameStateChange) {
			ClearAllTimer();
			m_isGameStateChange = false;
		}
	}
	
	
	private void Update () {
		// No case exists for NameInput or ShowTutorial, so those states do no work each frame and
		// wait for events.
		switch (m_currentGameState) {
		case Common.GameState.Idle:
			GameIdle();
			break;
		case Common.GameState.Starting:
			GameStarting();
			break;
		case Common.GameState.Playing:
			GamePlaying();
			break;
		case Common.GameState.Pause:
			GamePause();
			break;
		case Common.GameState.Timesup:
			GameTimesUp();
			break;
		case Common.GameState.ShowScore:
			GameShowScore();
			break;
		case Common.GameState.GameOver:
			GameFinish();
			break;
		}

		// Escape switches between Playing and Pause, and entering Pause this way also marks the
		// exit popup closed.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (m_currentGameState == Common.GameState.Playing) {
				m_currentGameState = Common.GameState.Pause;
				SetGameToPause();
				m_isPopupExitOn = false;
			} else if (m_currentGameState == Common.GameState.Pause && m_isPopupExitOn == false) {
				m_currentGameState = Common.GameState.Playing;
				SetGameToResume();
			}
		}
	}

    /// <summary>
    /// Pauses a running round and hides ads; TRIGGER_GAME_RESUME shows them again.
    /// </summary>
    private void OnApplicationPause() {
        if (m_currentGameState == Common.GameState.Playing) {

            m_currentGameState = Common.GameState.Pause;
            SetGameToPause();
            m_adManager.UndisplayAds();
        }
    }

    /// <summary>
    /// p_focus is ignored, so both gaining and losing focus pause a round in Playing.
    /// </summary>
    void OnApplicationFocus (bool p_focus) {
        if (m_currentGameState == Common.GameState.Playing) {

            m_currentGameState = Common.GameState.Pause;
            SetGameToPause();
            m_adManager.UndisplayAds();
        }
    }
}
