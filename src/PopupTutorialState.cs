/*
 * Runs the tutorial popup state. Init shows the group, loads the checkbox textures, and paints the
 * show-tutorial toggle from GameSettings. Run handles two clicks. The toggle flips the setting and
 * repaints the button. Exit closes the popup and sends the show-starting trigger. Unlike the other
 * popups, no click sound is played here.
 */
using UnityEngine;

public class PopupTutorialState : StateMachine.State
{
	
	#region Constants
	private const string PP_GROUP_ID = "tutorialPopup";	
	#endregion
	public GuiManager guiManager;
	
	
	#region Variable declaration
	Texture2D m_textureOn, m_textureOff;
	Texture2D m_textureHitOn, m_textureHitOff;
	#endregion
	public override void Init (StateMachine p_machine)
	{
		base.Init (p_machine);
		// The group is enabled before the textures load. UpdateTutorialTexture runs last, because
		// it needs them.
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		m_textureOn = (Texture2D)Resources.Load("textures/Buttons/box_check");
		m_textureOff = (Texture2D)Resources.Load("textures/Buttons/box_blank");
		m_textureHitOn = (Texture2D)Resources.Load("textures/Buttons/box_check_hit");
		m_textureHitOff = (Texture2D)Resources.Load("textures/Buttons/box_blank_hit");
		UpdateTutorialTexture();
	}
	

	#region Methods implementation
	/// <summary>
	/// A checked box means the tutorial will show; a blank one means it won't. The normal, hit and
	/// shown textures are all set to the same choice.
	/// </summary>
	public void UpdateTutorialTexture()
	{
		if (GameSettings.IsShowTutorial())
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).normalState = m_textureOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).hitState = m_textureHitOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).Display = m_textureOn;
		}
		else
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).normalState = m_textureOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).hitState = m_textureHitOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnToggleTutorial"]).Display = m_textureOff;
		}
	}	
	
	public void ExitTutorial()
	{
		guiManager.SetPopupState("none");
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
		// The trigger is sent after the popup is cleared and hidden.
		EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_SHOW_STARTING);
	}
	#endregion
	
	public override void Run (int p_depth)
	{
		if (guiManager.mainGuiEvent != null)
		{
			object[] args = guiManager.popupEvent.param as object[];
			
			if (guiManager.popupEvent.eventId == "click")
			{
				switch (args[0].ToString())
				{
					case "btnExit":
						ExitTutorial();
						break;	
					
					case "btnToggleTutorial":
						// The setting is flipped first, so the repaint reflects the new value.
						GameSettings.ToggleShowTutorial();
						UpdateTutorialTexture();
						break;	
							
						
				}
			}
		}
	}
	
}
