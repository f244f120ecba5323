/*
 * Drives whole play sessions through TheStart with scripted waits, clicks, back-key presses and
 * show commands, then searches the output and the array from TheStart.Shows, which these tests
 * index in the order of the script's show commands. The play, score and miss sequences come from
 * RoundJobTests, so changing them there moves every timing here. Tests that take a folder from
 * NewPrefsFolder pass it to several RunIn calls, so each call is a further launch over the same
 * stored data. This is how the high scores and the miss total are shown to outlast a launch.
 */
using Xunit;

/// <summary>After the round: name input, the kept high scores, game over, back keys and achievements in play.</summary>
public class AfterRoundJobTests
{
    /// <summary>
    /// Going by the final-score checks, one pass of Score adds one point and Miss adds none.
    /// </summary>
    private static readonly string[] ToPlay = RoundJobTests.ToPlay;
    private static readonly string[] Score = RoundJobTests.Score;
    private static readonly string[] Miss = RoundJobTests.Miss;

    [Fact]
    public void NameInputStepsLettersWithWrapMovesTheCursorInFiveBoxesAndKeepsTheSortedBoard()
    {
        string folder = TheStart.NewPrefsFolder();
        // A fresh folder keeps earlier runs' high scores out, and it is reused below so the board
        // can be read back at the next launch.
        string output = TheStart.RunIn(folder, [.. ToPlay, .. Score, "wait 34.5", "show",
            "click nameInputPopup/btnDown", "wait 0.5", "show", "click nameInputPopup/btnUp", "click nameInputPopup/btnUp", "wait 0.5", "show",
            "click nameInputPopup/btnRight", "click nameInputPopup/btnRight", "click nameInputPopup/btnRight", "click nameInputPopup/btnRight", "click nameInputPopup/btnRight",
            "click nameInputPopup/btnUp", "click nameInputPopup/btnLeft", "click nameInputPopup/btnLeft", "click nameInputPopup/btnLeft", "click nameInputPopup/btnLeft",
            "click nameInputPopup/btnLeft", "click nameInputPopup/btnUp", "click nameInputPopup/btnOk", "wait 0.1",
            "click gameOverPopup/btnRestart", "wait 4.5", .. Score, .. Score, "wait 32.7", "click nameInputPopup/btnCancel", "wait 0.1",
            "click gameOverPopup/btnHighScore", "wait 0.1", "show"]);
        string[] shows = TheStart.Shows(output);

        Assert.Contains("nameInputPopup/imgInput0 image underscore", shows[0]);
        Assert.Contains("nameInputPopup/imgInput0 image 9", shows[1]);
        Assert.Contains("nameInputPopup/imgInput0 image a", shows[2]);
        Assert.Contains("GameHall submitScore 1", TheStart.After(output, "click nameInputPopup/btnOk"));
        // The second round scores 2 and is cancelled at its name input, yet it is still submitted
        // and, going by the board, stored under AAAAA.
        Assert.Contains("GameHall submitScore 2", TheStart.After(output, "click nameInputPopup/btnCancel"));
        // Rows sort by score, so the later round's 2 ranks above the first round's 1. The third
        // row is still the empty marker.
        string board = "leaderBoardPopup/lblName0 label \"1.) AAAAA\"\nleaderBoardPopup/lblScore0 label \"2\"\n"
            + "leaderBoardPopup/lblName1 label \"2.) B___A\"\nleaderBoardPopup/lblScore1 label \"1\"\n"
            + "leaderBoardPopup/lblName2 label \"3.) -----\"";
        Assert.Contains(board, shows[3]);

        // A new launch in the same folder must show the same board from the menu.
        string next = TheStart.RunIn(folder, "wait 4", "click mainMenuUI/btnLeaderBoard", "wait 0.1", "show");

        Assert.Contains(board, TheStart.Shows(next)[0]);
    }

