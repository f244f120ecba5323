/*
 * Runs a popup state that asks the player to rate the app. Init shows the group and styles the
 * title label, centred, and the message label, top-left. Run handles the No and Yes clicks. Yes
 * records the flag, opens the app's store page, then closes the popup.
 */
using UnityEngine;

public class PopupRateApp : StateMachine.State
{
	
	private const string PP_GROUP_ID = "rateAppPopup";
	public GuiManager guiManager;
	
	public int finalScore;
	
	#region StateMachine.State implementations
	public override void Init (StateMachine p_machine)
	{
		base.Init(p_machine);
		
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		//Title
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).Value = StringsConstant.STR_RATEAPP_TITLE;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).font = "defaultFont";
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).fontColor = Color.black;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblTitle"]).alignment = TextAnchor.MiddleCenter;
		
		//Message
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblMessage"]).Value = StringsConstant.STR_RATEAPP_TXT;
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
			// The first parameter names the clicked control.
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
						// The flag is set to 1 before the store page is opened, so it is stored
						// even if leaving the app breaks off the rest of the branch.
						GameSettings.isAppNotRated = 1;
						AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
						// The store listing is addressed by the package name read from the current
						// Android activity.
						Application.OpenURL("http://play.google.com/store/apps/details?id=" + obj.Call<string>("getPackageName"));
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;

				}
				// Plays for any click reaching the switch, including controls not listed.
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
	#endregion
}
