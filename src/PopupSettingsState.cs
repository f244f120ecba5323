/*
 * Runs the settings popup, which has three checkbox-style buttons: background music, sound effects
 * and tutorial. Each is tied to a GameSettings flag. Init loads four checkbox textures and then
 * paints each button from the current flag. A click toggles the flag, then repaints that one
 * button from the flag's new value. The Update methods read the texture fields, so they must run
 * after Init has loaded them.
 */
using UnityEngine;

public class PopupSettingsState : StateMachine.State
{
	private const string PP_GROUP_ID = "settingsPopup";
	/// <summary>
	/// These are the checked and unchecked box images, used for the normal look.
	/// </summary>
	private Texture2D m_textureOn, m_textureOff;
	/// <summary>
	/// These are the pressed versions of the same two images.
	/// </summary>
	private Texture2D m_textureHitOn, m_textureHitOff;
	
	public GuiManager guiManager;
	
	public PopupSettingsState()
	{
	}
	

	/// <summary>
	/// When the flag is on, the button gets the checked images; when off, the blank ones. Normal,
	/// hit and displayed textures are set together, so the three always agree.
	/// </summary>
	public void UpdateSfxTexture()
	{
		if (GameSettings.IsSfxON())
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).normalState = m_textureOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).hitState = m_textureHitOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).Display = m_textureOn;
		}
		else
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).normalState = m_textureOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).hitState = m_textureHitOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnSfx"]).Display = m_textureOff;
		}
	}	
	
	/// <summary>
	/// Uses the same pattern as UpdateSfxTexture, applied to the music flag and the btnBgm control.
	/// </summary>
	public void UpdateBgmTexture()
	{
		if (GameSettings.IsBgmON())
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).normalState = m_textureOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).hitState = m_textureHitOn;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).Display = m_textureOn;
		}
		else
		{
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).normalState = m_textureOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).hitState = m_textureHitOff;
			((UIButton)UIManager.GetInstance().controls[PP_GROUP_ID + "/btnBgm"]).Display = m_textureOff;
		}
	}
	
	/// <summary>
	/// Uses the same pattern again, applied to the show-tutorial flag.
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
		
	#region StateMachine.State implementations
	public override void Init (StateMachine p_machine)
	{
		m_textureOn = (Texture2D)Resources.Load("textures/Buttons/box_check");
		m_textureOff = (Texture2D)Resources.Load("textures/Buttons/box_blank");
		m_textureHitOn = (Texture2D)Resources.Load("textures/Buttons/box_check_hit");
		m_textureHitOff = (Texture2D)Resources.Load("textures/Buttons/box_blank_hit");
		// The textures are painted before the group is enabled, so the buttons are already correct
		// when they appear.
		UpdateTutorialTexture();
		UpdateBgmTexture();
		UpdateSfxTexture();
		
		base.Init (p_machine);		
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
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
					case "btnBgm":
						// The flag is toggled before the repaint, so the image shows the new
						// value.
						GameSettings.ToggleBgm();
						UpdateBgmTexture();
						break;
					
					case "btnSfx":
						GameSettings.ToggleSfx();
						UpdateSfxTexture();
						break;
						
					case "btnToggleTutorial":
						GameSettings.ToggleShowTutorial();
						UpdateTutorialTexture();
						break;
					
					case "btnExit":
						// This is the only case that closes the popup. The toggles keep it open.
						guiManager.SetPopupState("none");
						UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
						break;	
							
						
				}
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
	#endregion
}
