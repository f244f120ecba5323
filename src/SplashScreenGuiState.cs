/*
 * Shows the splash screen group when the state is entered; Run has no buttons to handle.
 */
using UnityEngine;

/// <summary>
/// Handles the events for the splash screen state.
/// </summary>
public class SplashScreenGuiState : StateMachine.State
{
    private const string PP_GROUP_ID = "showSplashScreen";

    public GuiManager guiManager;
    public SplashScreenGuiState()
    {
    }
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
    }
	
	public override void Run(int p_depth)
    {
        // A pending main GUI event is checked but nothing is done with it.
        if(guiManager.mainGuiEvent != null)
        {
        }
    }
}
