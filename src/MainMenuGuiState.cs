/*
 * Runs the main menu screen and the timed hand-off from the startup splash. Init hides all groups
 * and then shows the menu right away only if the splash has already finished; otherwise the
 * buttons stay disabled. On each frame, Run calls StartingScreenManager, which reveals the menu
 * between 3 and 4 seconds after startup, and then routes clicks to popups, the game play state or
 * the achievement state.
 */
using UnityEngine;
using System;

/// <summary>
/// Handles the events in the main menu game state
/// </summary>
public class MainMenuGuiState : StateMachine.State
{
    public GuiManager guiManager;
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
		UIManager.GetInstance().enableAllGroups(false);
		GuiManager.uiMainBg.active = false;
		
		// On later visits the splash flag is already set, so the menu and background appear at
		// once; on the first visit StartingScreenManager reveals them.
		if(GuiManager.isSplashScrnFinish)
		{
			UIManager.GetInstance().enableGroup("mainMenuUI", true);	
			GuiManager.uiMainBg.active = true;
			
			EnableAllBtns();
		}
		else
		{
			DisableAllBtns();
		}

		(UIManager.GetInstance().controls["mainMenuUI/imgTitle"] as UIImage).Value = StringsConstant.IMG_TITLE_TEXTURE;
    }
	
	public void EnableAllBtns()
	{
		UIManager.GetInstance().controls["mainMenuUI/btnExit"].enabled = true;
		UIManager.GetInstance().controls["mainMenuUI/btnPlay"].enabled = true;
		UIManager.GetInstance().controls["mainMenuUI/btnFeedback"].enabled = true;
		UIManager.GetInstance().controls["mainMenuUI/btnSettings"].enabled = true;
		UIManager.GetInstance().controls["mainMenuUI/btnAchievement"].enabled = true;
		UIManager.GetInstance().controls["mainMenuUI/btnDorritorBox"].enabled = true;	
	}
	
	public void DisableAllBtns()
	{
		UIManager.GetInstance().controls["mainMenuUI/btnExit"].enabled = false;
		UIManager.GetInstance().controls["mainMenuUI/btnPlay"].enabled = false;
		UIManager.GetInstance().controls["mainMenuUI/btnFeedback"].enabled = false;
		UIManager.GetInstance().controls["mainMenuUI/btnSettings"].enabled = false;
		UIManager.GetInstance().controls["mainMenuUI/btnAchievement"].enabled = false;
		UIManager.GetInstance().controls["mainMenuUI/btnDorritorBox"].enabled = false;	
	}
	
	/// <summary>
	/// Keyed to seconds since startup. Before 3 s it sets the background music to none. On each
	/// frame between 3 and 4 s it shows the menu, sets the splash flag, removes the splash object,
	/// moves the camera to its menu position and starts menu music. At exactly 3 s, or from 4 s on,
	/// it does nothing.
	/// </summary>
	public void StartingScreenManager()
	{
		if(Time.time > 3 && Time.time < 4)
		{
			UIManager.GetInstance().enableGroup("mainMenuUI", true);	
			EnableAllBtns();
			GuiManager.isSplashScrnFinish = true;
			GuiManager.uiMainBg.active = true;

			UnityEngine.Object.Destroy(GameObject.Find("DORRITOR Splash Animation"));

			Camera.main.gameObject.transform.position = new Vector3(0,1,-4.7f);
			
			AudioManager.Instance.PlayBgm(AudioID.Bgm.MainMenu);
			
			// The launch counter picks an optional popup: a count of 3 opens the more-apps popup.
			// Otherwise any multiple of 5, such as 10, opens the rate popup while isAppNotRated is
			// 0. Both paths disable the menu buttons first.
			if(GameSettings.appLogCtr == 3)
			{
				DisableAllBtns();
				guiManager.SetPopupState("popup_dlmoreapps");
			}
			else if(GameSettings.appLogCtr % 5 == 0 && GameSettings.isAppNotRated == 0)
			{
				DisableAllBtns();
				guiManager.SetPopupState("popup_rateApp");
			}
		}
		else if(Time.time < 3)
		{
			AudioManager.Instance.PlayBgm(AudioID.Bgm.None);	
		}
	}
	
	public override void Run(int p_depth)
    {
		StartingScreenManager();
		
		// Handles the main menu gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.mainGuiEvent.param as object[];			
			
			if(guiManager.mainGuiEvent.eventId == "click")
			{
				// btnPlay gets its own sound, and every other click, listed or not, plays the
				// generic click.
				if(param[0].ToString() == "btnPlay")
				{
					AudioManager.Instance.PlaySfx(AudioID.Sfx.playButton);
				}
				else
				{
					AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
				}
				
				switch(param[0].ToString())
				{					
					case "btnExit":
						DisableAllBtns();
						guiManager.SetPopupState("popup_exit");
						break;
						
					case "btnPlay":
						// The menu group is hidden before the switch to game play, and
						// IsShowTutorial chooses between the tutorial trigger and the starting
						// trigger.
						UIManager.GetInstance().enableGroup("mainMenuUI", false);
						guiManager.SetGuiState("gui_game_play");
						if(GameSettings.IsShowTutorial())
						{
							EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_SHOW_TUTORIAL);
						}
						else
						{
							EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_SHOW_STARTING);
						}
						break;
						
					case "btnSettings":
						DisableAllBtns();
						guiManager.SetPopupState("popup_setting");
						break;
						
					case "btnLeaderBoard":
						DisableAllBtns();
						guiManager.SetPopupState("popup_leaderboard");
						break;
						
					case "btnFeedback":
						DisableAllBtns();
						guiManager.SetPopupState("popup_feedback");
						break;
						
					case "btnMoreGames":
						Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio ");
						break;

					// Opens the achievement Menu
					case "btnAchievement":
						guiManager.SetGuiState("gui_achievement");
						break;
						
					case "btnDorritorBox":
						GameHall.GetInstance().showHall();
						break;
					
					default:
						break;
				}
			}
		}
	}
}
