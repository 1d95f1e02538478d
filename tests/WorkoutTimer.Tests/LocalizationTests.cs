/*
 * Checks that texts come from the language files: a label added to the open scene follows each
 * ChangeLanguage until loading another scene removes it, and screens open in French when the UI
 * culture is French.
 */
using System.Globalization;
using System.Linq;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : PlayerTest
{
    [Fact]
    public void LabelFollowsTheLanguageUntilItsSceneGoes()
    {
        Do("label Stopwatch");
        Text label = Assert.Single(Player.behaviours.OfType<LocalizedText>()).GetComponent<Text>();
        Assert.Equal("Stopwatch", label.text);
        LanguageManager.Instance.ChangeLanguage("fr");
        Assert.Equal("Chronomètre", label.text);
        LanguageManager.Instance.ChangeLanguage("en");
        Assert.Equal("Stopwatch", label.text);

        // After the scene change the old label keeps its last text, even though the language
        // changes again.
        Player.Load("MainMenu");
        LanguageManager.Instance.ChangeLanguage("fr");
        Assert.Equal("Stopwatch", label.text);
    }

    [Fact]
    public void ScreensShowTheFrenchTextsWhenTheSystemIsFrench()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Assert.Equal("Chronomètre", Open<MainMenu>("MainMenu").btnStopwatch.text);
        Assert.Equal("Heures", Open<TimeSet>("Timeset").hours.text);
    }
}
