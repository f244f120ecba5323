using UnityEngine;

/// <summary>
/// Handles the gui state for the exit popup.
/// </summary>
public class PopupExitState : StateMachine.State
{
    private const string PP_GROUP_ID = "exitPopup";

    public GuiManager guiManager;
    public PopupExitState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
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
					// Quits the game after confirmation.
	                case "btnYes":
						// On Android the process is killed before Quit is called.
						if(Application.platform == RuntimePlatform.Android) 
						{
							System.Diagnostics.Process.GetCurrentProcess().Kill();
						}
						Application.Quit();
						break;
					
					// Back to the main screen menu
	                case "btnNo":
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;
					
					default:
						break;
	            }
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
}
