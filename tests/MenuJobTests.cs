/*
 * Launches the game through TheStart with short scripts and checks the splash, the menu's popups,
 * the settings and the outgoing requests in the output and its show snapshots. Most tests act from
 * the menu after a four-second wait, which the first test ties to the splash ending at three
 * seconds. Tests that count launches or keep settings reuse one folder from NewPrefsFolder across
 * RunIn calls, so each call is one more launch against the same stored values.
 */
using Xunit;

/// <summary>The launch and the main menu's jobs, run through the start.</summary>
public class MenuJobTests
{
    [Fact]
    public void LaunchShowsTheSplashThenAtThreeSecondsTheMainMenuWithItsTitleAndMusic()
    {
        // The first show is at 1 second, inside the splash. The second is at 4 seconds, past the
        // three-second switch to the menu.
        string output = TheStart.Run("wait 1", "show", "wait 3", "show");
        string[] shows = TheStart.Shows(output);

        Assert.Contains("picture DORRITOR Splash Animation dorritor100", shows[0]);
        Assert.DoesNotContain("mainMenuUI/", shows[0]);
        Assert.DoesNotContain("DORRITOR", shows[1]);
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[1]);
        Assert.Contains("mainMenuUI/imgTitle image Title_Main_EN", shows[1]);
        // Checked only after the three-second wait, so the menu music must start once the menu is
        // up.
        Assert.Contains("audio Play arcade bball menu", TheStart.After(output, "wait 3"));
    }

    [Fact]
    public void TheThirdLaunchOffersMoreAppsAndEveryFifthAsksForARatingUntilRated()
    {
        string folder = TheStart.NewPrefsFolder();
        // Sized 16 so that launches[i] holds launch number i; index 0 is never filled.
        string[] launches = new string[16];
        for (int i = 1; i <= 15; i++)
        {
            // Launch 3 accepts the extra-apps offer, launch 5 declines the rating and launch 10
            // accepts it. Every other launch just waits.
            string answer = i == 3 ? "click moreAppPopup/btnYes" : i == 5 ? "click rateAppPopup/btnNo" : i == 10 ? "click rateAppPopup/btnYes" : "wait 0.1";
            launches[i] = TheStart.RunIn(folder, "wait 4", "show", answer, "wait 0.1", "show");
        }

        Assert.Contains("moreAppPopup/lblTitle label \"Free Apps\"", TheStart.Shows(launches[3])[0]);
        Assert.Contains("OpenURL http://moreapps.example/pogi/ako2.php?pname=Start", launches[3]);
        Assert.DoesNotContain("moreAppPopup/", TheStart.Shows(launches[3])[1]);
        Assert.Contains("rateAppPopup/lblTitle label \"Rate This App\"", TheStart.Shows(launches[5])[0]);
        Assert.DoesNotContain("rateAppPopup/", TheStart.Shows(launches[5])[1]);
        Assert.DoesNotContain("OpenURL", launches[5]);
        // Declining at launch 5 does not stop the asking, so launch 10, the next multiple of five,
        // asks again.
        Assert.Contains("rateAppPopup/", TheStart.Shows(launches[10])[0]);
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=Start", launches[10]);
        Assert.DoesNotContain("rateAppPopup/", TheStart.Shows(launches[10])[1]);
        // Launch 15 is a multiple of five but gets nothing, because the app was rated at launch
        // 10. Launches 6 and 9 show that the extra-apps offer is not repeated every third launch.
        foreach (int i in new[] { 1, 2, 4, 6, 9, 15 })
            Assert.DoesNotContain("Popup/", launches[i]);
    }

    [Fact]
    public void MoreAppsNoClosesThePopupWithoutOpeningTheStore()
    {
        string folder = TheStart.NewPrefsFolder();
        // Two one-second launches count as launches one and two, so the next run is the third and
        // brings the extra-apps offer.
        TheStart.RunIn(folder, "wait 1");
        TheStart.RunIn(folder, "wait 1");
        string output = TheStart.RunIn(folder, "wait 4", "click moreAppPopup/btnNo", "wait 0.1", "show");

        Assert.DoesNotContain("moreAppPopup/", TheStart.Shows(output)[0]);
        Assert.Contains("mainMenuUI/btnPlay button -\n", TheStart.Shows(output)[0]);
        // Checked over the whole output, so No must open nothing at all.
        Assert.DoesNotContain("OpenURL", output);
    }

    [Fact]
    public void ExitPopupOpensByButtonOrBackKeyNoClosesItAndYesQuits()
    {
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnExit", "wait 0.1", "show",
            "click exitPopup/btnNo", "wait 0.1", "show", "key escape", "wait 0.1", "show",
            "click exitPopup/btnYes", "wait 1", "show");
        string[] shows = TheStart.Shows(output);

        Assert.Contains("exitPopup/btnYes", shows[0]);
        Assert.DoesNotContain("exitPopup/", shows[1]);
        // The back key on the menu opens the same exit popup as the button.
        Assert.Contains("exitPopup/btnYes", shows[2]);
        // Only three snapshots are expected: the show after Yes must produce none, because the
        // game has quit.
        Assert.Equal(3, shows.Length);
        Assert.Contains("Application.Quit", TheStart.After(output, "click exitPopup/btnYes"));
    }

    [Fact]
    public void SettingsFlipTheirCheckboxesAndStoredValuesUntilTheNextLaunch()
    {
        string folder = TheStart.NewPrefsFolder();
        // The tutorial box is clicked after sound effects are turned off, so its click sound is
        // expected at volume 0.
        string output = TheStart.RunIn(folder, "wait 4", "click mainMenuUI/btnSettings", "wait 0.1", "show",
            "click settingsPopup/btnBgm", "click settingsPopup/btnSfx", "click settingsPopup/btnToggleTutorial", "wait 0.1", "show");
        string[] shows = TheStart.Shows(output);

        foreach (string box in new[] { "btnBgm", "btnSfx", "btnToggleTutorial" })
        {
            // On a fresh folder every box starts checked, and one click leaves it blank.
            Assert.Contains("settingsPopup/" + box + " button box_check\n", shows[0]);
            Assert.Contains("settingsPopup/" + box + " button box_blank\n", shows[1]);
        }
        Assert.Contains("audio PlayOneShot buttonClick volume 0", TheStart.After(output, "click settingsPopup/btnToggleTutorial"));

        // The second launch in the same folder must read all three values back.
        string next = TheStart.RunIn(folder, "wait 4", "click mainMenuUI/btnSettings", "wait 0.1", "show", "click settingsPopup/btnSfx", "wait 0.1", "show");

        foreach (string box in new[] { "btnBgm", "btnSfx", "btnToggleTutorial" })
            Assert.Contains("settingsPopup/" + box + " button box_blank\n", TheStart.Shows(next)[0]);
        // Music turned off survives the launch: the menu track starts at volume 0.
        Assert.Contains("audio Play arcade bball menu volume 0", next);
        Assert.Contains("audio PlayOneShot buttonClick volume 0", TheStart.After(next, "click mainMenuUI/btnSettings"));
        // Clicking sound effects again checks its box.
        Assert.Contains("settingsPopup/btnSfx button box_check\n", TheStart.Shows(next)[1]);
    }

    [Fact]
    public void FeedbackSendsMailAndExitCloses()
    {
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnFeedback", "wait 0.1", "show",
            "click sendFeedbackPopup/btnSend", "wait 0.1", "show", "click sendFeedbackPopup/btnExit", "wait 0.1", "show");
        string[] shows = TheStart.Shows(output);

        // Send opens the mail composer but leaves the popup open (shows[1]); only Exit closes it.
        Assert.Contains("sendFeedbackPopup/feedbackTxt label \"Enjoying the game?", shows[0]);
        Assert.Contains("email composer to feedback@studio.example subject Arcade Basketball", output);
        Assert.Contains("sendFeedbackPopup/", shows[1]);
        Assert.DoesNotContain("sendFeedbackPopup/", shows[2]);
    }

    [Fact]
    public void MoreGamesOpensTheStoreAndDorritorBoxTheGameHall()
    {
        // The two clicks come back to back, and each request is searched for after its own click
        // command.
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnMoreGames", "click mainMenuUI/btnDorritorBox");

        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", TheStart.After(output, "click mainMenuUI/btnMoreGames"));
        Assert.Contains("GameHall showHall", TheStart.After(output, "click mainMenuUI/btnDorritorBox"));
    }

    [Fact]
    public void AchievementsShowTwoPagesOfNamesGoalsAndLocksAndGoBackToTheMenu()
    {
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnAchievement", "wait 0.1", "show",
            "click AchievementsUi/btnNextSet", "wait 0.1", "show", "click AchievementsUi/btnPrevSet", "wait 0.1", "show",
            "click AchievementsUi/btnBackToMain", "wait 0.1", "show", "click mainMenuUI/btnAchievement", "wait 0.1", "key escape", "wait 0.1", "show");
        string[] shows = TheStart.Shows(output);

        // Page one shows achievements 0 to 4, locked, with their names and goals, and icon 5 stays
        // hidden. Page two shows 5 to 9 and hides icon 0.
        Assert.Contains("AchievementsUi/achieve0 image achieveIconLock0\n", shows[0]);
        Assert.Contains("AchievementsUi/achieveLbl0 label \"Wannabe\"\n", shows[0]);
        Assert.Contains("AchievementsUi/achieveDesc4 label \"Score 50 in a row\"\n", shows[0]);
        Assert.Contains("AchievementsUi/achieve5 image - (hidden)", shows[0]);
        Assert.Contains("AchievementsUi/achieveLbl9 label \"Desperate\"\n", shows[1]);
        Assert.Contains("AchievementsUi/achieveDesc6 label \"Miss 10 shots in all\"\n", shows[1]);
        Assert.Contains("AchievementsUi/achieve9 image achieveIconLock9\n", shows[1]);
        Assert.Contains("AchievementsUi/achieve0 image achieveIconLock0 (hidden)", shows[1]);
        Assert.Contains("AchievementsUi/achieve0 image achieveIconLock0\n", shows[2]);
        // Both the back button and the back key must leave the achievements screen for the main
        // menu.
        foreach (string menu in new[] { shows[3], shows[4] })
        {
            Assert.DoesNotContain("AchievementsUi/", menu);
            Assert.Contains("mainMenuUI/btnPlay button -\n", menu);
        }
    }

    [Fact]
    public void LeaderboardFromTheMenuShowsTenEmptyRowsAndBackClosesIt()
    {
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnLeaderBoard", "wait 0.1", "show",
            "click leaderBoardPopup/btnBackToMain", "wait 0.1", "show");
        string[] shows = TheStart.Shows(output);

        // Each of the ten rows, numbered from 1, shows the empty name marker with -- as its score.
        for (int i = 0; i < 10; i++)
        {
            Assert.Contains("leaderBoardPopup/lblName" + i + " label \"" + (i + 1) + ".) -----\"", shows[0]);
            Assert.Contains("leaderBoardPopup/lblScore" + i + " label \"--\"", shows[0]);
        }
        Assert.DoesNotContain("leaderBoardPopup/", shows[1]);
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[1]);
    }
}
