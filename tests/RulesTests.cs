/*
 * Checks game rules by calling the game's classes in the test process: name building, the
 * countdown timer, the high-score table, achievement resending, the strings file and streak cues.
 * Lifecycle methods are called through Engine.Send, frames advance with Engine.RunFrame, and
 * Time.deltaTime is set directly. Since statics are shared, the achievement test restores the
 * console writer, the connected flag and the list in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game checked on its classes directly. They share one process and so the game's
/// statics: the streak test alone loads a scene.
/// </summary>
public class RulesTests
{
    [Fact]
    public void NameInputBuildsTheNameFromLetterIndicesAndTurnsFiveBlanksIntoAAAAA()
    {
        NameInput nameInput = new NameInput();

        // Index 1 gives A, 26 gives Z, 0 gives the underscore, and 27 and 36 give 0 and 9.
        Assert.Equal("AZ_09", nameInput.GetInputName(new[] { 1, 26, 0, 27, 36 }));
        // A name made only of index 0 is replaced by AAAAA.
        Assert.Equal("AAAAA", nameInput.GetInputName(new[] { 0, 0, 0, 0, 0 }));
    }

    [Fact]
    public void TheTimerCountsDownInWholeSecondsTakesAddedTimeAndEndsOneStepAfterZero()
    {
        TimerHandler timer = new TimerHandler();
        // Slot 1 is set to 3 s and then started.
        timer.SetTimer(1, 3, false);
        timer.StartTimer(1);
        // Each FixedUpdate now takes 0.5 s off the clock.
        Time.deltaTime = 0.5f;

        Assert.Equal(3, timer.GetState(1));
        Engine.Send(timer, "FixedUpdate");
        // 3 - 0.5 = 2.5 reads as 2, so partial seconds are dropped.
        Assert.Equal(2, timer.GetState(1));
        timer.AddTime(1, 2);
        // Adding 2 to 2.5 gives 4.5, which reads as 4.
        Assert.Equal(4, timer.GetState(1));
        for (int i = 0; i < 9; i++)
            Engine.Send(timer, "FixedUpdate");
        // Nine steps of 0.5 take 4.5 to 0, yet the timer has not ended.
        Assert.Equal(0, timer.GetState(1));
        Assert.False(timer.IsTimerEnd(1));
        Engine.Send(timer, "FixedUpdate");
        // Only the step past zero ends the timer.
        Assert.True(timer.IsTimerEnd(1));
        timer.RemoveTimer(1);
        Assert.False(timer.IsTimerValid(1));
    }

    [Fact]
    public void HighScoresAppendUntilTenThenOnlyAHigherScoreReplacesTheTenthAndTheyStaySorted()
    {
        HighScore highScore = new HighScore();
        // Awake prepares the table before any score is checked.
        Engine.Send(highScore, "Awake");

        // On an empty table any positive score qualifies, but zero does not.
        Assert.True(highScore.IsFinalScoreValid(1));
        Assert.False(highScore.IsFinalScoreValid(0));
        for (int score = 1; score <= 10; score++)
            highScore.AddHighScore("P" + score, score);
        // Entries print as name, score and a trailing 0, sorted highest first.
        Assert.Equal("P10 10 0", highScore.GetLocalHighScores()[0]);
        Assert.Equal("P1 1 0", highScore.GetLocalHighScores()[9]);
        // With ten entries, a score equal to the lowest (1) is rejected, while 2 qualifies.
        Assert.False(highScore.IsFinalScoreValid(1));
        Assert.True(highScore.IsFinalScoreValid(2));

        highScore.AddHighScore("LOW", 1);
        Assert.Equal("P1 1 0", highScore.GetLocalHighScores()[9]);
        // 5 pushes out P1, which leaves P2 lowest at position nine.
        highScore.AddHighScore("MID", 5);
        Assert.Equal("P2 2 0", highScore.GetLocalHighScores()[9]);
        Assert.Contains("MID 5 0", highScore.GetLocalHighScores());
        Assert.Equal("P10 10 0", highScore.GetLocalHighScores()[0]);
    }

    [Fact]
    public void AnUnlockStoredBeforeAConnectedLaunchIsResentUnderTheIdItsLiveUnlockSent()
    {
        // Each InitializeLevelProperties call stands for a launch, with the list emptied as a new process has it.
        StringsConstant.InitializeStrings();
        // An empty list makes InitializeLevelProperties behave as a first launch.
        Achievements.AchievementsList.Clear();
        Achievements.InitializeLevelProperties();
        TextWriter console = Console.Out;
        StringWriter live = new StringWriter();
        StringWriter resent = new StringWriter();
        // While connected, an unlock is printed as a submit line, which the captured writers
        // record.
        NetworkHTTPInterface.isConnectedToServer = true;
        try
        {
            Console.SetOut(live);
            Achievements.UpdateAchievement(Achievements.ROOKIE);
            // Clearing and initializing again acts as the next launch, and its output must repeat
            // the live submit line.
            Achievements.AchievementsList.Clear();
            Console.SetOut(resent);
            Achievements.InitializeLevelProperties();
        }
        finally
        {
            Console.SetOut(console);
            // Restored because every test in this class shares these statics.
            NetworkHTTPInterface.isConnectedToServer = false;
            Achievements.AchievementsList.Clear();
        }

        Assert.StartsWith("GameHall submitAchievement ", live.ToString());
        Assert.Contains(live.ToString(), resent.ToString());
    }

    [Fact]
    public void TheStringsFileIsSplitAtCharacterCodeOneAndAnIdPastTheEndIsNotFound()
    {
        _ILocalizedResource_Impl strings = new _ILocalizedResource_Impl();

        Assert.Equal("Final Score", strings.GetString(0));
        Assert.Equal("Humble", strings.GetString(15));
        Assert.Equal("Miss 50 shots in all", strings.GetString(28));
        // Id 29 is past the last string, so the not-found text is returned.
        Assert.Equal("!string-not-found", strings.GetString(29));
    }

    [Fact]
    public void AfterEighteenInARowTheStreakStartsAgainAndTheMissCueComesOnlyAfterABrokenStreak()
    {
        StringsConstant.InitializeStrings();
        // Builds the objects GameCoreScript looks up: a main camera, the board, five balls with
        // bodies and renderers, the audio manager, and the core with its timer.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("BoardHolder").AddComponent<Animation>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject ball = new GameObject("Ball" + i);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Renderer>();
        }
        new GameObject("AudioManager").AddComponent<AudioManager>();
        GameObject core = new GameObject("GameCore");
        TimerHandler timer = core.AddComponent<TimerHandler>();
        core.AddComponent<GameCoreScript>();
        List<Common.SlidingText> cues = new List<Common.SlidingText>();
        // Collects every sliding-text cue, in order, from trigger events.
        EventManager.AddTriggerListener((p_caller, p_event) =>
        {
            if (p_event.ID == GameTriggerConstant.TRIGGER_SLIDING_TEXT)
                cues.Add((Common.SlidingText)p_event.data);
        });
        Engine.RunFrame();
        // Starts the countdown; the 150 frames that follow run the round's start.
        EventManager.DispatchTriggerEvent("test", GameTriggerConstant.TRIGGER_SHOW_STARTING);
        for (int i = 0; i < 150; i++)
            Engine.RunFrame();
        // Sent as BallPropScript sends them; no frame runs in between, so the clock moves only by bonuses.
        for (int i = 0; i < 18; i++)
            EventManager.DispatchTriggerEvent("Ball", GameTriggerConstant.TRIGGER_BALL_STATE, Common.BallState.Scored);
        Assert.Equal(Common.SlidingText.OnARoll, cues[cues.Count - 1]);
        int clock = timer.GetState(TimerHandler.PlayTimerSlot);
        cues.Clear();
        // After eighteen baskets the streak starts again: the third basket gives KeepItUp and +3
        // s, the first miss gives a miss cue, and the second miss gives none.
        foreach (char shot in "SSSMM")
            EventManager.DispatchTriggerEvent("Ball", GameTriggerConstant.TRIGGER_BALL_STATE, shot == 'S' ? Common.BallState.Scored : Common.BallState.Missed);

        Assert.Equal(2, cues.Count);
        Assert.Equal(Common.SlidingText.KeepItUp, cues[0]);
        Assert.Contains(cues[1], new[] { Common.SlidingText.Miss, Common.SlidingText.OhNo });
        Assert.Equal(clock + 3, timer.GetState(TimerHandler.PlayTimerSlot));
    }
}
