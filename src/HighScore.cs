/*
 * Keeps a local top-ten score table and an offline buffer of unsent scores in PlayerPrefs, and
 * reads and posts global and weekly leaderboards through NetworkManager. The component is a
 * singleton on the main camera. Awake sets the network game id, requests both leaderboards and
 * loads the local table and the buffer. Every entry is a space-separated string with the score as
 * its second token, which Sort and the threshold checks parse. Posting a global score takes two
 * polling stages: AddToLeaderBoard waits for login, then AddToLeaderBoardStatus waits for the
 * result or gives up.
 */
using UnityEngine;

public class HighScore : MonoBehaviour
{
	private const bool IS_GAME_RELEASE = true;
	private const string HIGHSCORE_INDEX_ID = "HighScoreIndex";
	private const string HIGHSCORE_COUNT_ID = "HighScoreCount";
	private const string HIGHSCORE_NOTSENT_ID = "HighScoreNotSentID";
	private const string HIGHSCORE_NOTSENTCNT_ID = "HighScoreNotSentCnt";
	private const int	GAME_ID = 10003; 
	private const string GAME_NAME = "ArcadeBasketball";

    // Singleton
    private static HighScore _instance = null;
    /// <summary>
    /// Reuses a HighScore already on Camera.main or adds one. Camera.main is null without an
    /// enabled camera tagged MainCamera, and this getter would then throw.
    /// </summary>
    public static HighScore Instance
    {
        get
        {
            if (!_instance)
            {
                // check if an HighScore is already available in the scene
                _instance = Camera.main.gameObject.GetComponent<HighScore>();

                if (!_instance)
                {
                    _instance =Camera.main.gameObject.AddComponent(typeof(HighScore)) as HighScore;
                }
            }

            return _instance;
        }
    }

	private string [] m_strHighScores;
	private int m_leaderBoardConnectCtr = 0;
	private string [] m_strGlobalScores;
	private string [] m_strWeeklyScores;
	private int m_nGlobalScore;
	private string m_strGlobalName;
	private string [] m_strNotSentScores;
	/// <summary>
	/// Persisted count of buffered offline scores; every set saves immediately.
	/// </summary>
	public static int m_notSentCnt
	{
		get { return PlayerPrefs.GetInt(HIGHSCORE_NOTSENTCNT_ID); }
		set 
		{
			PlayerPrefs.SetInt(HIGHSCORE_NOTSENTCNT_ID, value);
			PlayerPrefs.Save();
		}
	}
    private int m_nScoreCnt;
	private bool m_isReadyToSend = false;
	public static bool isInLeaderBoard = false;
	public static bool isStatusChange = false;

	/// <summary>
	/// Issues the requests and then parses whatever leaderboardString NetworkManager holds at that
	/// moment.
	/// </summary>
	public string[] GetGlobalHighScores()
	{
		RequestGlobalScores();
		PopGlobalScores();
		return m_strGlobalScores;
	}

	public string[] GetWeeklyScore()
	{
		RequestGlobalScores();
		PopWeeklyScores();
		return m_strWeeklyScores;
	}

	public string[] GetLocalHighScores()
	{
		return m_strHighScores;
	}

	private void RequestGlobalScores()
	{
		NetworkManager.GetInstance().RequestLeaderboards();
		NetworkManager.GetInstance().RequestWeeklyLeaderboards();
	}

	void Awake()
	{
		NetworkManager.GetInstance().SetId(GAME_ID);
		Game.IS_RELEASED = IS_GAME_RELEASE;
		RequestGlobalScores();
		
		m_leaderBoardConnectCtr = 0;
		
		// Ten local slots; 50 leaderboard slots match the cap of 150 fields at three fields per
		// record.
		m_strHighScores = new string[10];
		m_strGlobalScores = new string[50];
		m_strWeeklyScores = new string[50];
		isStatusChange = true;
		isInLeaderBoard = false;

		// for offline purpose
		m_strNotSentScores = new string[10];	// 10 score
		// A stored local table marks the component ready to post a buffered score.
		m_nScoreCnt = PlayerPrefs.GetInt(HIGHSCORE_COUNT_ID, 0);
		if (m_nScoreCnt > 0)
			m_isReadyToSend = true;
		else
			m_isReadyToSend = false;

		Populate();				//for 10 score
		GetOfflineSavedScore();	// for offline
	}

