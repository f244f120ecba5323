// Stand-ins for the maker's online services and phone plugins, offline: leaderboard server, ads, game hall, push and e-mail.
using System;

/// <summary>The leaderboard server: offline, so its boards are empty and every status is '0'.</summary>
public class NetworkManager
{
    private static NetworkManager s_instance;
    private readonly MenueLib.AdManager m_adManager = new MenueLib.AdManager();

    public string leaderboardString = string.Empty;
    public string weeklyLeaderboardString = string.Empty;

    public static NetworkManager GetInstance()
    {
        if (s_instance == null)
            s_instance = new NetworkManager();
        return s_instance;
    }

    public void SetId(int p_gameId)
    {
    }

    public void RequestLeaderboards()
    {
    }

    public void RequestWeeklyLeaderboards()
    {
    }

    public void Login(string p_gameName)
    {
    }

    public void AddToLeaderboard(string p_name, string p_score)
    {
    }

    public string GetStatus(bool p_reset)
    {
        return new string('0', 16);
    }

    public MenueLib.AdManager GetAdManager()
    {
        return m_adManager;
    }
}

public static class NetworkHTTPInterface
{
    public static bool isConnectedToServer = false;
}

/// <summary>The game hall: prints what it would send or show.</summary>
public class GameHall
{
    private static GameHall s_instance;

    public static GameHall GetInstance()
    {
        if (s_instance == null)
            s_instance = new GameHall();
        return s_instance;
    }

    public static void setDebugLevel(int p_level)
    {
    }

    public static void setGameId(int p_gameId)
    {
    }

    public void submitScore(string p_score, string[] p_extras)
    {
        Console.WriteLine("GameHall submitScore " + p_score);
    }

    public void submitAchievement(string p_achievement, string[] p_extras)
    {
        Console.WriteLine("GameHall submitAchievement " + p_achievement);
    }

    public void showHall()
    {
        Console.WriteLine("GameHall showHall");
    }
}

/// <summary>The e-mail plugin: prints the mail the composer would open.</summary>
public static class EtceteraAndroid
{
    public static void showEmailComposer(string p_to, string p_subject, string p_body, bool p_isHtml)
    {
        Console.WriteLine("email composer to " + p_to + " subject " + p_subject + " body " + p_body);
    }
}

public static class SupportPopupsState
{
    public static bool isAppFirstLoad;
}

namespace MenueLib
{
    public class AdType
    {
        public enum AdPosition
        {
            MiddleRight
        }
    }

    /// <summary>The ad network: prints when ads are shown or hidden.</summary>
    public class AdManager
    {
        private AdType.AdPosition m_position;

        public void ChangeAdsPos(AdType.AdPosition p_position)
        {
            m_position = p_position;
        }

        public void DisplayAds()
        {
            Console.WriteLine("ads shown at " + m_position);
        }

        public void UndisplayAds()
        {
            Console.WriteLine("ads hidden");
        }
    }
}
