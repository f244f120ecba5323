/*
 * Handles the popup that asks whether to leave a running game. Confirming clears the popup,
 * dispatches the exit-game-play trigger and switches to the main menu. Declining hides this group,
 * sends the exit-game trigger with false and reopens the pause popup.
 */
using UnityEngine;

/// <summary>
/// Handles the gui events for the exit confirmation popup state.
/// </summary>
public class PopupExitGameState : StateMachine.State
{
    private const string PP_GROUP_ID = "exitGamePopup";

    public GuiManager guiManager;
    public PopupExitGameState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
    }
	
	public void BackToMain()
	{
		// The popup state is cleared before the exit trigger is dispatched and the GUI state
		// changes to the main menu.
		guiManager.SetPopupState("none");
		
		EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_EXIT_GAME_PLAY);
		guiManager.SetGuiState("gui_main_menu");
	}
	
	public void DisablePopup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
		// The false payload is sent with the exit-game trigger when the player backs out, right
		// before the pause popup is reopened.
		EventManager.DispatchTriggerEvent(ToString(), GameTriggerConstant.TRIGGER_EXITGAME_ON, false);
	}
	
	public override void Run(int p_depth)
    {
        // Handles the exit popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
					// Redirects to the main menu
	                case "btnYes":
						BackToMain();
						break;
					
					// Back to the pause popup
	                case "btnNo":
						DisablePopup();
						guiManager.SetPopupState("popup_pause");
						break;
					
					default:
						break;
	            }
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
    }
}
