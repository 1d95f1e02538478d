/*
 * Fills each setup form through commands and checks what is stored in PlayerPrefs and which scene
 * follows, including inputs that are refused and keep the form open.
 */
using System;
using UnityEngine;
using Xunit;

// The screens before a timer: the time cap, the EMOM rounds and the ten-second countdown.
public class SetupTests : PlayerTest
{
    [Fact]
    public void TimeCapIsStoredInSecondsBeforePrestart()
    {
        Open<TimeSet>("Timeset");
        Do("type inpHours 1", "type inpMinutes 2", "type inpSeconds 5", "click btnStart");
        // 1 hour, 2 minutes and 5 seconds: 3600 + 120 + 5 = 3725.
        Assert.Equal(3725, PlayerPrefs.GetInt("Timecap"));
        Assert.Equal("Pre-start", Player.sceneName);
    }

    [Fact]
    public void EmptyTimeCapStaysOnTimeset()
    {
        Open<TimeSet>("Timeset");
        Do("click btnStart");
        Assert.False(PlayerPrefs.HasKey("Timecap"));
        Assert.Equal("Timeset", Player.sceneName);
    }

    [Theory]
    [InlineData("type inpRounds 5", "click btnStart", 5)]
    [InlineData("type inpRounds ", "click btnStart", 999)]
    [InlineData("type inpRounds 3", "click btnInfinity", 999)]
    public void EmomRoundsAreStoredBeforePrestart(string type, string click, int rounds)
    {
        Open<EMOMset>("EMOMset");
        Do(type, click);
        // Empty rounds and the infinity button both store 999; btnInfinity ignores the typed 3.
        Assert.Equal(rounds, PlayerPrefs.GetInt("Rounds"));
        Assert.Equal("Pre-start", Player.sceneName);
    }

    [Fact]
    public void ZeroEmomRoundsStayOnEmomset()
    {
        Open<EMOMset>("EMOMset");
        Do("type inpRounds 0", "click btnStart");
        Assert.False(PlayerPrefs.HasKey("Rounds"));
        Assert.Equal("EMOMset", Player.sceneName);
    }

    [Fact]
    public void PrestartCountsDownFromTenThenOpensTheMode()
    {
        PlayerPrefs.SetString("mode", "Tabata");
        var prestart = Open<Prestart>("Pre-start");
        for (int shown = 10; shown >= 1; shown--)
        {
            // Time_start is set 10.5 - shown seconds back: 0.5 seconds gives 10, 9.5 seconds gives
            // 1.
            prestart.Time_start = DateTime.Now.AddSeconds(shown - 10.5);
            Player.Frame();
            Assert.Equal(shown.ToString(), prestart.txtTime.text);
        }
        prestart.Time_start = DateTime.Now.AddSeconds(-10.5);
        Player.Frame();
        // The mode scene opens in the same frame, because Frame loads the scene asked for at its
        // end.
        Assert.Equal("Tabata", Player.sceneName);
    }
}
