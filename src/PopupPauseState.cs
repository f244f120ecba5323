/*
 * Runs the pause popup state. Init shows the pause group. Run maps clicks to three actions:
 * resume, restart, or go to the exit confirmation popup. Each click that reaches the switch plays
 * a click sound.
 */
using UnityEngine;

public class PopupPauseState : StateMachine.State
{
	
		
	private const string PP_GROUP_ID = "gamePausePopup";
	public GuiManager guiManager;
	
	
	#region StateMachine.State implementations
	public override void Init (StateMachine p_machine)
	{
		base.Init (p_machine);
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
	}
						
	/// <summary>
	/// Sends the resume trigger and clears the popup state.
	/// </summary>
	public void ResumeGame()
	{
		EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_GAME_RESUME);
		guiManager.SetPopupState("none");
	}
	
	public override void Run (int p_depth)
	{		
		if (guiManager.mainGuiEvent != null)
		{
			object[] args = guiManager.popupEvent.param as object[];
			
			if (guiManager.popupEvent.eventId == "click")
			{
				switch (args[0].ToString())
				{
					
					// Swaps to the exit confirmation popup and sends the exit trigger with true.
					case "btnBackToMain":
						guiManager.SetPopupState("popup_exit_game");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_EXITGAME_ON, true);		
						break;
						
					case "btnResume":
						ResumeGame();
						break;		
							
					case "btnRestart":
						// Resumes first so the popup is cleared. The restart trigger is sent next,
						// and the GUI is then moved to the gameplay state.
						ResumeGame();
						EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_GAME_RESTART);
						guiManager.SetGuiState("gui_game_play");
						break;
						
						
				}
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
	#endregion
}