	private void AddScoreToBuffer(string p_name, int p_score)
	{
		// Buffered entries use indices 1 to 9, so index 0 stays empty and further scores are
		// dropped. For example, a count of 0 becomes 1 and the entry goes to slot 1.
		if (m_notSentCnt < 9)
		{
			++m_notSentCnt;
			m_strNotSentScores[m_notSentCnt] = p_name + " "  + p_score.ToString ();
			PlayerPrefs.SetString(HIGHSCORE_NOTSENT_ID+m_notSentCnt, m_strNotSentScores[m_notSentCnt]);// Save to PlayerPrefs
			PlayerPrefs.SetInt(HIGHSCORE_NOTSENTCNT_ID, m_notSentCnt);// Save count to PlayerPrefs
		}
	}

	public void AddHighScore(string p_name, int p_score)// for 10 highscore only
	{
		// Until ten scores exist each one is appended; after that only a score above the current
		// tenth replaces it. Save then stores the scores and sorts them.
		if(m_nScoreCnt != 10) 
		{ 
			// Entries look like "Ann 120 0": name, score and a trailing 0 field.
			m_strHighScores[m_nScoreCnt] = p_name + " " + p_score.ToString() + " 0"; 
			m_nScoreCnt ++; 
		} 
		else if(m_nScoreCnt == 10 && int.Parse(m_strHighScores[9].Split(new char[]{' '})[1]) < p_score) 
		{ 
			// Slot 9 holds the lowest score because Save keeps the array sorted high to low. With
			// a floor of 80, a new 95 replaces it and Save re-sorts.
			m_strHighScores[9] = p_name + " " + p_score.ToString() + " 0"; 
		} 
		Save();
	}

	public void Populate()
	{
		// Populate the string [] with values previously stored
		for (int i=0; i<m_nScoreCnt; ++i )
			m_strHighScores[i] = PlayerPrefs.GetString(HIGHSCORE_INDEX_ID+i, "Empty");

		// Sorting after loading keeps slot 9 as the minimum, which AddHighScore and
		// IsFinalScoreValid rely on.
		Sort(m_nScoreCnt, ref m_strHighScores);
	}

	/// <summary>
	/// Bubble sort, highest first, over the first p_nCount entries, comparing second tokens. For
	/// example, "A 5 0","B 9 0" swaps to "B 9 0","A 5 0". A non-numeric token such as Populate's
	/// "Empty" default makes int.Parse throw FormatException.
	/// </summary>
	private void Sort(int p_nCount, ref string [] p_strValues)
	{
		for(int i=0; i<p_nCount-1; ++i)
		{
			for(int j=0; j<p_nCount-1; ++j)
			{
				string [] strTokens1 = p_strValues[j].Split(new char[]{' '});
				int score1 = int.Parse(strTokens1[1]);
				string [] strTokens2= p_strValues[j+1].Split(new char[]{' '});		
				int score2 = int.Parse(strTokens2[1]);
				if(score1<score2)
				{
					string temp = p_strValues[j+1];
					p_strValues[j+1] = p_strValues[j];
					p_strValues[j] = temp;		
				}
			}
		}
	}
	
	private void Save()
	{
		// Entries are stored in their current order and sorted only in memory afterwards; Populate
		// sorts again on load.
		for (int i=0 ; i<m_nScoreCnt ; ++i)
			PlayerPrefs.SetString(HIGHSCORE_INDEX_ID+i, m_strHighScores[i]);

		// save the count of stored strings
		PlayerPrefs.SetInt(HIGHSCORE_COUNT_ID, m_nScoreCnt);
		Sort(m_nScoreCnt, ref m_strHighScores);
		PlayerPrefs.Save();
	}

	private void PopGlobalScores()
	{
		if(NetworkManager.GetInstance().leaderboardString != string.Empty)
		{
			string leaderboard_String = NetworkManager.GetInstance().leaderboardString;// Get leaderboard
			int j = 0, len = 0;
			if (leaderboard_String != null)
			{
				// Splitting on '|' gives len = fields minus one, capped at 150. Each record spans
				// three fields, with the name and score at i+1 and i+2. For example,
				// "x|Ann|120|y|Bob|90" has 6 fields and len 5, giving "Ann 120" at i=0 and "Bob
				// 90" at i=3.
				len = leaderboard_String.Split('|').Length-1;
				if (len > 150)
					len = 150;

				for(int i=0 ; i<len; i+=3 )
				{
					m_strGlobalScores[j] = leaderboard_String.Split('|')[i+1] + " " + leaderboard_String.Split('|')[i+2];
					++j;
				}
			}
		}
		else 
		{
			print(NetworkManager.GetInstance().leaderboardString);
		}
	}

