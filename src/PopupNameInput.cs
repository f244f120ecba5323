/*
 * Runs a popup state where the player enters a name in a row of letter boxes. Each box holds a
 * letter index from 0 to 36. Up and down move that index with wraparound, and left and right move
 * a cursor between positions 0 and 4. Run calls BlinkLetter every frame, which flashes the box
 * under the cursor. Ok sends the name built from the indices with the name-input trigger. Cancel
 * sends a fixed name instead. Both then hand control to the game finish popup.
 */
using UnityEngine;

public class PopupNameInput : StateMachine.State
{
	
	
	#region Constants
	private const string PP_GROUP_ID = "nameInputPopup";	
	#endregion
	public GuiManager guiManager;
	
	
	#region Variable declaration
	private float m_timeStamp;
	/// <summary>
	/// Picks which of the two texture variants a letter is shown with. It flips between 0 and 1 to
	/// make the blink.
	/// </summary>
	private int m_texNum;
	/// <summary>
	/// The cursor; it indexes both m_inputBox and the matching imgInput control.
	/// </summary>
	private int m_inputCurrPos;
	/// <summary>
	/// Holds one letter index per box; GetInputName turns these into the submitted name.
	/// </summary>
	private int[] m_inputBox;

	#endregion
	public override void Init (StateMachine p_machine)
	{
		// Each Init builds a new array and resets every box to index 0, so a reopened popup starts
		// empty.
		m_inputBox = new int[NameInput.INPUT_BOX_COUNT];
		for(int ctr = 0; ctr < NameInput.INPUT_BOX_COUNT; ctr++)
		{
			m_inputBox[ctr] = 0;
			((UIImage)UIManager.GetInstance().controls[PP_GROUP_ID + "/imgInput" + ctr]).Value
				= NameInput.Instance.GetLetterTexture(0, m_inputBox[ctr]);	
		}
		
		m_inputCurrPos = 0;
		base.Init(p_machine);
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
	}
	
	
	#region Methods implementation
	public void DisableGroup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
	}
	
	/// <summary>
	/// Every 0.2 s it flips m_texNum and redraws only the box under the cursor. The other boxes
	/// stay on variant 0.
	/// </summary>
	public void BlinkLetter()
	{
		if(Time.time - m_timeStamp > 0.2f)
		{
			m_timeStamp = Time.time;
			if(m_texNum == 0)
			{
				m_texNum = 1;
			}
			else
			{
				m_texNum = 0;
			}
			((UIImage)UIManager.GetInstance().controls[PP_GROUP_ID + "/imgInput" + m_inputCurrPos]).Value
							= NameInput.Instance.GetLetterTexture(m_texNum, m_inputBox[m_inputCurrPos]);
		}
	}
	
	public void ExitNameInput()
	{
		DisableGroup();
		guiManager.SetPopupState("popup_game_finish");
		// The name "AAAAA" is sent here, whatever the boxes hold.
		EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_NAME_INPUT, "AAAAA");
	}
	
	#endregion
	
	public override void Run (int p_depth)
	{
		BlinkLetter();
		
		if (guiManager.mainGuiEvent != null)
		{
			object[] args = guiManager.popupEvent.param as object[];
			
			if (guiManager.popupEvent.eventId == "click")
			{
				switch (args[0].ToString())
				{					
					case "btnUp":
						// Wraps upward: indices 0 to 35 go up by one, and 36 goes back to 0. So 37
						// symbols cycle in a loop.
						if(m_inputBox[m_inputCurrPos] >= 0 && m_inputBox[m_inputCurrPos] < 36)
						{
							m_inputBox[m_inputCurrPos] = m_inputBox[m_inputCurrPos] + 1;
						}
						else if(m_inputBox[m_inputCurrPos] >= 36)
						{
							m_inputBox[m_inputCurrPos] = 0;
						}
						break;

					case "btnDown":
						// Wraps downward: indices 1 to 36 go down by one, and 0 goes to 36.
						if(m_inputBox[m_inputCurrPos] > 0 && m_inputBox[m_inputCurrPos] <= 37)
						{
							m_inputBox[m_inputCurrPos] = m_inputBox[m_inputCurrPos] - 1;
						}
						else if(m_inputBox[m_inputCurrPos] <= 0)
						{
							m_inputBox[m_inputCurrPos] = 36;
						}
						break;

					// The box is reset to variant 0 before the cursor leaves it. Otherwise it
					// could stay frozen mid-blink.
					case "btnLeft":
						((UIImage)UIManager.GetInstance().controls[PP_GROUP_ID + "/imgInput" + m_inputCurrPos]).Value
							= NameInput.Instance.GetLetterTexture(0, m_inputBox[m_inputCurrPos]);
						// At position 0 the cursor stays where it is; it does not wrap.
						if(m_inputCurrPos > 0 && m_inputCurrPos <= 4)
						{
							m_inputCurrPos = m_inputCurrPos - 1;
						}			
						break;

					case "btnRight":
						((UIImage)UIManager.GetInstance().controls[PP_GROUP_ID + "/imgInput" + m_inputCurrPos]).Value
							= NameInput.Instance.GetLetterTexture(0, m_inputBox[m_inputCurrPos]);
						// At position 4 the cursor stops moving.
						if(m_inputCurrPos >= 0 && m_inputCurrPos < 4)
						{
							m_inputCurrPos = m_inputCurrPos + 1;
						}
						break;
					
					case "btnOk":
						DisableGroup();						
						guiManager.SetPopupState("popup_game_finish");	
						// This differs from ExitNameInput only in sending the typed name instead
						// of the fixed one.
						EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_NAME_INPUT, NameInput.Instance.GetInputName(m_inputBox));
						break;

					case "btnCancel":
						ExitNameInput();
						break;			
							
						
				}
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
	}
}
