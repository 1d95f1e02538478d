/*
 * Drives the main menu through typed commands: the mode each button leaves in PlayerPrefs, the
 * scene it opens, and Escape quitting.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : PlayerTest
{
    [Theory]
    [InlineData("btnStopwatch", "Stopwatch", "Pre-start")]
    [InlineData("btnTabata", "Tabata", "Pre-start")]
    [InlineData("btnCountUpTimer", "Countup", "Timeset")]
    [InlineData("btnCountDownTimer", "Countdown", "Timeset")]
    [InlineData("btnEMOM", "EMOM", "EMOMset")]
    [InlineData("btnCustomList", "", "CustomIntervalList")]
    public void EachButtonStoresItsModeAndOpensItsNextScreen(string button, string mode, string scene)
    {
        Do("click " + button);
        // The custom list button expects an empty mode, which GetString also returns for a key
        // that was never set.
        Assert.Equal(mode, PlayerPrefs.GetString("mode"));
        Assert.Equal(scene, Player.sceneName);
    }

    [Fact]
    public void EscapeQuits()
    {
        Do("key Escape");
        Assert.True(Application.quitting);
    }
}
