/*
 * Owns the screen flow through two state machines: a main GUI machine (splash, menu, gameplay,
 * achievements) and a popup machine, and at most one of them runs each frame. Awake builds both
 * machines, finds the scene objects they need, and subscribes to game triggers that drive HUD
 * changes, countdown images and sounds. Each Update copies the current UI event into fields the
 * states read, handles the Escape key, and then runs the popup machine if a popup is open, or the
 * main machine otherwise. Opening a popup parks the main machine at "none", and currGuiState
 * remembers which screen to restore when the popup closes.
 */
using UnityEngine;
using UI;
public class GuiManager : MonoBehaviour {
  public const string GUI_MAIN_MENU    = "gui_main_menu";
  public const string GUI_GAME_PLAY    = "gui_game_play";
  public const string GUI_SPLASH_SCREEN  = "gio_splash_screen";
  public const string GUI_ACHIEVEMENT = "gui_achievement";
  private const string POPUP_ANIM_FADEIN = "gui_fadeIn";
  private const string POPUP_ANIM_STAGE_OK = "gui_fadeInStageOk";
  public const string POPUP_EXIT       = "popup_exit";
  public const string POPUP_PAUSE      = "popup_pause";
  public const string POPUP_SETTING    = "popup_setting";
  public const string POPUP_GAME_FINISH  = "popup_game_finish";
  public const string POPUP_TUTORIAL   = "popup_tutorial";
  public const string POPUP_FEEDBACK   = "popup_feedback";
  public const string POPUP_NAMEINPUT  = "popup_nameinput";
  public const string POPUP_LEADERBOARD  = "popup_leaderboard";
  public const string POPUP_SHOWSCORE    = "popup_showScore";
  public const string POPUP_DLMOREAPPS = "popup_dlmoreapps";
  public const string POPUP_RATE_APP  = "popup_rateApp";
  public const string POPUP_EXIT_GAME = "popup_exit_game";
  /// <summary>
  /// Name used for "no state" in both machines. It is never added to either machine.
  /// </summary>
  public const string DEFAULT_STATE     = "none";
  public static bool   isSplashScrnFinish = false;
  public StateMachine     mainGuiMachine;
  public StateMachine popUpMachine;
  public UIEvent      mainGuiEvent;
  public UIEvent popupEvent;

  public static GameObject uiMainBg;
  public static GameObject uiLvlSelectBg;
  public static GameObject popupEffect;
  /// <summary>
  /// The last main screen set through SetGuiState, or the main menu at startup. Update and BackKey
  /// use it to know which screen sits under a popup.
  /// </summary>
  public static string  currGuiState;
  
  private GameObject uiImgStarting = null;
  private GameObject uiImgTimesUp = null;

  private PopupExitState      m_popupExitState;
  private PopupPauseState     m_popupPauseState;
  private PopupSettingsState  m_popupSettingsState;
  private PopupGameOverState  m_popupGameOverState;
  private PopupTutorialState  m_popupTutorialState;
  private PopupNameInput      m_popupNameInput;
  private PopupLeaderBoardState m_popupLeaderBoardState;
  private PopupFeedbackState  m_popupFeedbackState;
  private PopupInfoState      m_popupInfoState;
  private PopupShowScore      m_popupShowScore;
  private PopupRateApp        m_popupRateApp;
  private PopupMoreApp        m_popupMoreApps;
  private PopupExitGameState  m_popupExitGameState;

  private SplashScreenGuiState m_splashScreenState;
  private MainMenuGuiState     m_mainMenuState;
  private GamePlayGuiState     m_gamePlayGuiState;
  private AchievementGuiState  m_achievementGuiState;
  
  /// <summary>
  /// Must run before InitTextures, which uses the uiImgStarting object found here.
  /// </summary>
  private void InitGuiMachine()
  {

    m_splashScreenState  = new SplashScreenGuiState();
    m_splashScreenState.guiManager = this;

    m_mainMenuState     = new MainMenuGuiState();
    m_mainMenuState.guiManager = this;

    m_achievementGuiState = new AchievementGuiState();
    m_achievementGuiState.guiManager = this;

    m_gamePlayGuiState  = new GamePlayGuiState();
    m_gamePlayGuiState.guiManager = this;
    // isFirstLoad starts true here. It is cleared when the Starting game state arrives and set
    // again on TRIGGER_EXIT_GAME_PLAY.
    m_gamePlayGuiState.isFirstLoad = true;

    mainGuiMachine      = new StateMachine();
    mainGuiMachine.Add(GUI_MAIN_MENU,     m_mainMenuState);
    mainGuiMachine.Add(GUI_GAME_PLAY,     m_gamePlayGuiState);
    mainGuiMachine.Add(GUI_SPLASH_SCREEN, m_splashScreenState);
    mainGuiMachine.Add(GUI_ACHIEVEMENT, m_achievementGuiState);
    
    mainGuiMachine.GoToState(GUI_MAIN_MENU);
    
    currGuiState = GUI_MAIN_MENU;

    uiMainBg = GameObject.Find("UiMainMenuBg").gameObject;
    uiImgStarting = GameObject.Find("UiImgStarting");
    uiImgTimesUp = GameObject.Find("UiTimesUp");
    uiImgTimesUp.gameObject.active = false;
  } // end of InitGuiMachine

