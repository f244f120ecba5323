/*
 * Holds the game's font names and localized texts in static fields for other code to read.
 * InitializeStrings fills them from the localization manager: achievement titles and descriptions,
 * the unlock text, the title image for the current language and the feedback, rating, more-apps
 * and final score texts. Until it runs these fields stay null, and calling it again reloads them
 * for whatever language is active at that moment.
 */
using UnityEngine;

public static class StringsConstant 
{
    //FONTS
    public const string SCOREBOARD_FONT_NAME = "lcdfont";
    /// <summary>
    /// Font names are kept as plain strings; nothing in this class loads the fonts.
    /// </summary>
    public const string DEFAULT_FONT = "defaultFont";
    public const string LEADERBOARD_FONT = "Leaderboard";
    public const string FINALSCORE_FONT = "finalScore";

    //TITLE TEXTURE
    public static Texture2D IMG_TITLE_TEXTURE;

    /// <summary>
    /// Both arrays get Achievements.MAX_ACHIEVEMENT slots indexed by achievement number;
    /// InitAchievementText replaces them with new arrays on each call.
    /// </summary>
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
    /// The code must match one of the twelve listed values exactly, including case; any other code,
    /// such as a lowercase en, loads the EN image. The path is the code appended to Title_Main_, so
    /// JA loads textures/Title_trans/Title_Main_JA.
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

    public static void InitializeStrings()
    {
        // Both helpers ask Game.GetLocalizationManager for the language at call time, so they
        // follow the language active when InitializeStrings runs.
        InitAchievementText();
        InitTitleTexture();

        // Each string is read once and cached, so a later language change only shows after another
        // InitializeStrings call.
        STR_FEEDBACK = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.msg_feedback);
        STR_RATEAPP_TITLE = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.TTL_RATE);
        STR_RATEAPP_TXT = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.TXT_RATE);
        STR_MOREAPP_TITLE = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.TTL_FREEAPP);
        STR_MOREAPP_TXT = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.TXT_FREEAPP);
        STR_FINALSCORE = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.msg_finalscore);
    }
    
    private static void InitAchievementText()
    {
        // Fills exactly ten entries, so Achievements.MAX_ACHIEVEMENT must be at least 10 or the
        // writes below throw.
        achievementText = new string[Achievements.MAX_ACHIEVEMENT];
        achievementText[0] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_0);
        achievementText[1] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_1);
        achievementText[2] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_2);
        achievementText[3] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_3);
        achievementText[4] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_4);
        achievementText[5] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_5);
        achievementText[6] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_6);
        achievementText[7] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_7);
        achievementText[8] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_8);
        achievementText[9] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_9);

        // Descriptions share indexes with achievementText, so entry i of each array belongs to the
        // same achievement.
        achievementDesc = new string[Achievements.MAX_ACHIEVEMENT];
        achievementDesc[0] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_0);
        achievementDesc[1] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_1);
        achievementDesc[2] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_2);
        achievementDesc[3] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_3);
        achievementDesc[4] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_4);
        achievementDesc[5] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_5);
        achievementDesc[6] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_6);
        achievementDesc[7] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_7);
        achievementDesc[8] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_8);
        achievementDesc[9] = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_DESC_9);

        // A single shared unlock message, not tied to any achievement index.
        achievementUnlockText = Game.GetLocalizationManager().GetString(_ILocalizedResource_Impl.ACHIEVEMENT_UNLOCK);
    }
}
