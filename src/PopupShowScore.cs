/*
 * Runs a popup state that shows the final score. Init writes STR_FINALSCORE and the score on two
 * lines, using the finalScore font, in black and centred.
 */
using UnityEngine;

public class PopupShowScore : StateMachine.State
{
	
		
	private const string PP_GROUP_ID = "showScorePopup";
	public GuiManager guiManager;
	
	/// <summary>
	/// Must be set before Init runs, since Init formats it into the label at that point.
	/// </summary>
	public int finalScore;	
	
	#region Methods implementation
	public void DisableGroup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
	}
	#endregion
	
	#region StateMachine.State implementations
	public override void Init (StateMachine p_machine)
	{
		base.Init (p_machine);
		
		// For a score of 120, the label reads the score title, a line break, then 120.
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblFinalScore"]).Value = StringsConstant.STR_FINALSCORE + "\n" + finalScore;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblFinalScore"]).font = "finalScore";
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblFinalScore"]).fontColor = Color.black;
		((UILabel)UIManager.GetInstance().controls[PP_GROUP_ID + "/lblFinalScore"]).alignment = TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// Run does nothing with clicks. The group is hidden only through the public DisableGroup.
	/// </summary>
	public override void Run (int p_depth)
	{
		if (guiManager.mainGuiEvent != null)
		{
		}
	}
	#endregion
}