	private void PopWeeklyScores()
	{
		if(NetworkManager.GetInstance().weeklyLeaderboardString != string.Empty)
		{
			string leaderboard_String = NetworkManager.GetInstance().weeklyLeaderboardString;// Get leaderboard
			int j = 0, len = 0;
			if (leaderboard_String != null)
			{
				// Same three-field record layout and 150-field cap as PopGlobalScores.
				len = leaderboard_String.Split('|').Length-1;
				if (len > 150)
					len = 150;
				
				for(int i=0 ; i<len; i+=3 )
				{
					m_strWeeklyScores[j] = leaderboard_String.Split('|')[i+1] + " " + leaderboard_String.Split('|')[i+2];
					++j;
				}
			}
		}
		else 
		{
			print(NetworkManager.GetInstance().weeklyLeaderboardString);
		}
	}

	public void AddGlobal(string p_name, int p_score)
	{
		NetworkManager.GetInstance().Login(GAME_NAME);
		//add the score to leader boards
		m_nGlobalScore = p_score;
		m_strGlobalName = p_name;
		// InvokeRepeating finds the method by name string, so renaming AddToLeaderBoard silently
		// stops the polling. The first poll runs at once, then every 0.5 s.
		InvokeRepeating("AddToLeaderBoard", 0, 0.5f);
	}

	private void AddToLeaderBoard()
	{
		// A status starting with '2' means logged in: the score is submitted and polling moves to
		// the faster result check. A status of '0' abandons the attempt; any other status keeps
		// polling.
		if (NetworkManager.GetInstance().GetStatus(false)[0] == '2')
		{
			NetworkManager.GetInstance().AddToLeaderboard(m_strGlobalName, m_nGlobalScore.ToString());
			InvokeRepeating("AddToLeaderBoardStatus", 0, 0.05f);
			CancelInvoke("AddToLeaderBoard");
		}
		else if(NetworkManager.GetInstance().GetStatus(false)[0] == '0')
		{
			CancelInvoke("AddToLeaderBoard");
		}
	}

	private void AddToLeaderBoardStatus()
	{
		// Character 12 of the status reports the submission. '2' marks success and re-arms
		// m_isReadyToSend. Without success the poll stops on the 101st call, about 5 s at 0.05 s.
		switch (NetworkManager.GetInstance().GetStatus(false)[12])
		{
			case '0': // Do nothing
				print("Leaderboard doing nothing status is: " + NetworkManager.GetInstance().GetStatus(false)[12]);
				break;
			case '1':
				break;
			case '2':
				m_leaderBoardConnectCtr = 0;
				m_isReadyToSend = true;
				CancelInvoke("AddToLeaderBoardStatus");
				break;
		}
		++m_leaderBoardConnectCtr;
		if (m_leaderBoardConnectCtr > 100)
		{
			m_leaderBoardConnectCtr = 0;
			CancelInvoke("AddToLeaderBoardStatus");
		}
	}

	private void GetOfflineSavedScore()
	{
		// Reads slots 1 to the count, matching AddScoreToBuffer's 1-based storage.
		for (int i=1; i<=m_notSentCnt; ++i)
			m_strNotSentScores[i] = PlayerPrefs.GetString(HIGHSCORE_NOTSENT_ID+i, "0");
	}

	private void SendOfflineScore()
	{
		string nameBuff = null;
		int highest1 = 0;
		int highest2 = 0;
		int scoreBuff = 0;

		// An unparsed or missing tenth entry leaves its threshold at 0, so any score passes that
		// check.
		if (m_strGlobalScores[9] != null)
			int.TryParse(m_strGlobalScores[9].Split(new char[]{' '})[1], out highest1);
		if (m_strWeeklyScores[9] != null)
			int.TryParse(m_strWeeklyScores[9].Split(new char[]{' '})[1], out highest2);

		if (m_notSentCnt <= 10 && m_isReadyToSend)
		{
			int.TryParse(m_strNotSentScores[m_notSentCnt].Split(new char[]{' '})[1], out scoreBuff);
			// The newest buffered score is sent only if it reaches both tenth places. With a
			// global 300, a weekly 250 and a buffered 280, it is not sent. A send pops the entry
			// and waits for success before the next one.
			if (highest2 <= scoreBuff && highest1 <= scoreBuff)
			{
				nameBuff = m_strNotSentScores[m_notSentCnt].Split(new char[]{' '})[0];
				AddGlobal(nameBuff, scoreBuff);
				--m_notSentCnt;
				m_isReadyToSend = false;
			}
		}
	}


	// for offline purpose
	public bool IsFinalScoreValid(int p_finalScore) // to check whether scores is highest or not
	{
		int highest = 0;
		// While fewer than ten scores exist, slot 9 is null and any positive score qualifies.
		// Otherwise the score must beat the tenth strictly: against a tenth of 80, 80 fails and 81
		// passes.
		if (m_strHighScores[9] != null)
		{
			int.TryParse(m_strHighScores[9].Split(new char[]{' '})[1], out highest);			
		}
		
		if (p_finalScore > highest)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}
}
