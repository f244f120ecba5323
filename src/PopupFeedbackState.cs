/*
 * Shows the feedback popup with its centred black message and handles its buttons. Exit clears the
 * popup state and hides the group. Send opens the Android email composer with a fixed recipient
 * and subject and an empty body.
 */
using UnityEngine;

/// <summary>
/// Handles the gui event for the feedback popup.
/// </summary>
public class PopupFeedbackState : StateMachine.State
{
    private const string PP_GROUP_ID = "sendFeedbackPopup";

    public GuiManager guiManager;
    public PopupFeedbackState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		((UILabel)UIManager.GetInstance().controls["sendFeedbackPopup/feedbackTxt"]).Value = StringsConstant.STR_FEEDBACK;
		((UILabel)UIManager.GetInstance().controls["sendFeedbackPopup/feedbackTxt"]).alignment = TextAnchor.MiddleCenter;
		((UILabel)UIManager.GetInstance().controls["sendFeedbackPopup/feedbackTxt"]).font = "defaultFont";
		((UILabel)UIManager.GetInstance().controls["sendFeedbackPopup/feedbackTxt"]).fontColor = Color.black;
    }
	
	public override void Run(int p_depth)
    {
		// Handles the feedback popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
	                case "btnExit":
						// The popup state is cleared and the group hidden together, so the popup
						// closes fully.
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;
					
					// Sends feedback
					case "btnSend":
						// The popup stays open after the composer is requested, because no state
						// change happens on this path.
						EtceteraAndroid.showEmailComposer("feedback@studio.example", "Arcade Basketball", string.Empty, true);	
						break;
					
					default:
						break;
	            }
				// The click sound plays for every click, whether or not it is listed.
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
}
