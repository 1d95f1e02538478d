/*
 * Each test saves routines through the base class, opens one scene and drives it with player
 * commands, then checks the screen's fields and what was written to PlayerPrefs or the saved
 * collection. Screens hand data to each other through PlayerPrefs keys such as intervalToEdit,
 * intervalToDelete, customInterval and mode, so tests set those keys directly to open a screen
 * partway through the flow.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Custom interval routines: the saved list, its forms, and the routine timer.
public class RoutineTests : PlayerTest
{
    [Fact]
    public void ListShowsTheChosenRoutineAndStartsIt()
    {
        SaveRoutines(Routine("Legs", 3, false, 30), Routine("Arms", 4, true, 95, 0, 10, 600));
        var list = Open<CustomIntervalList>("CustomIntervalList");
        Assert.Equal(new[] { "Legs", "Arms" }, list.ddList.options);
        Assert.Equal("3", list.txtRounds.text);
        Do("select ddList 1");
        // Seconds are shown as minutes and seconds: 95 gives 01'35" and 600 gives 10'00".
        Assert.Equal(new[] { "4", "Yes", "01'35\"", "00'00\"", "00'10\"", "10'00\"" },
            new[] { list.txtRounds.text, list.txtRepeat.text, list.txtInterval1.text, list.txtInterval2.text, list.txtInterval3.text, list.txtInterval4.text });
        Assert.True(list.btnEdit.interactable);

        Do("click btnStart");
        // Start hands the selected routine, not the first one, to the timer as JSON under
        // customInterval.
        CustomInterval started = JsonUtility.FromJson<CustomInterval>(PlayerPrefs.GetString("customInterval"));
        Assert.Equal(("Arms", 4, true, 95, 600), (started.Name, started.Rounds, started.RepeatAtTheEnd, started.Interval1, started.Interval4));
        Assert.Equal("CustomIntervalTimer", PlayerPrefs.GetString("mode"));
        Assert.Equal("Pre-start", Player.sceneName);
    }

    [Fact]
    public void ListWithoutRoutinesGreysEditAndStartsNothing()
    {
        var list = Open<CustomIntervalList>("CustomIntervalList");
        Assert.Empty(list.ddList.options);
        Assert.False(list.btnEdit.interactable);
        Assert.Equal(Color.gray, list.img_btnEdit.color);

        // Output is captured because the player prints when a button is not interactable, when the
        // scene has no such handler and when a handler throws; nothing printed means btnStart's
        // handler ran on the empty list without throwing.
        var output = new StringWriter();
        Console.SetOut(output);
        Do("click btnStart");
        Assert.Equal("", output.ToString());
        Assert.Equal("CustomIntervalList", Player.sceneName);
    }

    [Fact]
    public void NewRoutineIsSavedAndListed()
    {
        Open<CustomNew>("CustomNew");
        // 2 minutes and 30 seconds make 150 seconds; rounds are left empty and show as 1.
        Do("type inpName Legs", "type inpM1 2", "type inpS1 30", "toggle togRepeat on", "click btnSave");
        Assert.Equal("CustomIntervalList", Player.sceneName);
        var list = (CustomIntervalList)Player.script;
        Assert.Equal(new[] { "Legs" }, list.ddList.options);
        Assert.Equal(("1", "Yes", "02'30\""), (list.txtRounds.text, list.txtRepeat.text, list.txtInterval1.text));
        Assert.Equal(150, CustomIntervalCollection.Load()[0].Interval1);
    }

    [Fact]
    public void EditShowsTheRoutineAndSavesItInPlace()
    {
        SaveRoutines(Routine("Legs", 3, false, 30), Routine("Arms", 4, true, 95, 20));
        // The index is zero-based, so 1 picks Arms.
        PlayerPrefs.SetInt("intervalToEdit", 1);
        var edit = Open<CustomEdit>("CustomEdit");
        Assert.Equal(("Arms", "4", true, "01", "35"), (edit.txtName.text, edit.inpRounds.text, edit.togRepeat.isOn, edit.inpM1.text, edit.inpS1.text));

        // Empty rounds fall back to 1, seconds over 59 fold into the total, and empty fields count as 0.
        Do("type inpRounds ", "type inpS1 75", "type inpM2 ", "type inpS2 ", "click btnSave");
        CustomIntervalCollection saved = CustomIntervalCollection.Load();
        // Arms keeps its place as second instead of being appended.
        Assert.Equal(new[] { "Legs", "Arms" }, saved.ConvertAll(routine => routine.Name));
        // inpM1 still holds 01, so interval 1 is 60 + 75 = 135 seconds; interval 2, 20 before, is
        // now 0.
        Assert.Equal((1, 135, 0), (saved[1].Rounds, saved[1].Interval1, saved[1].Interval2));
        Assert.Equal("CustomIntervalList", Player.sceneName);
    }

    [Fact]
    public void EditHandsTheRoutineToDeleteToConfirmDelete()
    {
        SaveRoutines(Routine("Legs", 3, false, 30), Routine("Arms", 4, true, 95));
        PlayerPrefs.SetInt("intervalToEdit", 1);
        Open<CustomEdit>("CustomEdit");
        Do("click btnDelete");
        Assert.Equal((1, "Arms"), (PlayerPrefs.GetInt("intervalToDelete"), PlayerPrefs.GetString("intervalToDeleteName")));
        Assert.Equal("ConfirmDelete", Player.sceneName);
        Assert.Equal("Delete Arms ?", ((ConfirmDelete)Player.script).txtInterval.text);
    }

    [Theory]
    [InlineData("btnNo", new[] { "Legs", "Arms" })]
    [InlineData("btnYes", new[] { "Arms" })]
    public void ConfirmDeleteRemovesTheRoutineOnlyOnYes(string button, string[] left)
    {
        SaveRoutines(Routine("Legs", 3, false, 30), Routine("Arms", 4, true, 95));
        // Index 0 is Legs, so only Yes leaves Arms alone in the list.
        PlayerPrefs.SetInt("intervalToDelete", 0);
        Open<ConfirmDelete>("ConfirmDelete");
        Do("click " + button);
        Assert.Equal(left, CustomIntervalCollection.Load().ConvertAll(routine => routine.Name));
        Assert.Equal("CustomIntervalList", Player.sceneName);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TimerRunsTheIntervalsInOrderSkippingEmptyOnes(bool repeat)
    {
        // Two rounds of 3, 0 and 2 seconds; the 0-second intervals are expected to be skipped.
        PlayerPrefs.SetString("customInterval", JsonUtility.ToJson(Routine("Legs", 2, repeat, 3, 0, 2)));
        var timer = Open<CustomIntervalTimer>("CustomIntervalTimer");
        // Moves Time_start back so the next frame sees that many seconds passed since it.
        void Elapse(double seconds)
        {
            timer.Time_start = DateTime.Now.AddSeconds(-seconds);
            Player.Frame();
        }

        Elapse(3.5);
        Assert.Equal("00:03", timer.txtTime.text);
        Elapse(4.5);
        Assert.Equal("01", timer.txtRounds.text);
        Elapse(2.5);
        Assert.Equal("00:02", timer.txtTime.text);
        Elapse(3.5);
        Assert.Equal("02", timer.txtRounds.text);
        Elapse(4.5);
        Elapse(3.5);
        // At the end, without repeat the menu button is usable and start is not; with repeat it is
        // the reverse.
        Assert.Equal(!repeat, timer.btnMenu.interactable);
        Assert.Equal(repeat, timer.btnStart.interactable);
    }

    [Fact]
    public void SavingAShorterListLeavesNothingOfTheLongerOne()
    {
        // Saving a longer list first checks that the second save replaces the whole file and loads
        // back as exactly one routine.
        SaveRoutines(Routine("A routine with a long name", 3, false, 30), Routine("Arms", 4, true, 95));
        SaveRoutines(Routine("Legs", 2, true, 45, 15));
        CustomInterval loaded = Assert.Single(CustomIntervalCollection.Load());
        Assert.Equal(("Legs", 2, true, 45, 15), (loaded.Name, loaded.Rounds, loaded.RepeatAtTheEnd, loaded.Interval1, loaded.Interval2));
    }
}
