/*
 * Shows a ten-row high score table. Init flags HighScore as in the leaderboard, styles the rows,
 * fills them from the local scores and enables the group. ShowHighScore fetches a string array for
 * the chosen type and splits each entry into a name and a score for the labels. The back button
 * closes the table according to the current GUI state and clears the leaderboard flag.
 */
using UnityEngine;
using System;

/// <summary>
/// Handles the gui events for the leader board high score popup.
/// </summary>
public class PopupLeaderBoardState : StateMachine.State
{
    private const string PP_GROUP_ID = "leaderBoardPopup";
	/// <summary>
	/// Number of rows shown; the UI needs lblName0 to lblName9 and lblScore0 to lblScore9, and
	/// every score array read must have at least this many entries.
	/// </summary>
	private const int MAX_SCORE_DISPLAY = 10;
	
	private enum ScoreType
	{
		Local,
		Weekly,
		Global		
	}
	
	/// <summary>
	/// One row of the table, holding the name and the score as text.
	/// </summary>
	public struct ScoresInfo
	{
		public string name;
		public string score;
	}
	
	private ScoresInfo[] m_scoresInfo;
	
    public GuiManager guiManager;
    public PopupLeaderBoardState()
    {
    }
	
	private void InitLeaderBoard()
	{
		for(int i = 0; i < MAX_SCORE_DISPLAY; i++)
		{
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblName" + i]).alignment = TextAnchor.UpperLeft;
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblName" + i]).font = "Leaderboard";
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblName" + i]).fontColor = Color.black;
			
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblScore" + i]).alignment = TextAnchor.UpperLeft;
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblScore" + i]).font = "Leaderboard";
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblScore" + i]).fontColor = Color.black;
		}
	}
	
    public override void Init(StateMachine p_machine)
    {
        base.Init(p_machine);
		
		// isInLeaderBoard is set on open and cleared by the back button, and isStatusChange is
		// raised both times.
		HighScore.isInLeaderBoard = true;
		
		m_scoresInfo = new ScoresInfo[MAX_SCORE_DISPLAY];
        InitLeaderBoard();
		
		ShowHighScore(ScoreType.Local);
		
        UIManager.GetInstance().enableGroup(PP_GROUP_ID, true);
		
		HighScore.isStatusChange = true;
    }
	
	/// <summary>
	/// For any type passed in, the local button is disabled and the weekly and global buttons are
	/// hidden.
	/// </summary>
	private void SetButtonState(ScoreType p_scoreType)
	{
		((UIButton)UIManager.GetInstance().controls["leaderBoardPopup/btnLocal"]).enabled = false;
		((UIButton)UIManager.GetInstance().controls["leaderBoardPopup/btnWeekly"]).visible = false;
		((UIButton)UIManager.GetInstance().controls["leaderBoardPopup/btnGlobal"]).visible = false;
	}
	
	private void ShowHighScore(ScoreType p_scoreType)
	{
		string[] scores = null;
		
		SetButtonState(p_scoreType);
						
		switch(p_scoreType)
		{
			case ScoreType.Local:
				scores = HighScore.Instance.GetLocalHighScores();				
				break;
			
			case ScoreType.Weekly:
				scores = HighScore.Instance.GetWeeklyScore();					
				break;
			
			case ScoreType.Global:
				scores = HighScore.Instance.GetGlobalHighScores();					
				break;			
		}
		
		for(int i = 0; i < MAX_SCORE_DISPLAY; i++)
		{
			// A null entry shows placeholder dashes; otherwise the entry is split on spaces, and
			// only the first two parts are used. For example, "AAA 120" gives the name AAA and the
			// score 120, and row index 2 is labelled "3.) AAA".
			if(scores[i] != null)
			{
				m_scoresInfo[i].name = scores[i].Split(' ')[0];
				m_scoresInfo[i].score = scores[i].Split(' ')[1];
			}
			else
			{
				m_scoresInfo[i].name = "-----";
				m_scoresInfo[i].score = "--";
			}
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblName" + i]).Value = (i + 1) + ".) " + m_scoresInfo[i].name;
			((UILabel)UIManager.GetInstance().controls["leaderBoardPopup/lblScore" + i]).Value = m_scoresInfo[i].score;
		}
	}
	
	public void DisablePopup()
	{
		UIManager.GetInstance().enableGroup(PP_GROUP_ID, false);
	}
	
	public override void Run(int p_depth)
    {
		// Handles the leader board popup gui events
        if(guiManager.mainGuiEvent != null)
        {
			object[] param = guiManager.popupEvent.param as object[];
			if(guiManager.popupEvent.eventId == "click")
			{
	            switch(param[0].ToString())
	            {
					// Closes the leader board
					case "btnBackToMain":
						// Back goes to no popup from the main menu, or back to popup_game_finish
						// during game play; in any other GUI state only the flags change.
						if(GuiManager.currGuiState == "gui_main_menu")
						{
							guiManager.SetPopupState("none");
							DisablePopup();
						}
						else if(GuiManager.currGuiState == "gui_game_play")
						{
							guiManager.SetPopupState("popup_game_finish");
							DisablePopup();
						}
						HighScore.isInLeaderBoard = false;
						HighScore.isStatusChange = true;
						break;
					
					// Local Scores View
					case "btnLocal":
						ShowHighScore(ScoreType.Local);
						break;
					
					// Weekly View
					case "btnWeekly":
						ShowHighScore(ScoreType.Weekly);
						break;
					
					// Global Scores View
					case "btnGlobal":
						ShowHighScore(ScoreType.Global);
						break;
					
					default:
						break;
	            }
				AudioManager.Instance.PlaySfx(AudioID.Sfx.buttonClick);
			}
		}
    }
}
