/*
 * Runs a popup state that asks the player whether to see more apps. Init shows the popup's UI
 * group and fills and styles its title and message labels. Run reads the popup click each frame.
 * "No" closes the popup. "Yes" opens a web page for this app first, then closes the popup. A click
 * sound plays for every click that reaches the switch.
 */
using UnityEngine;

public class PopupMoreApp : StateMachine.State
{
	
	private const string PP_GROUP_ID = "moreAppPopup";
	public GuiManager guiManager;
	
	public int finalScore;
	
	#region StateMachine.State implementations
	public override void Init (StateMachine p_machine)
	{
		base.Init(p_machine);
		
		// The group is enabled before its labels are written, so the controls looked up below
		// belong to a visible group.
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		//Title
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).Value = StringsConstant.STR_MOREAPP_TITLE;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).font = "defaultFont";
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).fontColor = Color.black;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).alignment = TextAnchor.UpperLeft;
		
		//Message
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblMessage"]).Value = StringsConstant.STR_MOREAPP_TXT;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblMessage"]).font = "defaultFont";
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblMessage"]).fontColor = Color.black;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblMessage"]).alignment = TextAnchor.UpperLeft;
	}
	
	public void DisablePopup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
	}
	
	
	public override void Run (int p_depth)
	{
		if (guiManager.mainGuiEvent != null)
		{
			// The first element of the event's parameter array is the name of the clicked control.
			object[] args = guiManager.popupEvent.param as object[];
			
			if (guiManager.popupEvent.eventId == "click")
			{
				switch (args[0].ToString())
				{
					case "btnNo":
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;
					case "btnYes":
						AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
						// The app's package name comes from the current Android activity and is
						// appended to the query string, so the page knows which app sent the
						// player.
						Application.OpenURL("http://moreapps.example/pogi/ako2.php?pname=" + obj.Call<string>("getPackageName"));
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;

				}
				// This sits outside the switch, so clicks on any other control in the group also
				// make the sound.
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
	#endregion
}
