/*
 * Tracks ten achievements with ids 0 to 9. Unlock flags are kept in PlayerPrefs and mirrored in
 * the static AchievementsList dictionary. InitializeLevelProperties must run first: it loads
 * locked and unlocked icons, fills the dictionary and, if the sent flag is unset, submits stored
 * unlocks through GameHall. Gameplay feeds miss and consecutive-shot counts to UpdateMissCount and
 * UpdateConsCount, which map exact thresholds to ids and call UpdateAchievement. UnlockAchievement
 * then sets achievementTxt, currAchieveIcon and isAchieveReady for display code to read.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievements
{
	private const string ACHIEVEMENT_ID = "com.teldetra.games.arcadebasketball_";
	private const string ACHIEVE_SENT_ID = "achievementSentId";
	private const string MISS_CTR_ID = "missCtrId";

	public const int UNLOCKED = 1;
	public const int LOCKED = 0;
	public const int SENT = 1;
	public const int NOT_SENT = 0;
	public const int WANNABE = 0;
	public const int BENCH_WARMER = 1;
	public const int ROOKIE = 2;
	public const int SEASONED = 3;
	public const int VETERAN = 4;
	public const int LEGEND = 5;
	public const int HUMBLE = 6;
	public const int MOTIVATED = 7;
	public const int DETERMINED = 8;
	public const int DESPERATE = 9;

	public static int MAX_ACHIEVEMENT = 10;
	public static bool isAchieveReady = false;
	public static string achievementTxt;
	public static Texture2D currAchieveIcon;
	public static Texture2D[] achieveIcons;
	public static Texture2D[] achieveIconLock;
	public static Dictionary<int, bool> AchievementsList = new Dictionary<int, bool>();

	/// <summary>
	/// Persisted counter. A missing key reads as 0, and every write is saved at once, so the count
	/// carries across sessions.
	/// </summary>
	public static int MissCtr
	{
		get { return PlayerPrefs.GetInt(MISS_CTR_ID); }
		set 
		{
			PlayerPrefs.SetInt(MISS_CTR_ID, value);
			PlayerPrefs.Save();
		}
	}

	public static void InitializeLevelProperties()
	{
		bool isUnlocked = false;

		achieveIcons = new Texture2D[MAX_ACHIEVEMENT];
		achieveIconLock = new Texture2D[MAX_ACHIEVEMENT];
		for (int i=0; i<MAX_ACHIEVEMENT; ++i)
		{
			achieveIcons[i] = Resources.Load("textures/AchieveIcons/achieveIcon"+i) as Texture2D;
			achieveIconLock[i] = Resources.Load("textures/AchieveIcons/achieveIconLock"+i) as Texture2D;
			if (PlayerPrefs.GetInt(ACHIEVEMENT_ID+i, LOCKED) == UNLOCKED)
				isUnlocked = true;
			else
				isUnlocked = false;
			// Dictionary.Add throws on a duplicate key and this static dictionary is never
			// cleared, so this method can run only once per process.
			AchievementsList.Add(i, isUnlocked);
		}

		achievementTxt = string.Empty;
		isAchieveReady = false;

		// GetInt returns 0 (NOT_SENT) for a missing key, so a first run attempts the bulk
		// submission.
		if (PlayerPrefs.GetInt(ACHIEVE_SENT_ID) == NOT_SENT)
			SendAchievementsToDorritorBox();
	}

	public static void UpdateMissCount()
	{
		// The increment reads, adds one and saves; the switch then reads the new value. For
		// example, the tenth miss makes it 10 and unlocks HUMBLE. Counts above 50 unlock nothing
		// more.
		++MissCtr;

		switch (MissCtr)
		{
		case 10:
			UpdateAchievement(HUMBLE);
			break;
		case 20:
			UpdateAchievement(MOTIVATED);
			break;
		case 30:
			UpdateAchievement(DETERMINED);
			break;
		case 50:
			UpdateAchievement(DESPERATE);
			break;
		default:
			break;
		}
	}

	public static void UpdateConsCount(int p_consCnt)
	{
		// Only exact threshold values unlock anything: 70 gives LEGEND, while 60 or 71 give
		// nothing.
		switch (p_consCnt)
		{
		case 10:
			UpdateAchievement(WANNABE);
			break;
		case 20:
			UpdateAchievement(BENCH_WARMER);
			break;
		case 30:
			UpdateAchievement(ROOKIE);
			break;
		case 40:
			UpdateAchievement(SEASONED);
			break;
		case 50:
			UpdateAchievement(VETERAN);
			break;
		case 70:
			UpdateAchievement(LEGEND);
			break;
		default:
			break;
		}
	}

	public static void UpdateAchievement(int p_achievement)
	{
		// The indexer throws KeyNotFoundException if initialisation has not run or the id is
		// outside 0 to 9. Already unlocked ids are ignored, so repeated thresholds do not
		// re-announce.
		if (!AchievementsList[p_achievement])
			UnlockAchievement(p_achievement);

	}

	private static void UnlockAchievement(int p_achievement)
	{	
		achievementTxt = StringsConstant.achievementText[p_achievement];
		currAchieveIcon = achieveIcons[p_achievement];
		AchievementsList[p_achievement] = true;
		// The server id uses id+1 while the local key uses id. For example, HUMBLE (6) is
		// submitted with suffix 7 and stored with suffix 6.
		if (NetworkHTTPInterface.isConnectedToServer)
			GameHall.GetInstance().submitAchievement(ACHIEVEMENT_ID+(p_achievement+1), new string[1]);

		PlayerPrefs.SetInt(ACHIEVEMENT_ID+p_achievement, UNLOCKED);
		PlayerPrefs.Save();

		// Stays true until other code resets it; it signals that achievementTxt and
		// currAchieveIcon hold a new unlock.
		isAchieveReady = true;  
	}

	public static bool IsAchievementUnlocked(int p_achievement)
	{
		return AchievementsList[p_achievement];
	}

	private static void SendAchievementsToDorritorBox()
	{
		if (NetworkHTTPInterface.isConnectedToServer)
		{
			for (int i=0; i<MAX_ACHIEVEMENT; ++i)
			{
				if (PlayerPrefs.GetInt(ACHIEVEMENT_ID+i, LOCKED) == UNLOCKED)
					GameHall.GetInstance().submitAchievement(ACHIEVEMENT_ID+(i+1), new string[1]);
			}

			// Set only when connected, so an offline start leaves NOT_SENT and the bulk submission
			// is retried at the next initialisation.
			PlayerPrefs.SetInt(ACHIEVE_SENT_ID, SENT);
		}
	}
}
