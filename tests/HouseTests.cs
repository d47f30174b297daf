/*
 * Plays out a day in the house through the real scripts: the first load and alarm, the wake-up
 * delay, messages queued per day and task, walking up to items and the ladder, entering tasks,
 * daylight changes and floor triggers. Most tests call Room or Begin, step a frame or two so the
 * scene's scripts run, wait out the roughly four-second wake-up where input matters, then move the
 * player with held keys. The GameManager singleton's fields, set before the first frame, decide
 * which case each script takes.
 */
using UnityEngine;
using Xunit;

/// <summary>The house: the start of a day, the alarm, messages, walking, the ladder, tasks, daylight and triggers.</summary>
public class HouseTests : GameTest
{
    /// <summary>
    /// Places a named object at (x, y) with a trigger collider and a script of type T, returning it
    /// so a test can reach its other components.
    /// </summary>
    static GameObject Trigger<T>(string name, float x, float y = 0) where T : Component, new()
    {
        GameObject go = Scenes.Make(name, null, x, y);
        go.AddComponent<Collider2D>().isTrigger = true;
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void FirstLoadOfDayZeroRingsTheAlarmShowsA1AndTheDayPanelThenKeepsInputOff()
    {
        Begin(0, 0);
        Load("Level0");
        var popups = Object.FindObjectOfType<PopupManager>();
        Assert.True(Playing("morning"));
        Assert.True(Playing("Alarm"));
        Assert.True(Ring.ringing);
        Assert.False(GameManager.instance.isLadderInteractable);
        Assert.False(ThePlayer.isInputEnable);
        Assert.Equal(MessagesPanel.ProcessMessage("A1"), Shown());
        Assert.True(popups.dayPanel.activeSelf);

        Engine.Run(2.1f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, so the day panel is checked this way.
        Assert.True(popups.dayPanel == null);
        // Unlike on day one, input is still off after about four seconds.
        Engine.Run(2f);
        Assert.False(ThePlayer.isInputEnable);
    }

    [Fact]
    public void DayOneRingsAlarm2AndGivesInputBackAfterFourSeconds()
    {
        Begin(1, 0);
        Load("Level0");
        Assert.True(Playing("Alarm2"));
        Assert.False(Playing("Alarm"));
        Assert.False(ThePlayer.isInputEnable);
        Engine.Run(4.1f);
        Assert.True(ThePlayer.isInputEnable);
    }

    [Fact]
    public void DayThreeMakesTheLadderUsableAndShowsD1AfterWakingUp()
    {
        Begin(3, 0);
        Load("Level0");
        // On day three the ladder is usable straight after load; once the wake-up ends D1 is shown
        // and the message keeps input off.
        Assert.True(GameManager.instance.isLadderInteractable);
        Engine.Run(4.1f);
        Assert.Equal(MessagesPanel.ProcessMessage("D1"), Shown());
        Assert.False(ThePlayer.isInputEnable);
    }

    [Fact]
    public void ReloadWithTheDaughtersCallNextRingsTheTelephoneLater()
    {
        // Task 2 opens the DaughterCall scene and firstLoading is false, so no morning music plays
        // and the telephone rings only after about five seconds.
        Room(1, 2, false, "DaughterCall");
        Engine.Step(Frame);
        Assert.False(Playing("morning"));
        Assert.False(Playing("telephone"));
        Engine.Run(5.1f);
        Assert.True(Playing("telephone"));
    }

    [Fact]
    public void NotesFloatToThePlayerAndHoldingSpaceAtTheClockStopsItAndOpensTheToothTask()
    {
        Begin(0, 0);
        Load("Level0");
        // A Space press and a second's wait leave a note in the scene, which is followed below.
        Tap(KeyCode.Space);
        Engine.Run(1.05f);
        var note = Object.FindObjectOfType<MusicBehaviour>();
        Assert.True(note != null);
        Vector3 last = note.transform.position;
        // Records the note's position each frame until it is destroyed; if (note) is Unity's alive
        // check, so the last position read comes from its final living frame.
        RunUntil(() => { if (note) last = note.transform.position; return note == null; });
        Assert.True(Vector3.Distance(last, ThePlayer.transform.position) < 0.6f);

        // A 0.6 s walk right reaches the clock, and a 0.2 s hold of Space stops it, advancing the
        // current task from 0 to 1.
        HoldFor(KeyCode.RightArrow, 0.6f);
        HoldFor(KeyCode.Space, 0.2f);
        var tasks = Object.FindObjectOfType<TaskManager>();
        Assert.False(Ring.ringing);
        Assert.False(Playing("Alarm"));
        Assert.Equal(1, GameManager.instance.currentTask);
        Assert.True(Object.FindObjectOfType<Ring>().toothTask.isTaskActive);
        Assert.True(tasks.taskList[1].isTaskActive);
    }

    [Fact]
    public void OnDayFiveStoppingTheAlarmOpensTheSecondTaskOfTheList()
    {
        Begin(5, 0);
        Load("Level0");
        var tasks = Object.FindObjectOfType<TaskManager>();
        // Points the ring's tooth task at the third list entry, so the checks below show that on
        // day five the second entry opens instead and the assigned one stays closed.
        Object.FindObjectOfType<Ring>().toothTask = tasks.taskList[2];
        Assert.True(Playing("Alarm"));
        Engine.Run(4.1f);
        HoldFor(KeyCode.RightArrow, 0.6f);
        HoldFor(KeyCode.Space, 0.2f);
        Assert.False(Ring.ringing);
        Assert.True(tasks.taskList[1].isTaskActive);
        Assert.False(tasks.taskList[2].isTaskActive);
    }

    [Fact]
    public void MessagesShowOneAtATimeWithThePlayerStoppedAndSpaceTakesEachAway()
    {
        GameManager game = Room(0, 2);
        // Added before the first frame, this message comes ahead of the A2 that Room(0, 2) queues,
        // and two frames pass before the panel shows it.
        game.AddMessage("first");
        Engine.Step(Frame);
        Engine.Step(Frame);
        Assert.Equal("first", Shown());
        Assert.False(ThePlayer.isInputEnable);

        // One more frame after dismissing is needed before the next queued message appears.
        Tap(KeyCode.Space);
        Engine.Step(Frame);
        Assert.Equal(MessagesPanel.ProcessMessage("A2"), Shown());
        Assert.False(ThePlayer.isInputEnable);

        // Dismissing the last message hides the panel and only then gives input back.
        Tap(KeyCode.Space);
        Assert.Null(Shown());
        Assert.True(ThePlayer.isInputEnable);
    }

    /// <summary>
    /// Each row gives a day, a task and the message code queued for that pair on load, shown after
    /// two frames.
    /// </summary>
    [Theory]
    [InlineData(0, 6, "A5")]
    [InlineData(0, 8, "A6")]
    [InlineData(1, 3, "B1")]
    [InlineData(2, 2, "C1")]
    [InlineData(3, 4, "D3")]
    [InlineData(4, 1, "E1")]
    public void EachDayAndTaskQueuesItsMessage(int day, int task, string code)
    {
        Room(day, task);
        Engine.Step(Frame);
        Engine.Step(Frame);
        Assert.Equal(MessagesPanel.ProcessMessage(code), Shown());
    }

    [Fact]
    public void NoMessageForOtherTasksAndAnUnknownCodeGivesAnEmptyLine()
    {
        Room(5, 1);
        Engine.Step(Frame);
        Assert.Empty(GameManager.instance.messages);
        Assert.Null(Shown());
        Assert.Equal("", MessagesPanel.ProcessMessage("Z9"));
    }

    [Fact]
    public void WalkingUpToAnItemPromptsAndGrowsItSpaceShowsItAndWalkingAwayClosesAll()
    {
        Room(1, 1);
        // The item sits at x = -2; 0.6 s of walking left takes the player past -1.5 into its
        // trigger.
        var item = Trigger<Interactable>("Plant", -2).GetComponent<Interactable>();
        item.description = "A sunflower";
        item.icon = Scenes.Blank<Sprite>("sunflower");
        Engine.Step(Frame);
        var popups = Object.FindObjectOfType<PopupManager>();

        HoldFor(KeyCode.LeftArrow, 0.6f);
        Assert.True(ThePlayer.transform.position.x < -1.5f);
        Assert.True(popups.interactionPanel.activeSelf);
        // Being in range scales the item from 1 to 1.1 on x, compared to three decimals.
        Assert.Equal(1.1f, item.transform.localScale.x, 3);

        Tap(KeyCode.Space);
        // Space opens the popup manager's first child with the item's description and icon;
        // walking away restores scale 1 and closes both panels.
        Assert.True(popups.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("A sunflower", popups.description.text);
        Assert.Same(item.icon, popups.icon.sprite);

        HoldFor(KeyCode.RightArrow, 0.6f);
        Assert.Equal(1f, item.transform.localScale.x, 3);
        Assert.False(popups.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(popups.interactionPanel.activeSelf);
    }

    [Fact]
    public void OnDayThreeUpClimbsTheLadderAndTheTopSwitchesLadderOffAndFloorOn()
    {
        Room(3, 1, true);
        GameObject ladder = Trigger<NearLadder>("Ladder", 0.5f, 2);
        Trigger<LadderExit>("LadderTop", 0.5f, 5);
        // A 1 by 6 collider centred at y = 2 spans y = -1 to 5, so it covers the floor and reaches
        // the exit trigger placed at y = 5.
        ladder.GetComponent<Collider2D>().size = new Vector2(1, 6);
        GameObject floor = Scenes.Make("TopFloor");
        floor.SetActive(false);
        Engine.Step(Frame);
        // The player's ladder and top floor are set after the first frame, and 4.1 s waits out the
        // wake-up before any key is used.
        ThePlayer.ladder = ladder;
        ThePlayer.ladderTopGround = floor;
        Engine.Run(4.1f);
        Assert.True(ThePlayer.nearLadder);

        // One Up tap mounts the ladder; holding Up for two seconds climbs above y = 3 into the top
        // trigger, which turns the ladder off and the floor on.
        Tap(KeyCode.UpArrow);
        Assert.True(ThePlayer.onLadder);
        HoldFor(KeyCode.UpArrow, 2f);
        Assert.True(ThePlayer.transform.position.y > 3);
        Assert.False(ThePlayer.onLadder);
        Assert.False(ladder.activeSelf);
        Assert.True(floor.activeSelf);
    }

    [Fact]
    public void BeforeDayThreeTheLadderIsNotNoticed()
    {
        // The same ladder on day two leaves nearLadder false, so Up does not mount it.
        Room(2, 1, true);
        Trigger<NearLadder>("Ladder", 0.5f);
        Engine.Run(4.1f);
        Assert.False(ThePlayer.nearLadder);
        Tap(KeyCode.UpArrow);
        Assert.False(ThePlayer.onLadder);
    }

    [Fact]
    public void SpaceAtTheOpenTaskSavesTheSpotOpensItsSceneAndTaskEndReturnsWithTheNextTaskOpen()
    {
        GameManager game = Begin(1, 1);
        Load("Level0");
        Engine.Run(4.1f);
        // After the wake-up, 1.6 s of walking right brings the player to the open task, and Space
        // loads its Breakfast scene at once.
        HoldFor(KeyCode.RightArrow, 1.6f);
        Tap(KeyCode.Space);
        Assert.Equal("Breakfast", Scene);
        // Leaving saves the house scene, advances the task to 2, keeps dayTime 0 and stores the
        // spot, here past x = 4, for the return.
        Assert.Equal("Level0", game.currentScene);
        Assert.Equal(2, game.currentTask);
        Assert.Equal(0, game.dayTime);
        Vector3 spot = game.playerPosition;
        Assert.True(spot.x > 4);

        Engine.Step(Frame);
        // Ending the breakfast takes two frames to load the house, which puts the player back at
        // the stored spot with task 2 open.
        Object.FindObjectOfType<BreakfastTask>().TaskEnd();
        Engine.Step(Frame);
        Engine.Step(Frame);
        Assert.Equal("Level0", Scene);
        Assert.Equal(spot, ThePlayer.transform.position);
        Assert.True(Object.FindObjectOfType<TaskManager>().taskList[2].isTaskActive);
    }

    [Fact]
    public void ATaskThatChangesTheTimeMovesItOnAndAClosedTaskOnlyShowsItsPopup()
    {
        GameManager game = Room(1, 1, false, "Breakfast");
        // This task is not in the list, so activating it only opens the popup: no scene loads and
        // the current task stays 1.
        Task closed = Scenes.Task("Closed", -2, "Kitchen");
        Engine.Step(Frame);
        closed.Activate();
        Engine.Step(Frame);
        Assert.Equal("", Scene);
        Assert.Equal(1, game.currentTask);
        Assert.True(Object.FindObjectOfType<PopupManager>().transform.GetChild(0).gameObject.activeSelf);

        Task open = Object.FindObjectOfType<TaskManager>().taskList[1];
        // With changeDayTime set, activating the open task moves dayTime from 0 to 1 as well as
        // the task from 1 to 2 before loading Breakfast.
        open.changeDayTime = true;
        open.Activate();
        Engine.Step(Frame);
        Assert.Equal(1, game.dayTime);
        Assert.Equal(2, game.currentTask);
        Assert.Equal("Breakfast", Scene);
    }

    [Fact]
    public void WhenTheTimeHasMovedOnTheCameraPansToTheSkyAndBackThenB2Follows()
    {
        GameManager game = Room(1, 4);
        // dayTime 1 with lastColor not yet afternoon makes the camera pan: at two seconds it is at
        // the sky point with input off, by six it is back at (0, 0, -10) in afternoon light and B2
        // shows.
        game.dayTime = 1;
        Engine.Step(Frame);
        var daylight = Object.FindObjectOfType<DaylightManager>();
        Transform camera = Camera.main.transform;
        Engine.Run(2f);
        Assert.Equal(daylight.skyPoint.transform.position, camera.position);
        Assert.False(ThePlayer.isInputEnable);

        Engine.Run(4f);
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        Assert.Equal(daylight.afternoonLight, daylight.GetComponent<SpriteRenderer>().color);
        Assert.Equal(MessagesPanel.ProcessMessage("B2"), Shown());
        Assert.False(game.endOfTheDay);
    }

    [Fact]
    public void ReachingNightOnDayZeroShowsA4AndEndsTheDay()
    {
        GameManager game = Room(0, 4);
        // dayTime 2 is night; on day zero it shows A4, ends the day and stores the night colour as
        // lastColor.
        game.dayTime = 2;
        Engine.Step(Frame);
        Engine.Run(6f);
        Assert.Equal(MessagesPanel.ProcessMessage("A4"), Shown());
        Assert.True(game.endOfTheDay);
        Assert.Equal(game.lastColor, Object.FindObjectOfType<DaylightManager>().nightLight);
    }

    [Fact]
    public void InMorningLightTheCameraStays()
    {
        Room(1, 1);
        Engine.Step(Frame);
        Engine.Run(5f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        var daylight = Object.FindObjectOfType<DaylightManager>();
        Assert.Equal(daylight.morningLight, daylight.GetComponent<SpriteRenderer>().color);
        Assert.True(ThePlayer.isInputEnable);
    }

    [Fact]
    public void BackInTheSameAfternoonLightTheCameraStays()
    {
        GameManager game = Room(1, 1);
        game.dayTime = 1;
        // lastColor already equals the afternoon light, so unlike the pan test the camera does not
        // move.
        game.lastColor = Object.FindObjectOfType<DaylightManager>().afternoonLight;
        Engine.Step(Frame);
        Engine.Run(5f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void WalkingThroughTheFlashWithInputOffTurnsTheHouseWhiteThenBackToAfternoon()
    {
        GameManager game = Room(1, 1);
        Trigger<InstantTrigger>("Flash", 1);
        Engine.Step(Frame);
        var daylight = Object.FindObjectOfType<DaylightManager>();
        // With input off, a velocity of 3 to the right carries the player into the flash at x = 1,
        // which stops the body.
        ThePlayer.isInputEnable = false;
        ThePlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Engine.Run(0.5f);
        // Half a second in, the light target is white while lastColor still holds morning; four
        // seconds later both are afternoon and input is back.
        Assert.Equal(Color.white, daylight.finalColor);
        Assert.Equal(daylight.morningLight, game.lastColor);
        Assert.Equal(Vector2.zero, ThePlayer.GetComponent<Rigidbody2D>().velocity);

        Engine.Run(4f);
        Assert.Equal(daylight.afternoonLight, daylight.finalColor);
        Assert.Equal(daylight.afternoonLight, game.lastColor);
        Assert.True(ThePlayer.isInputEnable);
    }

    [Fact]
    public void OnceTheBagIsPackedTheFlashDoesNothing()
    {
        GameManager game = Room(1, 1);
        game.readyToHangOut = true;
        Trigger<InstantTrigger>("Flash", 1);
        Engine.Step(Frame);
        ThePlayer.isInputEnable = false;
        ThePlayer.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Engine.Run(0.5f);
        Assert.Equal(Object.FindObjectOfType<DaylightManager>().morningLight, Object.FindObjectOfType<DaylightManager>().finalColor);
    }

    [Fact]
    public void EnteringTheHouseFadeTurnsThePanelBlack()
    {
        Room(1, 1);
        var panel = Scenes.Make("FadePanel").AddComponent<SpriteRenderer>();
        Trigger<HouseFadeTrigger>("Fade", 1.5f).GetComponent<HouseFadeTrigger>().fadePanel = panel.gameObject;
        Engine.Step(Frame);
        // A 0.3 s walk right enters the trigger at x = 1.5; a second later the red channel is
        // between 0 and 1, partway, and by four more seconds the panel is black.
        HoldFor(KeyCode.RightArrow, 0.3f);
        Engine.Run(1f);
        Assert.True(panel.color.r < 1 && panel.color.r > 0);
        Engine.Run(3f);
        Assert.Equal(Color.black, panel.color);
    }
}
