using UnityEngine;
using Xunit;

public class MainMenuTests : PlayerTest
{
    [Fact]
    public void StopwatchButtonStoresItsModeAndOpensPrestart()
    {
        Do("click btnStopwatch");
        Assert.Equal("Stopwatch", PlayerPrefs.GetString("mode"));
        Assert.Equal("Pre-start", Player.sceneName);
    }
}
