/*
 * Drives the built game through TheStart as a child process on scripted commands (wait, click,
 * press/move/release, key, background, show) and checks the printed UI state and audio cues. Each
 * test builds a command array, often from the shared ToPlay, Score and Miss sequences.
 * TheStart.Shows then cuts the output into one block per show command, so assertions index those
 * blocks in command order. After limits a check to what follows one command's echo, and Time reads
 * the clock label out of a block.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Playing a round: countdown, shooting through the stand-in physics, pause and the round's end.</summary>
public class RoundJobTests
{
    /// <summary>From launch through the tutorial into play: the round's clock starts at about 8.2 s.</summary>
    public static readonly string[] ToPlay = { "wait 4", "click mainMenuUI/btnPlay", "wait 0.1", "click tutorialPopup/btnExit", "wait 4.5" };
    /// <summary>
    /// A vertical drag from (160,77) down to (160,277), then a 1.6 s wait; the tests count it as
    /// one basket.
    /// </summary>
    public static readonly string[] Score = { "press 160 77", "move 160 277", "release", "wait 1.6" };
    /// <summary>
    /// The same drag ending 100 units further right; the tests count it as a miss.
    /// </summary>
    public static readonly string[] Miss = { "press 160 77", "move 260 277", "release", "wait 1.6" };

    [Fact]
    public void TutorialToggleThenExitStartsTheCountdownAndAThirtySecondRound()
    {
        // The blocks are, in order: tutorial shown, toggle clicked, then 0.5, 1.5, 2.5 and 3.5 s
        // after exit, 5 s after exit, and 28.5 s after that.
        string output = TheStart.Run("wait 4", "click mainMenuUI/btnPlay", "wait 0.1", "show", "click tutorialPopup/btnToggleTutorial", "wait 0.1", "show",
            "click tutorialPopup/btnExit", "wait 0.5", "show", "wait 1", "show", "wait 1", "show", "wait 1", "show", "wait 1.5", "show", "wait 28.5", "show");
        string[] shows = TheStart.Shows(output);

        Assert.Contains("tutorialPopup/btnToggleTutorial button box_check\n", shows[0]);
        Assert.Contains("tutorialPopup/btnToggleTutorial button box_blank\n", shows[1]);
        // Countdown image i appears in block 5 - i: countDown3 in block 2 (0.5 s after exit) down
        // to countDown0 in block 5, one second apart.
        for (int i = 3; i >= 0; i--)
            Assert.Contains("picture UiImgStarting countDown" + i, shows[5 - i]);
        // Searching only after the exit click ties the first countdown cue to leaving the
        // tutorial.
        Assert.Contains("audio PlayOneShot countDown3", TheStart.After(output, "click tutorialPopup/btnExit"));
        Assert.Contains("audio PlayOneShot countDown1", output);
        Assert.Contains("audio PlayOneShot go", output);
        Assert.DoesNotContain("UiImgStarting", shows[6]);
        Assert.Contains("gamePlayUi/lblTime label \"30\"", shows[6]);
        Assert.Contains("gamePlayUi/btnPause button -\n", shows[6]);
        Assert.Contains("gamePlayUi/lblTime label \"1\"", shows[7]);
        // With one second left, the pause button is shown disabled.
        Assert.Contains("gamePlayUi/btnPause button - (disabled)", shows[7]);
        // Every warning cue, from ten seconds down to the last second, plays within the final 28.5
        // s wait.
        foreach (string cue in new[] { "10 secs", "last5", "last4", "last3", "last2", "last1" })
            Assert.Contains("audio PlayOneShot " + cue, TheStart.After(output, "wait 28.5"));
    }

    [Fact]
    public void WithTheTutorialOffPlayGoesStraightToTheCountdown()
    {
        // Both runs share one prefs folder, so the toggle unchecked in the first run is still off
        // when the second run launches.
        string folder = TheStart.NewPrefsFolder();
        TheStart.RunIn(folder, "wait 4", "click mainMenuUI/btnPlay", "wait 0.1", "click tutorialPopup/btnToggleTutorial");
        // Block 0 is taken right after Play, and block 1 half a second later, when countDown3 is
        // expected.
        string output = TheStart.RunIn(folder, "wait 4", "click mainMenuUI/btnPlay", "wait 0.1", "show", "wait 0.5", "show");

        Assert.DoesNotContain("tutorialPopup/", output);
        Assert.Contains("picture UiImgStarting countDown3", TheStart.Shows(output)[1]);
        Assert.Contains("audio PlayOneShot countDown3", output);
    }

    [Fact]
    public void ThreeBasketsInARowScoreWithNiceShotThenKeepItUpAndThreeSecondsAndAMissBreaksTheStreak()
    {
        // Blocks: 0 to 2 follow the first three baskets, 3 comes 1 s later, 4 follows the miss,
        // and 5 follows a four-second press at (40,400) and then a basket.
        string output = TheStart.Run([.. ToPlay, .. Score, "show", .. Score, "show", .. Score, "show", "wait 1", "show", .. Miss, "show",
            "press 40 400", "wait 4", "release", .. Score, "show"]);
        string[] shows = TheStart.Shows(output);

        Assert.Contains("gamePlayUi/lblScore label \"1\"", shows[0]);
        Assert.Contains("gamePlayUi/slidingTextEffect image niceShot", shows[0]);
        Assert.Contains("audio PlayOneShot niceshotvoice", output);
        Assert.Contains("audio PlayOneShot net", output);
        Assert.Contains("gamePlayUi/lblScore label \"3\"", shows[2]);
        Assert.Contains("gamePlayUi/slidingTextEffect image keepItUp", shows[2]);
        Assert.Contains("gamePlayUi/timeExtendEffect image +3s", shows[2]);
        Assert.Contains("audio PlayOneShot keep it up", output);
        // 2.7 s after the second basket the clock has lost less than a second: three were added.
        Assert.True(Time(shows[3]) >= Time(shows[1]) - 1);
        Assert.Contains("gamePlayUi/lblScore label \"3\"", shows[4]);
        // The miss feedback may be either image, so the check accepts both.
        Assert.Matches("slidingTextEffect image (miss|ohNo)", shows[4]);
        // The drag ending at x 260 belongs only to the Miss sequence, so the cue must come after
        // it.
        Assert.Matches("audio PlayOneShot (miss|oh no)", TheStart.After(output, "move 260 277"));
        // A long press that grabs no ball leaves the next throw its full lift.
        Assert.Contains("gamePlayUi/lblScore label \"4\"", shows[5]);
    }

    [Fact]
    public void EighteenBasketsInARowBringNiceStreakAndTenSecondsAtTheNinthWannabeAtTheTenthAndOnARollAndTwentySecondsAtTheEighteenth()
    {
        // ToPlay plus eighteen baskets, with a show after the 9th, 10th and 18th, and a last show
        // one second after the 18th.
        List<string> commands = new List<string>(ToPlay);
        for (int basket = 1; basket <= 18; basket++)
        {
            commands.AddRange(Score);
            if (basket == 9 || basket == 10 || basket == 18)
                commands.Add("show");
        }
        string[] shows = TheStart.Shows(TheStart.Run([.. commands, "wait 1", "show"]));

        Assert.Contains("gamePlayUi/lblScore label \"9\"", shows[0]);
        Assert.Contains("gamePlayUi/slidingTextEffect image niceStreak", shows[0]);
        Assert.Contains("gamePlayUi/timeExtendEffect image +10s", shows[0]);
        Assert.Contains("gamePlayUi/achieveTxt label \"Achievement Unlocked|Wannabe!\"", shows[1]);
        // The achievement label is absent after the ninth basket and present after the tenth.
        Assert.DoesNotContain("Wannabe", shows[0]);
        Assert.Contains("gamePlayUi/lblScore label \"18\"", shows[2]);
        Assert.Contains("gamePlayUi/slidingTextEffect image onARoll", shows[2]);
        Assert.Contains("gamePlayUi/timeExtendEffect image +20s", shows[2]);
        // 31.6 s after the clock read 30 the round would be over, but 3 + 10 + 20 s were added.
        Assert.Equal(32, Time(shows[3]));
    }

    private static int Time(string p_show)
    {
        // If no clock label is in the block, the group is empty and int.Parse throws, which fails
        // the test.
        return int.Parse(System.Text.RegularExpressions.Regex.Match(p_show, "lblTime label \"(\\d+)\"").Groups[1].Value);
    }

    [Fact]
    public void PauseByButtonBackKeyOrBackgroundStopsTheClockUntilResumeRestartOrBackToMain()
    {
        // Blocks: 0 paused, 1 two seconds later, 2 resumed and scored, 3 escape, 4 escape again, 5
        // background, 6 restart, 7 one second into the new countdown, 8 back-to-main confirm, 9
        // after No, 10 after Yes.
        string output = TheStart.Run([.. ToPlay, "wait 1", "click gamePlayUi/btnPause", "wait 0.1", "show", "wait 2", "show",
            "click gamePausePopup/btnResume", "wait 0.1", .. Score, "show",
            "key escape", "wait 0.1", "show", "key escape", "wait 0.1", "show", "background", "wait 0.1", "show",
            "click gamePausePopup/btnRestart", "wait 0.1", "show", "wait 1", "show", "wait 3.5",
            "key escape", "wait 0.1", "click gamePausePopup/btnBackToMain", "wait 0.1", "show",
            "click exitGamePopup/btnNo", "wait 0.1", "show", "click gamePausePopup/btnBackToMain", "wait 0.1", "click exitGamePopup/btnYes", "wait 0.1", "show"]);
        string[] shows = TheStart.Shows(output);

        Assert.Contains("gamePausePopup/btnResume", shows[0]);
        // Equal readings 2 s apart show the paused clock does not move.
        Assert.Equal(Time(shows[0]), Time(shows[1]));
        Assert.Contains("gamePlayUi/lblScore label \"1\"", shows[2]);
        Assert.DoesNotContain("gamePausePopup/", shows[2]);
        Assert.Contains("gamePausePopup/btnResume", shows[3]);
        // A second escape closes the pause popup again.
        Assert.DoesNotContain("gamePausePopup/", shows[4]);
        Assert.Contains("gamePausePopup/btnResume", shows[5]);
        Assert.DoesNotContain("gamePausePopup/", shows[6]);
        // Restart clears the score back to zero.
        Assert.Contains("gamePlayUi/lblScore label \"0\"", shows[6]);
        Assert.Contains("picture UiImgStarting countDown", shows[7]);
        Assert.Contains("exitGamePopup/btnYes", shows[8]);
        // The confirm popup replaces the pause popup, and No brings the pause popup back.
        Assert.DoesNotContain("gamePausePopup/", shows[8]);
        Assert.Contains("gamePausePopup/btnResume", shows[9]);
        Assert.DoesNotContain("exitGamePopup/", shows[9]);
        Assert.Contains("mainMenuUI/btnPlay button -\n", shows[10]);
        // Confirming the exit restarts the menu music.
        Assert.Contains("audio Play arcade bball menu", TheStart.After(output, "click exitGamePopup/btnYes"));
    }

    [Fact]
    public void TimesUpShowsTheScoreThenNameInputForANewHighScoreElseGameOver()
    {
        // One basket, then 28.3 s, ends the round. Times-up comes first, then the final score 3 s
        // later, then name input 3 s after that.
        string scored = TheStart.Run([.. ToPlay, .. Score, "wait 28.3", "show", "wait 3", "show", "wait 3", "show"]);
        string[] shows = TheStart.Shows(scored);

        Assert.Contains("audio PlayOneShot buzzer", scored);
        Assert.Contains("picture UiTimesUp", shows[0]);
        Assert.Contains("showScorePopup/lblFinalScore label \"Final Score|1\"", shows[1]);
        Assert.Contains("nameInputPopup/btnOk", shows[2]);
        Assert.DoesNotContain("showScorePopup/", shows[2]);

        // A round with no basket: its blocks are taken 32.9 and 35.9 s after the clock started.
        string none = TheStart.Run([.. ToPlay, "wait 29.9", "wait 3", "show", "wait 3", "show"]);

        Assert.Contains("showScorePopup/lblFinalScore label \"Final Score|0\"", TheStart.Shows(none)[0]);
        // A zero score leads to game over, and the name input popup never appears.
        Assert.Contains("gameOverPopup/lblFinalScore label \"Final Score|0\"", TheStart.Shows(none)[1]);
        Assert.DoesNotContain("nameInputPopup/", none);
    }
}
