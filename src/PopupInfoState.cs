/*
 * Shows the info popup with fixed text, centred in black, and closes it when btnExit is clicked by
 * clearing the popup state and hiding its group; other clicks are ignored.
 */
using UnityEngine;

/// <summary>
/// Handles the gui events for the info popup.
/// </summary>
public class PopupInfoState : StateMachine.State
{
    private const string PP_GROUP_ID = "infoPopup";

    public GuiManager guiManager;
    public PopupInfoState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        // The group enabled here is disabled again only by the btnExit case below.
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		((UILabel)UIManager.GetInstance().controls["infoPopup/infoTxt"]).Value = "Info blahblahblah";
		((UILabel)UIManager.GetInstance().controls["infoPopup/infoTxt"]).alignment = TextAnchor.MiddleCenter;
		((UILabel)UIManager.GetInstance().controls["infoPopup/infoTxt"]).fontColor = Color.black;
    }
	
	public override void Run(int p_depth)
    {
		// Handles the info popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
	                case "btnExit":
						// The popup state is cleared before its group is hidden, the same order
						// that the other popups use on exit.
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