  private void InitPopUpMachine()
  {
    m_popupExitState      = new PopupExitState();
    m_popupExitState.guiManager = this;

    m_popupPauseState     = new PopupPauseState();
    m_popupPauseState.guiManager = this;

    m_popupSettingsState  = new PopupSettingsState();
    m_popupSettingsState.guiManager = this;

    m_popupGameOverState  = new PopupGameOverState();
    m_popupGameOverState.guiManager = this;

    m_popupFeedbackState  = new PopupFeedbackState();
    m_popupFeedbackState.guiManager = this;

    m_popupInfoState      = new PopupInfoState();
    m_popupInfoState.guiManager = this;

    m_popupTutorialState  = new PopupTutorialState();
    m_popupTutorialState.guiManager = this;

    m_popupNameInput = new PopupNameInput();
    m_popupNameInput.guiManager = this;

    m_popupLeaderBoardState = new PopupLeaderBoardState();
    m_popupLeaderBoardState.guiManager = this;

    m_popupShowScore = new PopupShowScore();
    m_popupShowScore.guiManager = this;

    m_popupRateApp  = new PopupRateApp();
    m_popupRateApp.guiManager = this;

    m_popupMoreApps = new PopupMoreApp();
    m_popupMoreApps.guiManager = this;

    m_popupExitGameState = new PopupExitGameState();
    m_popupExitGameState.guiManager = this;

    popUpMachine          = new StateMachine();
    popUpMachine.Add (POPUP_EXIT,     m_popupExitState);
    popUpMachine.Add (POPUP_PAUSE,    m_popupPauseState);
    popUpMachine.Add (POPUP_SETTING,  m_popupSettingsState);
    popUpMachine.Add (POPUP_GAME_FINISH,  m_popupGameOverState);
    popUpMachine.Add (POPUP_FEEDBACK,  m_popupFeedbackState);
    popUpMachine.Add(POPUP_TUTORIAL, m_popupTutorialState);
    popUpMachine.Add(POPUP_NAMEINPUT, m_popupNameInput);
    popUpMachine.Add(POPUP_LEADERBOARD, m_popupLeaderBoardState);
    popUpMachine.Add(POPUP_SHOWSCORE, m_popupShowScore);
    popUpMachine.Add(POPUP_RATE_APP, m_popupRateApp);
    popUpMachine.Add(POPUP_DLMOREAPPS, m_popupMoreApps);
    popUpMachine.Add(POPUP_EXIT_GAME, m_popupExitGameState);

    SupportPopupsState.isAppFirstLoad = true;

    // The popup machine starts closed, so the first Update runs the main menu.
    popUpMachine.GoToState(DEFAULT_STATE);
    
    popupEffect = GameObject.Find("UiPopupEffect").gameObject;
    popupEffect.active = false;
  } // end of InitPopUpMachine

