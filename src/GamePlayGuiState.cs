/*
 * Drives the in-game HUD while the game play state is active. Init loads the sliding-text and
 * bonus-time images, registers TriggerListener with EventManager, shows only the game play UI
 * group and styles the score, time and achievement labels. TriggerListener caches the latest score
 * and time from game events and starts sliding-text animations. Run then copies those cached
 * values into the labels on each frame, handles clicks on the HUD buttons and plays a pending
 * achievement banner. EnableAllBtns and DisableAllBtns are called around popups so the pause
 * button and label colours match whether input is live.
 */
using UnityEngine;
using System;

/// <summary>
/// Handles the gui events for the game play game state
/// </summary>
public class GamePlayGuiState : StateMachine.State
{
    /// <summary>
    /// Assigned from outside; Init, GamePause and Run use it to open popups and read the pending
    /// main GUI event.
    /// </summary>
    public GuiManager guiManager;
	
	/// <summary>
	/// When this is true on entering Init and tutorials are enabled, Init opens the tutorial popup
	/// and clears the flag, so later Inits skip the tutorial until something sets it again.
	/// </summary>
	public bool isFirstLoad;
	
	/// <summary>
	/// Set to false in Init and not changed anywhere in this class, so the cheat buttons stay
	/// hidden and the button toggles skip them.
	/// </summary>
	private bool isCheatEnable;
	/// <summary>
	/// Latest score received through TriggerListener; it starts at 0 and Run writes it to the score
	/// label each frame.
	/// </summary>
	private int m_currScore;
	/// <summary>
	/// Latest remaining time received through TriggerListener; Run writes it to the time label each
	/// frame.
	/// </summary>
	private int m_currTime;
	
	/// <summary>
	/// Sliding-text and bonus-time images, loaded from Resources in Init and picked by
	/// SetSlidingTexture.
	/// </summary>
	private Texture2D m_textureNiceShot;
	private Texture2D m_textureOnARoll;
	private Texture2D m_textureNiceStreak;
	private Texture2D m_textureKeepItUp;
	private Texture2D m_textureMiss;
	private Texture2D m_textureOhNo;
	private Texture2D m_texture3sec;
	private Texture2D m_texture10sec;
	private Texture2D m_texture20sec;
	
