/*
 * Each test opens a timer scene with the PlayerPrefs it reads, moves Time_start or Time_end, runs
 * a frame and checks the text shown and which buttons are usable. Clicking btnStart on a running
 * timer pauses it and clicking again resumes it, and each command also runs a frame.
 */
using System;
using UnityEngine;
using Xunit;

// The workout timers. Time is not waited for: each test moves the timer's start or end time.
public class TimerTests : PlayerTest
{
    [Fact]
    public void CountupKeepsItsTimeAcrossAPauseAndStopsAtTheCap()
    {
        PlayerPrefs.SetInt("Timecap", 10);
        var countup = Open<Countup>("Countup");
        Player.Frame();
        Assert.Equal("00:00", countup.txtTime.text);
        countup.Time_start = DateTime.Now.AddSeconds(-5.5);
        Player.Frame();
        Do("click btnStart");
        // Moving Time_start while paused must not count; resuming shows the 5 seconds from before
        // the pause.
        countup.Time_start = DateTime.Now.AddSeconds(-50);
        Do("click btnStart");
        Assert.Equal("00:05", countup.txtTime.text);
        // The 5.5 seconds before the pause plus 4.5 since make 10, the cap, so the timer is
        // expected to stop.
        countup.Time_start = DateTime.Now.AddSeconds(-4.5);
        Player.Frame();
        Assert.Equal("00:10", countup.txtTime.text);
        Assert.False(countup.btnStart.interactable);
        Assert.True(countup.btnReset.interactable && countup.btnMenu.interactable);

        Do("click btnReset");
        Assert.Equal("Countup", PlayerPrefs.GetString("mode"));
        Assert.Equal("Pre-start", Player.sceneName);
    }

    [Fact]
    public void CountdownOpensOnTheCapResumesWhereItPausedAndStopsAtZero()
    {
        PlayerPrefs.SetInt("Timecap", 60);
        var countdown = Open<Countdown>("Countdown");
        Player.Frame();
        Assert.Equal("01:00", countdown.txtTime.text);
        countdown.Time_end = DateTime.Now.AddSeconds(30.5);
        Player.Frame();
        Do("click btnStart");
        // Setting Time_end to now while paused must not end the countdown; resuming restores the
        // 30 seconds left.
        countdown.Time_end = DateTime.Now;
        Do("click btnStart");
        Assert.Equal("00:30", countdown.txtTime.text);
        countdown.Time_end = DateTime.Now;
        Player.Frame();
        Assert.Equal("00:00", countdown.txtTime.text);
        Assert.False(countdown.btnStart.interactable);

        Do("click btnReset");
        var prestart = (Prestart)Player.script;
        // Reset goes through Pre-start, which after its ten seconds opens Countdown again from the
        // stored mode.
        prestart.Time_start = DateTime.Now.AddSeconds(-10.5);
        Player.Frame();
        Assert.Equal("Countdown", Player.sceneName);
    }

    [Fact]
    public void StopwatchShowsHundredthsAndFreezesWhilePaused()
    {
        var stopwatch = Open<Stopwatch>("Stopwatch");
        stopwatch.Time_start = DateTime.Now.AddSeconds(-65.5);
        Player.Frame();
        // 65.5 seconds show as 01:05:5x, that is minutes, seconds and hundredths; the last digit
        // depends on when the frame runs.
        Assert.Matches("^01:05:5[0-9]$", stopwatch.txtTime.text);
        string shown = stopwatch.txtTime.text;
        Do("click btnStart");
        stopwatch.Time_start = DateTime.Now.AddSeconds(-500);
        Player.Frame();
        Assert.Equal(shown, stopwatch.txtTime.text);
    }

    [Fact]
    public void TabataAlternatesWorkAndRestForEightRounds()
    {
        var tabata = Open<Tabata>("Tabata");
        Player.Frame();
        Assert.Equal("00:20", tabata.txtTime.text);
        tabata.Time_end = DateTime.Now;
        Player.Frame();
        Player.Frame();
        Assert.Equal("00:10", tabata.txtTime.text);
        Assert.Equal("01", tabata.txtRound.text);
        tabata.Time_end = DateTime.Now;
        Player.Frame();
        Assert.Equal("02", tabata.txtRound.text);
        // Fourteen more phase ends run while start stays usable, and the last round reached is 08.
        for (int phase = 0; phase < 14; phase++)
        {
            Assert.True(tabata.btnStart.interactable);
            tabata.Time_end = DateTime.Now;
            Player.Frame();
        }
        Assert.Equal("08", tabata.txtRound.text);
        Assert.False(tabata.btnStart.interactable);
    }

    [Fact]
    public void EmomCountsARoundAMinuteUntilTheRoundsArePassed()
    {
        PlayerPrefs.SetInt("Rounds", 2);
        var emom = Open<EMOM>("EMOM");
        Player.Frame();
        Assert.Equal("01", emom.txtRounds.text);
        // Each 60 seconds moves to the next round; after the second minute, with Rounds at 2, the
        // count stays at 02 and start is disabled.
        emom.Time_start = DateTime.Now.AddSeconds(-60);
        Player.Frame();
        Assert.Equal("02", emom.txtRounds.text);
        Assert.True(emom.btnStart.interactable);
        emom.Time_start = DateTime.Now.AddSeconds(-60);
        Player.Frame();
        Assert.Equal("02", emom.txtRounds.text);
        Assert.False(emom.btnStart.interactable);

        Do("click btnReset");
        Assert.Equal("EMOMset", Player.sceneName);
    }

    [Theory]
    [InlineData("Countup")]
    [InlineData("Countdown")]
    [InlineData("Stopwatch")]
    [InlineData("Tabata")]
    [InlineData("EMOM")]
    [InlineData("CustomIntervalTimer")]
    public void EscapeLeavesARunningTimerOnlyOncePaused(string scene)
    {
        // All three inputs are set so any of the timer scenes finds what it reads on load.
        PlayerPrefs.SetInt("Timecap", 60);
        PlayerPrefs.SetInt("Rounds", 5);
        PlayerPrefs.SetString("customInterval", JsonUtility.ToJson(Routine("Legs", 1, false, 30)));
        Player.Load(scene);
        // Escape on a running timer is ignored; after btnStart pauses it, the same key returns to
        // the main menu.
        Do("key Escape");
        Assert.Equal(scene, Player.sceneName);
        Do("click btnStart", "key Escape");
        Assert.Equal("MainMenu", Player.sceneName);
    }
}