  /// <summary>
  /// Maps each game state change to music, HUD buttons, overlays and score popups. Volume changes
  /// happen only when GameSettings.m_bgmStat is 0. ShowScore, NameInput and GameOver open popups
  /// through SetPopupState, which also parks the main machine.
  /// </summary>
  private void GamePlayHudManager(Common.GameState p_gameState)
  {
    switch (p_gameState)
    {
      case Common.GameState.Idle:
        if (GameSettings.m_bgmStat == 0) { AudioManager.Instance.SetBgmVolume (100); };
        AudioManager.Instance.PlayBgm (AudioID.Bgm.MainMenu);
        break;      
      case Common.GameState.ShowTutorial:
        AudioManager.Instance.PlayBgm (AudioID.Bgm.None);
        break;
      case Common.GameState.Starting:
        AudioManager.Instance.PlayBgm (AudioID.Bgm.GamePlay);
        m_gamePlayGuiState.isFirstLoad = false;
        break;
      case Common.GameState.Pause:
        m_gamePlayGuiState.GamePause();
        // Pause silences the background music by setting its volume to 0, while Resume and Playing
        // set it back to 100.
        if (GameSettings.m_bgmStat == 0) { AudioManager.Instance.SetBgmVolume (0.0f); };
        break;
      case Common.GameState.Resume:
        m_popupPauseState.ResumeGame();
        m_gamePlayGuiState.EnableAllBtns();
        if (GameSettings.m_bgmStat == 0) { AudioManager.Instance.SetBgmVolume (100.0f); };
        break;
      case Common.GameState.Playing:
        uiImgStarting.gameObject.active = false;
        m_gamePlayGuiState.EnableAllBtns();
        if (GameSettings.m_bgmStat == 0) { AudioManager.Instance.SetBgmVolume (100.0f); };
        break;
      case Common.GameState.Timesup:
        // Buttons stay disabled while the times-up overlay plays its animation, and the ShowScore
        // state hides the overlay again.
        m_gamePlayGuiState.DisableAllBtns();
        uiImgTimesUp.gameObject.active = true;
        uiImgTimesUp.animation.Play();
        break;
      case Common.GameState.ShowScore:
        uiImgTimesUp.gameObject.active = false;
        SetPopupState (POPUP_SHOWSCORE);
        break;
      case Common.GameState.NameInput:
        m_popupShowScore.DisableGroup();
        SetPopupState (POPUP_NAMEINPUT);
        break;
      case Common.GameState.GameOver:
        m_popupShowScore.DisableGroup();
        SetPopupState (POPUP_GAME_FINISH);
        break;
      default:
        break;
    }
  }

  private void TriggerListener(string p_callerName, EventObject p_event)
  {
    switch (p_event.ID) {
    case GameTriggerConstant.TRIGGER_EXIT_GAME_PLAY:
      m_gamePlayGuiState.isFirstLoad = true;
      break;
    case GameTriggerConstant.TRIGGER_GAMESTATE_CHANGE:
      // The trigger carries the new state as a boxed int, which is unboxed to int first and then
      // cast to Common.GameState.
      GamePlayHudManager ((Common.GameState) ((int) p_event.data));
      break;
    case GameTriggerConstant.TRIGGER_FINAL_SCORE:
      int finalScore = (int) p_event.data; 
      // Both score popups receive the same value, so whichever one opens can show it.
      m_popupGameOverState.finalScore = finalScore;
      m_popupShowScore.finalScore = finalScore;
      break;
    case GameTriggerConstant.TRIGGER_TIMER_START:
      m_gamePlayGuiState.DisableAllBtns();
      // The data is shifted down by one. Data 4 gives cdNum 3, which shows
      // textures/Misc/countDown3 and plays countDown3, while data 1 gives cdNum 0, which plays the
      // go sound.
      int cdNum = (int) p_event.data - 1;
      // Images are loaded only when cdNum is at most 4. PlayCountDownSfx has sounds only for 0 to
      // 3 and stays silent for any other value.
      if (cdNum <= 4) {
          uiImgStarting.gameObject.active = true;
        uiImgStarting.transform.renderer.material.mainTexture = 
          Resources.Load("textures/Misc/countDown"+cdNum) as Texture;
      } // end of if (cdNum <= 4)
      PlayCountDownSfx (cdNum);
      break;
    }
  } // end of TriggerListener

  private void PlayCountDownSfx (int p_countDown) {
    switch (p_countDown)
    {
      case 3:
          AudioManager.Instance.PlaySfx (AudioID.Sfx.countDown3);
      break;
      case 2:
        AudioManager.Instance.PlaySfx (AudioID.Sfx.countDown2);
      break;
      case 1:
        AudioManager.Instance.PlaySfx (AudioID.Sfx.countDown1);
      break;
      case 0:
        AudioManager.Instance.PlaySfx (AudioID.Sfx.go);
      break;
    }
  } // end of PlayCountDownSfx

  /// <summary>
  /// Starts the countdown overlay hidden and without a texture until the first timer trigger sets
  /// one.
  /// </summary>
  private void InitTextures()
  {
    uiImgStarting.gameObject.active = false;
    uiImgStarting.transform.renderer.material.mainTexture = null;
  }
  
