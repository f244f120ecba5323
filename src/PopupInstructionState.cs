/*
 * Shows the instruction popup when it is entered and closes it when btnExit is clicked, by
 * clearing the popup state and hiding the group.
 */
using UnityEngine;

/// <summary>
/// Handles the gui events for the instruction popup.
/// </summary>
public class PopupInstructionState : StateMachine.State
{
    private const string PP_GROUP_ID = "instructionPopup";

    public GuiManager guiManager;
    public PopupInstructionState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
    }
	
	public override void Run(int p_depth)
    {
		// Handles the instruction popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
	                // This is the only handled button; other clicks are ignored and play no sound.
	                case "btnExit":
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;
					
					default:
						break;
	            }
			}
		}
	}
}
