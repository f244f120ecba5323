using UnityEngine;

public static class StringsConstant 
{
    //FONTS
    public const string SCOREBOARD_FONT_NAME = "lcdfont";
    public const string DEFAULT_FONT = "defaultFont";
    public const string LEADERBOARD_FONT = "Leaderboard";
    public const string FINALSCORE_FONT = "finalScore";

    //TITLE TEXTURE
    public static Texture2D IMG_TITLE_TEXTURE;

    public static string[] achievementText = null;
    public static string[] achievementDesc;

    public static string achievementUnlockText;

    public static string STR_GAME_TITLE;

    public static string STR_FEEDBACK;

    public static string STR_RATEAPP_TITLE;

    public static string STR_RATEAPP_TXT;

    public static string STR_MOREAPP_TITLE;

    public static string STR_MOREAPP_TXT;

    public static string STR_FINALSCORE;

    /// <summary>
    /// Only the listed language codes have their own title image; any other code falls back to the
    /// EN image, so a new language needs both an asset and an entry in this list.
    /// </summary>
    private static void InitTitleTexture()
    {
        string _language = Game.GetLocalizationManager().GetLanguage();
        if (    _language == "AR" ||
                _language == "EL" ||
                _language == "EN" ||
                _language == "HE" ||
                _language == "IW" ||
                _language == "HI" ||
                _language == "JA" ||
                _language == "KO" ||
                _language == "RU" ||
                _language == "TH" ||
                _language == "ZH_CN" || 
                _language == "ZH_TW")
                IMG_TITLE_TEXTURE = (Texture2D)Resources.Load("textures/Title_trans/Title_Main_"+ _language);
        else
                IMG_TITLE_TEXTURE = (Texture2D)Resources.Load("textures/Title_trans/Title_Main_EN");
    }

    /// <summary>
    /// Must run after the localization manager has a language set; the title image and every string
    /// depend on it. Call again after a language change to refresh them.
    /// </summary>
    public static void InitializeStrings()
    {
        InitAchievementText();
        InitTitleTexture();

        // Each number is a string id in the localization table; ids 0..6 cover these menu texts, 8
        // the unlock text and 9..28 the achievements.
        STR_FEEDBACK = Game.GetLocalizationManager().GetString(1);
        STR_RATEAPP_TITLE = Game.GetLocalizationManager().GetString(5);
        STR_RATEAPP_TXT = Game.GetLocalizationManager().GetString(6);
        STR_MOREAPP_TITLE = Game.GetLocalizationManager().GetString(3);
        STR_MOREAPP_TXT = Game.GetLocalizationManager().GetString(4);
        STR_FINALSCORE = Game.GetLocalizationManager().GetString(0);
    }
    
    private static void InitAchievementText()
    {
        // Fills exactly ten entries, so Achievements.MAX_ACHIEVEMENT must be at least 10 or the
        // writes below throw. Titles use ids 9..18 and descriptions ids 19..28 at matching
        // indices.
        achievementText = new string[Achievements.MAX_ACHIEVEMENT];
        achievementText[0] = Game.GetLocalizationManager().GetString(9);
        achievementText[1] = Game.GetLocalizationManager().GetString(10);
        achievementText[2] = Game.GetLocalizationManager().GetString(11);
        achievementText[3] = Game.GetLocalizationManager().GetString(12);
        achievementText[4] = Game.GetLocalizationManager().GetString(13);
        achievementText[5] = Game.GetLocalizationManager().GetString(14);
        achievementText[6] = Game.GetLocalizationManager().GetString(15);
        achievementText[7] = Game.GetLocalizationManager().GetString(16);
        achievementText[8] = Game.GetLocalizationManager().GetString(17);
        achievementText[9] = Game.GetLocalizationManager().GetString(18);

        achievementDesc = new string[Achievements.MAX_ACHIEVEMENT];
        achievementDesc[0] = Game.GetLocalizationManager().GetString(19);
        achievementDesc[1] = Game.GetLocalizationManager().GetString(20);
        achievementDesc[2] = Game.GetLocalizationManager().GetString(21);
        achievementDesc[3] = Game.GetLocalizationManager().GetString(22);
        achievementDesc[4] = Game.GetLocalizationManager().GetString(23);
        achievementDesc[5] = Game.GetLocalizationManager().GetString(24);
        achievementDesc[6] = Game.GetLocalizationManager().GetString(25);
        achievementDesc[7] = Game.GetLocalizationManager().GetString(26);
        achievementDesc[8] = Game.GetLocalizationManager().GetString(27);
        achievementDesc[9] = Game.GetLocalizationManager().GetString(28);

        achievementUnlockText = Game.GetLocalizationManager().GetString(8);
    }
}