  /// <summary>
  /// Strings come first, and the GUI machine must be set up before InitTextures because it finds
  /// uiImgStarting. The trigger listener is added only after both machines and all popup states
  /// exist.
  /// </summary>
  private void Awake ()
  {
    StringsConstant.InitializeStrings();
    InitGuiMachine();
    InitPopUpMachine();
    InitTextures();
    EventManager.AddTriggerListener (TriggerListener);
    // Escape is ignored until this flag becomes true.
    isSplashScrnFinish = false;
  }
  
  /// <summary>
  /// Acts only on the frame Escape goes down, and only after the splash has finished. With no popup
  /// open, the main menu disables its buttons and asks to exit, and the achievements screen returns
  /// to the menu; other screens ignore the key. An open popup is closed or redirected according to
  /// its type.
  /// </summary>
  public void BackKey(){
    if (Input.GetKeyDown(KeyCode.Escape) && isSplashScrnFinish)
    {
      if (popUpMachine.GetCurrentState() == DEFAULT_STATE)
      {
        if (mainGuiMachine.GetCurrentState() == GUI_MAIN_MENU)
        {
          m_mainMenuState.DisableAllBtns();
          SetPopupState(POPUP_EXIT);
        }else if (mainGuiMachine.GetCurrentState() == GUI_ACHIEVEMENT){
          SetGuiState(GUI_MAIN_MENU);
        }
      }else if (popUpMachine.GetCurrentState() == POPUP_LEADERBOARD){
        // The leaderboard returns to wherever it was opened from: it simply closes over the main
        // menu, and goes back to the game-finish popup during play.
        if (currGuiState == GUI_MAIN_MENU) {
          SetPopupState(DEFAULT_STATE);
          m_popupLeaderBoardState.DisablePopup();
        } else if (currGuiState == GUI_GAME_PLAY) {
          SetPopupState(POPUP_GAME_FINISH);
          m_popupLeaderBoardState.DisablePopup();
        }
      }else if (popUpMachine.GetCurrentState() == POPUP_EXIT_GAME){
        m_popupExitGameState.DisablePopup();
        // Backing out of the exit-game confirmation returns to the pause popup.
        SetPopupState(POPUP_PAUSE);
      }else if (popUpMachine.GetCurrentState() == POPUP_TUTORIAL){
        m_popupTutorialState.ExitTutorial();
      }else if (popUpMachine.GetCurrentState() == POPUP_NAMEINPUT){
        m_popupNameInput.ExitNameInput();
      }else if (popUpMachine.GetCurrentState() == POPUP_GAME_FINISH){
        m_popupGameOverState.BackToMain();
      }else if (popUpMachine.GetCurrentState() != POPUP_TUTORIAL 
          && popUpMachine.GetCurrentState() != POPUP_PAUSE 
          && popUpMachine.GetCurrentState() != POPUP_SHOWSCORE
          && popUpMachine.GetCurrentState() != POPUP_NAMEINPUT
          && popUpMachine.GetCurrentState() != POPUP_GAME_FINISH
          && popUpMachine.GetCurrentState() != POPUP_EXIT_GAME){
        SetPopupState(DEFAULT_STATE);
      }
    }
  }
  
  private void Update ()
  {
    // The states read these fields during Run; for example, AchievementGuiState's Run reads
    // mainGuiEvent.
    mainGuiEvent = UIManager.GetInstance().getEvent();
    popupEvent   = UIManager.GetInstance().getEvent();
    BackKey();
    if (popUpMachine.GetCurrentState() == DEFAULT_STATE) {
  // Revert correct state if not in popup(switch btw Achievement and main_menu)
      if (mainGuiMachine.GetCurrentState() == DEFAULT_STATE) {
        mainGuiMachine.GoToState(currGuiState);
      }
      mainGuiMachine.Run(0);
    } else {
      popUpMachine.Run(0);
    }
  } // end of Update

  /// <summary>
  /// Switching screens also closes any open popup, and records the new screen in currGuiState so it
  /// can be restored after later popups.
  /// </summary>
  public void SetGuiState(string p_state)
  {
    mainGuiMachine.GoToState(p_state);
    popUpMachine.GoToState(DEFAULT_STATE);
    currGuiState = p_state;
  }
  
  /// <summary>
  /// popupEffect is shown for any popup and hidden when the popup closes. Parking the main machine
  /// at "none" means only popUpMachine runs in Update; when p_state is DEFAULT_STATE, Update then
  /// restores currGuiState.
  /// </summary>
  public void SetPopupState(string p_state){
    if (p_state != DEFAULT_STATE){
      popupEffect.active = true;
    } else {
      popupEffect.active = false;
    }
    mainGuiMachine.GoToState(DEFAULT_STATE);
    popUpMachine.GoToState(p_state);

  }
}
