/*
 * Shows the final score and offers three ways on: the main menu, a restart or the leaderboard.
 * finalScore must be set before Init, because Init writes it into the label once as the
 * final-score text, a line break and the number. Restart clears the popup, dispatches the restart
 * trigger and re-enters the game play GUI state. The leaderboard path hides this group and opens
 * the leaderboard popup, whose back button returns to popup_game_finish while the GUI state is
 * game play.
 */
using UnityEngine;

/// <summary>
/// Handles the gui events for the game over popup.
/// </summary>
public class PopupGameOverState : StateMachine.State
{
    private const string PP_GROUP_ID = "gameOverPopup";

    public GuiManager guiManager;
	/// <summary>
	/// Read only in Init; setting it after the popup opens does not update the label.
	/// </summary>
	public int finalScore;
	
    public PopupGameOverState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		((UILabel)UIManager.GetInstance().controls["gameOverPopup/lblFinalScore"]).Value = 
			StringsConstant.STR_FINALSCORE + "\n" + finalScore;
		((UILabel)UIManager.GetInstance().controls["gameOverPopup/lblFinalScore"]).font = "finalScore";
		((UILabel)UIManager.GetInstance().controls["gameOverPopup/lblFinalScore"]).fontColor = Color.black;
		((UILabel)UIManager.GetInstance().controls["gameOverPopup/lblFinalScore"]).alignment = TextAnchor.MiddleCenter;
    }
	
	public void BackToMain()
	{
		guiManager.SetPopupState("none");
		
		EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_EXIT_GAME_PLAY);
		guiManager.SetGuiState("gui_main_menu");
	}
	
	public void DisablePopup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
	}
	
	public override void Run(int p_depth)
    {
        // Handles the game over popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
					// Redirects to the main menu
	                case "btnBackToMain":
						BackToMain();	
						break;
					
					// Restarts the game
	                case "btnRestart":
						// Clearing the popup before the restart trigger means no popup is set when
						// the game play GUI state is entered again.
						guiManager.SetPopupState("none");
						
						EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_GAME_RESTART);
						guiManager.SetGuiState("gui_game_play");
						break;
					
					// Pops up high score leader board
					case "btnHighScore":
						// Only the group is hidden here; the popup state is changed on the next
						// line to the leaderboard.
						DisablePopup();
						guiManager.SetPopupState("popup_leaderboard");
						break;
					
					default:
						break;
	            }
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}	
		}
    }
}