	public override void Init(StateMachine p_machine)
	{
		isCheatEnable = false;
		
		m_textureNiceShot = (Texture2D)Resources.Load("textures/SlidingText/niceShot");
		m_textureOnARoll = (Texture2D)Resources.Load("textures/SlidingText/onARoll");
		m_textureNiceStreak = (Texture2D)Resources.Load("textures/SlidingText/niceStreak");
		m_textureKeepItUp = (Texture2D)Resources.Load("textures/SlidingText/keepItUp");
		m_textureMiss = (Texture2D)Resources.Load("textures/SlidingText/miss");
		m_textureOhNo = (Texture2D)Resources.Load("textures/SlidingText/ohNo");
		m_texture3sec = (Texture2D)Resources.Load("textures/Misc/+3s");
		m_texture10sec = (Texture2D)Resources.Load("textures/Misc/+10s");
		m_texture20sec = (Texture2D)Resources.Load("textures/Misc/+20s");
		
        base.Init(p_machine);
        EventManager.AddTriggerListener(TriggerListener);
		
		// Hides every UI group and then shows only the game play group, so nothing from the
		// previous screen stays visible.
		UIManager.GetInstance().enableAllGroups(false);
		UIManager.GetInstance().enableGroup("gamePlayUi", true);
		GuiManager.uiMainBg.active = false;
		
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).Value = string.Empty + m_currScore;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).font = "lcdfont";
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).alignment = TextAnchor.MiddleCenter;
		
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).Value = string.Empty + m_currTime;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).font = "lcdfont";
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).alignment = TextAnchor.MiddleCenter;		
		
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).Value = string.Empty;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).alignment = TextAnchor.UpperLeft;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).font = "defaultFont";
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).fontColor = Color.black;

		// The tutorial popup opens over the HUD with the buttons disabled, so the pause button
		// stays off until something calls EnableAllBtns.
		if(isFirstLoad && GameSettings.IsShowTutorial())
		{
			guiManager.SetPopupState("popup_tutorial");
			DisableAllBtns();
			
			isFirstLoad = false;
		}
		
		// Visibility follows the cheat flag, which Init has just set to false.
		if(isCheatEnable)
		{
			UIManager.GetInstance().controls["gamePlayUi/btnCheatAdd"].visible = true;
			UIManager.GetInstance().controls["gamePlayUi/btnCheatMiss"].visible = true;
		}
		else
		{
			UIManager.GetInstance().controls["gamePlayUi/btnCheatAdd"].visible = false;
			UIManager.GetInstance().controls["gamePlayUi/btnCheatMiss"].visible = false;
		}
    }
	
	/// <summary>
	/// Maps a sliding-text value to its image. OnARoll, NiceStreak and KeepItUp also show a bonus
	/// image of +20s, +10s and +3s and start its animation. NiceShot, Miss and OhNo only swap the
	/// text image, and any other value changes nothing.
	/// </summary>
	private void SetSlidingTexture(Common.SlidingText p_SlidingText)
	{
		bool playSound = false;
		
        switch(p_SlidingText)
        {
        	case Common.SlidingText.NiceShot:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureNiceShot;
				break;
		
			case Common.SlidingText.OnARoll:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureOnARoll;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).Value = 
					m_texture20sec;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).animation.Play();
				playSound = true;
				break;
			
			case Common.SlidingText.NiceStreak:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureNiceStreak;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).Value = 
					m_texture10sec;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).animation.Play();
				playSound = true;
				break;
			
			case Common.SlidingText.KeepItUp:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureKeepItUp;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).Value = 
					m_texture3sec;
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/timeExtendEffect"]).animation.Play();
				playSound = true;
				break;
				
			case Common.SlidingText.Miss:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureMiss;
				break;
			
			case Common.SlidingText.OhNo:
				((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).Value = 
					m_textureOhNo;
				break;
			
			default:
				break;
        }
		
		// Only the three bonus cases set playSound, so the time-extended sound and sliding bonus
		// animation run only together with a bonus image.
		if(playSound)
		{
			AudioManager.Instance.PlaySfx(AudioID.Sfx.timeExtended);
			((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTimeExtend"]).animation.Play();
		}
	}
	
	/// <summary>
	/// Receives game events; the payload is cast according to the event type: an int for the timer
	/// and score events and a Common.SlidingText for sliding text.
	/// </summary>
	private void TriggerListener(string p_callerName, EventObject p_event)
    {
		switch(p_event.ID)
		{	
			case GameTriggerConstant.TRIGGER_TIMER_PLAY:
				m_currTime = (int)p_event.data;
				
				// Once the timer reaches 1, the pause button is disabled so the last second cannot
				// be paused.
				if(m_currTime == 1)
				{	
					UIManager.GetInstance().controls["gamePlayUi/btnPause"].enabled = false;
				}
				
				break;
				
			case GameTriggerConstant.TRIGGER_ADD_SCORE:
				m_currScore = (int)p_event.data;
				break;
			
			case GameTriggerConstant.TRIGGER_SLIDING_TEXT:
				// Range with int arguments excludes the upper bound, so this picks 1 to 4; for
				// example, a roll of 3 cross-fades to the clip slidingTextAnim3.
				int rndAnimName = UnityEngine.Random.Range(1,5);
				bool isSlidingAnimPlaying = ((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).animation.isPlaying;
				// A new sliding text is dropped, not queued, while the previous one is still
				// animating; the image is set before the clip starts.
				if(!isSlidingAnimPlaying)
				{
					SetSlidingTexture((Common.SlidingText)p_event.data);
					((UIImage)UIManager.GetInstance().controls["gamePlayUi/slidingTextEffect"]).animation.CrossFade("slidingTextAnim" + rndAnimName);
				}
				
				break;
			
			default:
				break;			
		}
    }
	
	/// <summary>
	/// Re-enables the pause button (and the cheat buttons if enabled) and turns the score and time
	/// labels red; DisableAllBtns does the reverse with grey.
	/// </summary>
	public void EnableAllBtns()
	{
		if(isCheatEnable)
		{
			UIManager.GetInstance().controls["gamePlayUi/btnCheatAdd"].enabled = true;
			UIManager.GetInstance().controls["gamePlayUi/btnCheatMiss"].enabled = true;
		}
		
		UIManager.GetInstance().controls["gamePlayUi/btnPause"].enabled = true;
		
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).fontColor = Color.red;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).fontColor = Color.red;
	}
	
	public void DisableAllBtns()
	{
		if(isCheatEnable)
		{
			UIManager.GetInstance().controls["gamePlayUi/btnCheatAdd"].enabled = false;
			UIManager.GetInstance().controls["gamePlayUi/btnCheatMiss"].enabled = false;
		}
		
		UIManager.GetInstance().controls["gamePlayUi/btnPause"].enabled = false;
		
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).fontColor = Color.grey;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).fontColor = Color.grey;
	}
	
	/// <summary>
	/// The pause trigger is dispatched before the pause popup opens, and the HUD buttons stay
	/// disabled until EnableAllBtns is called again.
	/// </summary>
	public void GamePause()
	{
		EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_GAME_PAUSE);
		guiManager.SetPopupState("popup_pause");
		DisableAllBtns();
	}
	
	/// <summary>
	/// Runs each frame: it refreshes both labels from the cached values, handles any pending click,
	/// and then shows an achievement if one is ready.
	/// </summary>
	public override void Run(int p_depth)
    {
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblScore"]).Value = string.Empty + m_currScore;
		((UILabel)UIManager.GetInstance().controls["gamePlayUi/lblTime"]).Value = string.Empty + m_currTime;
			
		// Handles the gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.mainGuiEvent.param as object[];
			if(guiManager.mainGuiEvent.eventId == "click")
			{
				switch(param[0].ToString())
				{					
					case "btnPause":
						GamePause();
						break;
					
					case "btnCheatAdd":
						// The cheat buttons dispatch a ball state trigger as if a shot had scored
						// or missed.
						EventManager.DispatchTriggerEvent(ToString(), 
							GameTriggerConstant.TRIGGER_BALL_STATE, Common.BallState.Scored);
						break;
					
					case "btnCheatMiss":
						EventManager.DispatchTriggerEvent(ToString(), 
							GameTriggerConstant.TRIGGER_BALL_STATE, Common.BallState.Missed);
						break;
					
					default:
						break;
				
				}
				// Plays for every click, including names that the switch does not list.
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}	
		}
		
		// Retrieve acheivement info
		if(Achievements.isAchieveReady)
		{
			// The ready flag is cleared first, so each unlocked achievement is shown once, with
			// the text, icon and background animations starting together.
			Achievements.isAchieveReady = false;
			((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).Value 
				= StringsConstant.achievementUnlockText + "\n" + Achievements.achievementTxt + "!";
			((UIImage)UIManager.GetInstance().controls["gamePlayUi/achieveIcon"]).Value = Achievements.currAchieveIcon;
			((UILabel)UIManager.GetInstance().controls["gamePlayUi/achieveTxt"]).animation.Play();
			((UIImage)UIManager.GetInstance().controls["gamePlayUi/achieveIcon"]).animation.Play();
			((UIImage)UIManager.GetInstance().controls["gamePlayUi/achieveBg"]).animation.Play();
		}
	}
}