    [Fact]
    public void GameOverGoesToHighScoresAndBackRestartsWithScoreZeroOrGoesBackToTheMenu()
    {
        // OK on an untouched name input gives the AAAAA row of shows[1]. After Restart, the
        // 40-second wait lets the scoreless round end, so shows[4] reads a final score of 0.
        string output = TheStart.Run([.. ToPlay, .. Score, "wait 34.5", "click nameInputPopup/btnOk", "wait 0.1", "show",
            "click gameOverPopup/btnHighScore", "wait 0.1", "show", "click leaderBoardPopup/btnBackToMain", "wait 0.1", "show",
            "click gameOverPopup/btnRestart", "wait 0.5", "show", "wait 40", "show", "click gameOverPopup/btnBackToMain", "wait 0.1", "show"]);
        string[] shows = TheStart.Shows(output);

        Assert.Contains("gameOverPopup/lblFinalScore label \"Final Score|1\"", shows[0]);
        Assert.Contains("leaderBoardPopup/lblName0 label \"1.) AAAAA\"", shows[1]);
        // The leaderboard replaces the game-over popup rather than stacking on it, and shows[2]
        // checks that its back button brings game over back.
        Assert.DoesNotContain("gameOverPopup/", shows[1]);
        Assert.Contains("gameOverPopup/btnRestart", shows[2]);
        Assert.DoesNotContain("leaderBoardPopup/", shows[2]);
        Assert.DoesNotContain("gameOverPopup/", shows[3]);
        // Restart goes straight to a new countdown with the score label back at 0, not to the
        // menu.
        Assert.Contains("picture UiImgStarting countDown3", shows[3]);
        Assert.Contains("gamePlayUi/lblScore label \"0\"", shows[3]);
        Assert.Contains("gameOverPopup/lblFinalScore label \"Final Score|0\"", shows[4]);
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[5]);
        Assert.DoesNotContain("gamePlayUi/", shows[5]);
    }

    [Fact]
    public void TheBackKeyOnEachScreenDoesWhatTheGuiAndTheGameCoreRule()
    {
        // Escape is pressed on settings, feedback and the leaderboard, then right after Play, then
        // on the pause popup's back-to-main step. After that it is pressed at the end-of-round
        // score popup, on the name input, on the leaderboard over game over, and finally on game
        // over itself.
        string output = TheStart.Run(["wait 4",
            "click mainMenuUI/btnSettings", "wait 0.1", "key escape", "wait 0.1", "show",
            "click mainMenuUI/btnFeedback", "wait 0.1", "key escape", "wait 0.1", "show",
            "click mainMenuUI/btnLeaderBoard", "wait 0.1", "key escape", "wait 0.1", "show",
            "click mainMenuUI/btnPlay", "wait 0.1", "key escape", "wait 0.5", "show",
            "wait 4", "key escape", "wait 0.1", "click gamePausePopup/btnBackToMain", "wait 0.1", "key escape", "wait 0.1", "show", "wait 1", "show",
            "click gamePausePopup/btnResume", "wait 0.1", .. Score, "wait 31.5", "key escape", "wait 0.1", "show",
            "wait 3", "key escape", "wait 0.1", "show",
            "click gameOverPopup/btnHighScore", "wait 0.1", "key escape", "wait 0.1", "show", "key escape", "wait 0.1", "show"]);
        string[] shows = TheStart.Shows(output);

        // Searched from the first "> show" to the end, so none of these popups may appear anywhere
        // later, not just in the next snapshot.
        foreach (string popup in new[] { "settingsPopup/", "sendFeedbackPopup/", "leaderBoardPopup/" })
            Assert.DoesNotContain(popup, output.Substring(output.IndexOf("> show")));
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[2]);
        // Escape right after Play dismisses the tutorial and the countdown runs, as shows[3],
        // taken half a second later, sees.
        Assert.DoesNotContain("tutorialPopup/", shows[3]);
        Assert.Contains("picture UiImgStarting countDown3", shows[3]);
        // After the pause popup's back-to-main button, escape must leave the pause popup up with
        // no exit popup. A second later, shows[5] is still paused.
        Assert.Contains("gamePausePopup/btnResume", shows[4]);
        Assert.DoesNotContain("exitGamePopup/", shows[4]);
        Assert.Contains("gamePausePopup/btnResume", shows[5]);
        // Escape during the end-of-round score popup does not skip it: shows[6] still has the
        // final score of 1.
        Assert.Contains("showScorePopup/lblFinalScore label \"Final Score|1\"", shows[6]);
        Assert.Contains("GameHall submitScore 1", TheStart.After(output, "wait 3"));
        Assert.Contains("gameOverPopup/btnRestart", shows[7]);
        // Escape on the name input leaves game over up without the name popup, and the round's
        // single point is still submitted.
        Assert.DoesNotContain("nameInputPopup/", shows[7]);
        Assert.Contains("gameOverPopup/btnRestart", shows[8]);
        Assert.DoesNotContain("leaderBoardPopup/", shows[8]);
        // Escape on the leaderboard returns to game over (shows[8]), and escape on game over
        // returns to the main menu (shows[9]).
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[9]);
        Assert.DoesNotContain("gameOverPopup/", shows[9]);
    }

    [Fact]
    public void TheTenthMissInAllUnlocksHumbleWithItsBannerAndKeepsItsIcon()
    {
        string folder = TheStart.NewPrefsFolder();
        // First launch: three misses, a restart through the pause popup, then two more, for 5 in
        // all across the restart.
        TheStart.RunIn(folder, [.. ToPlay, .. Miss, .. Miss, .. Miss, "key escape", "wait 0.1", "click gamePausePopup/btnRestart", "wait 4.5", .. Miss, .. Miss]);
        // Second launch: four more misses bring the total to 9, so shows[0] has no banner. The
        // fifth makes 10, and shows[1] has the banner and icon 6.
        string output = TheStart.RunIn(folder, [.. ToPlay, .. Miss, .. Miss, .. Miss, .. Miss, "show", .. Miss, "show"]);
        string[] shows = TheStart.Shows(output);

        Assert.Contains("gamePlayUi/achieveTxt label \"\"", shows[0]);
        Assert.Contains("gamePlayUi/achieveTxt label \"Achievement Unlocked|Humble!\"", shows[1]);
        Assert.Contains("gamePlayUi/achieveIcon image achieveIcon6", shows[1]);

        // This is the folder's third launch, so the extra-apps popup is closed first. The
        // achievements' second page then holds achievement 6 unlocked beside 7, still locked.
        string next = TheStart.RunIn(folder, "wait 4", "click moreAppPopup/btnNo", "wait 0.1", "click mainMenuUI/btnAchievement", "wait 0.1", "click AchievementsUi/btnNextSet", "wait 0.1", "show");

        Assert.Contains("AchievementsUi/achieve6 image achieveIcon6\n", TheStart.Shows(next)[0]);
        Assert.Contains("AchievementsUi/achieve7 image achieveIconLock7\n", TheStart.Shows(next)[0]);
    }
}
