/*
 * Runs each scene the house's tasks open, breakfast, bag packing, the call, plant watering, book
 * reading and the photo, built from the real scripts with hand-set fields. Each helper calls Begin
 * with the chosen day and task 2, then loads the scene or adds the task script and steps a frame,
 * so the day decides which items, dialogue, sprites and zones appear. Tests then tap or hold keys,
 * check colours, scales and texts, and check that finishing loads Level0 or, on some days, the
 * next day's Level scene with the day advanced.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scenes that the house's tasks open.</summary>
public class TaskSceneTests : GameTest
{
    static GameObject Image(string name, Transform parent = null, bool active = true) => Scenes.UI<Image>(name, parent, active).gameObject;

    /// <summary>
    /// Loads the breakfast scene on the given day and returns the panel whose children are the
    /// items in the order their keys are pressed.
    /// </summary>
    static Transform BreakfastItems(int day)
    {
        Begin(day, 2);
        Load("Breakfast");
        return Object.FindObjectOfType<BreakfastTask>().elementsPanel.transform;
    }

    [Fact]
    public void JThenKFinishesBreakfastAndOnDayZeroQueuesA3BeforeGoingBack()
    {
        // Day zero plays the fridge sound with the third item hidden; J and K turn the first two
        // green in turn.
        Transform items = BreakfastItems(0);
        Assert.True(Playing("fridge"));
        Assert.False(items.GetChild(2).gameObject.activeSelf);
        Tap(KeyCode.J);
        Assert.Equal(Color.green, items.GetChild(0).GetComponent<Image>().color);
        Tap(KeyCode.K);
        Assert.Equal(Color.green, items.GetChild(1).GetComponent<Image>().color);
        // The load back to Level0 comes one frame after the last key, and on day zero A3 is queued
        // for the house.
        Engine.Step(Frame);
        Assert.Equal("Level0", Scene);
        Assert.Contains(MessagesPanel.ProcessMessage("A3"), GameManager.instance.messages);
    }

    [Fact]
    public void AWrongKeyStartsBreakfastOverAndDayOneShowsTheMilkWithoutItsLabel()
    {
        Transform items = BreakfastItems(1);
        // Day one shows the milk shape with its label child hidden.
        Assert.Same(Object.FindObjectOfType<BreakfastTask>().milkShape, items.GetChild(1).GetComponent<Image>().sprite);
        Assert.False(items.GetChild(1).GetChild(0).gameObject.activeSelf);
        Tap(KeyCode.J);
        // L is wrong after J, so the first item goes back to white and K alone then does not
        // finish; J and K again do.
        Tap(KeyCode.L);
        Assert.Equal(Color.white, items.GetChild(0).GetComponent<Image>().color);
        Tap(KeyCode.K);
        Engine.Step(Frame);
        Assert.Equal("Breakfast", Scene);
        Tap(KeyCode.J);
        Tap(KeyCode.K);
        Engine.Step(Frame);
        Assert.Equal("Level0", Scene);
        Assert.DoesNotContain(MessagesPanel.ProcessMessage("A3"), GameManager.instance.messages);
    }

    [Fact]
    public void DayThreeBreakfastTakesJKLIWithTheKeysAndTheRottenApple()
    {
        Transform items = BreakfastItems(3);
        var breakfast = Object.FindObjectOfType<BreakfastTask>();
        Assert.Same(breakfast.rotApple, items.GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(breakfast.keys, items.GetChild(1).GetComponent<Image>().sprite);
        Assert.True(items.GetChild(3).gameObject.activeSelf);
        Assert.False(items.GetChild(4).gameObject.activeSelf);
        Tap(KeyCode.J);
        Tap(KeyCode.K);
        Tap(KeyCode.L);
        Engine.Step(Frame);
        Assert.Equal("Breakfast", Scene);
        Tap(KeyCode.I);
        Engine.Step(Frame);
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void OnDayFourAnyKeyEndsTheEmptyBreakfast()
    {
        Transform items = BreakfastItems(4);
        // Day four hides even the first item, and any key, Z here, loads Level0 within the same
        // frame.
        Assert.False(items.GetChild(0).gameObject.activeSelf);
        Tap(KeyCode.Z);
        Assert.Equal("Level0", Scene);
    }

    /// <summary>
    /// Builds a bag task with count items under the panel, each with baseOnTime 1, baseChangeTime 2
    /// and its own grab key, KeyCode.A plus its index, so A, B, C and on.
    /// </summary>
    static BagTask Bag(int day, int count)
    {
        Begin(day, 2);
        var bag = Scenes.Make("Bag").AddComponent<BagTask>();
        bag.elementsPanel = Scenes.Make("Items");
        bag.glowPrefab = Image("Glow", null, false);
        for (int i = 0; i < count; i++) {
            var item = Scenes.UI<BaseBagItems>("Item" + i, bag.elementsPanel.transform);
            item.gameObject.AddComponent<Image>();
            item.baseOnTime = 1;
            item.baseChangeTime = 2;
            item.grabCode = KeyCode.A + i;
        }
        Engine.Step(Frame);
        return bag;
    }

    /// <summary>The items as they stand before any glow is placed between them.</summary>
    static List<BaseBagItems> Items(BagTask bag)
    {
        // Read before any glow exists, because glows are inserted as siblings right after their
        // items and would shift the indices.
        var items = new List<BaseBagItems>();
        for (int i = 0; i < bag.elementsPanel.transform.childCount; i++) items.Add(bag.elementsPanel.transform.GetChild(i).GetComponent<BaseBagItems>());
        return items;
    }

    [Fact]
    public void GrabbingEachLitItemInTimePacksTheBag()
    {
        BagTask bag = Bag(0, 7);
        List<BaseBagItems> items = Items(bag);
        // On day zero the seventh item is hidden, so six grabs pack the bag.
        Assert.False(items[6].gameObject.activeSelf);
        for (int i = 0; i < 6; i++) {
            BaseBagItems item = items[i];
            // Each item is grabbed as soon as it lights; it must take the active colour, be
            // matched and get a glow in glowColor placed directly after it.
            RunUntil(() => item.isActive);
            Tap(item.grabCode);
            Assert.Equal(bag.itemActiveColor, item.GetComponent<Image>().color);
            Assert.True(item.matched);
            Assert.Equal(bag.glowColor, item.glowImage.color);
            Assert.Equal(item.transform.GetSiblingIndex() + 1, item.glowImage.transform.GetSiblingIndex());
        }
        // One frame after the sixth grab readyToHangOut is set and Level0 loads.
        Engine.Step(Frame);
        Assert.True(GameManager.instance.readyToHangOut);
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void AMissClearsEveryItemAndItsGlowAndStartsAgainAfterTwoSeconds()
    {
        List<BaseBagItems> items = Items(Bag(1, 6));
        RunUntil(() => items[0].isActive);
        Tap(KeyCode.A);
        // The second item is let go out without a grab, which counts as a miss.
        RunUntil(() => items[1].isActive);
        RunUntil(() => !items[1].isActive);
        Engine.Step(Frame);
        Assert.False(items[0].matched);
        Assert.False(items[0].isActive);
        // After the miss the first item loses its match and its glow, destroyed, compares equal to
        // null; the next lighting comes more than 1.9 s later.
        Assert.True(items[0].glowImage == null);
        float missed = Time.time;
        RunUntil(() => items[0].isActive);
        Assert.True(Time.time - missed > 1.9f);
    }

    [Theory]
    [InlineData(2, "11111111")]
    [InlineData(3, "00001111")]
    [InlineData(5, "11111110")]
    public void WhichBagItemsTakePartDependsOnTheDay(int day, string active)
    {
        BagTask bag = Bag(day, 8);
        for (int i = 0; i < 8; i++) {
            // Each character of the pattern tells whether that child is active, and the objects
            // list holds only the active ones: 8 for day 2, 4 for day 3, 7 for day 5.
            Assert.Equal(active[i] == '1', bag.elementsPanel.transform.GetChild(i).gameObject.activeSelf);
        }
        Assert.Equal(active.Replace("0", "").Length, bag.objects.Count);
    }

    static DialogueCall Dialogue(string first)
    {
        var call = ScriptableObject.CreateInstance<DialogueCall>();
        // The || in a line shows as a line break in the box, and only the second line has a 0.5 s
        // lock.
        call.lines = new List<string> { "Hello?||" + first, "Hi mum||it's me", "Bye" };
        call.times = new List<float> { 0, 0.5f, 0 };
        return call;
    }

    static DaughterCall Call(int day)
    {
        Begin(day, 2);
        var call = Scenes.Make("Call").AddComponent<DaughterCall>();
        call.dialogueBox = Scenes.UI<TextMeshProUGUI>("Line", null);
        call.interactionButton = Scenes.Make("Button");
        call.callerPanel = Image("Caller");
        call.medicImage = Scenes.Blank<Sprite>("doctor");
        call.interactionKey = KeyCode.Space;
        // Each day's dialogue gets a different first line so a test can tell which one was chosen.
        call.dayOne = Dialogue("one");
        call.dayTwo = Dialogue("two");
        call.dayThree = Dialogue("three");
        call.dayFour = Dialogue("four");
        call.dayFive = Dialogue("five");
        Engine.Step(Frame);
        return call;
    }

    static float Alpha(DaughterCall call) => call.callerPanel.GetComponent<Image>().color.a;

    [Fact]
    public void TheCallGoesLineByLineLockingTimedLinesAndEndsPastTheLast()
    {
        DaughterCall call = Call(0);
        // Day 0 plays dayOne; the picture's alpha alternates 0.5, 1, 0.5 line by line.
        Assert.Equal("Hello?\none", call.dialogueBox.text);
        Assert.Equal(0.5f, Alpha(call));
        Tap(KeyCode.Space);
        Assert.Equal("Hi mum\nit's me", call.dialogueBox.text);
        Assert.Equal(1f, Alpha(call));
        Assert.False(call.interactionButton.activeSelf);
        // Space during the second line's lock is ignored, with the button hidden until 0.5 s has
        // passed.
        Tap(KeyCode.Space);
        Assert.Equal("Hi mum\nit's me", call.dialogueBox.text);
        Engine.Run(0.6f);
        Assert.True(call.interactionButton.activeSelf);
        Tap(KeyCode.Space);
        Assert.Equal("Bye", call.dialogueBox.text);
        Assert.Equal(0.5f, Alpha(call));
        // Space past the last line ends the call and loads Level0.
        Tap(KeyCode.Space);
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void OnDayThreeTheDoctorCallsAndThePictureDimsTheOtherWay()
    {
        DaughterCall call = Call(3);
        // Day three plays dayFour with the medic image, and the alpha starts at 1 and drops to
        // 0.5, the reverse of day zero.
        Assert.Equal("Hello?\nfour", call.dialogueBox.text);
        Assert.Same(call.medicImage, call.callerPanel.GetComponent<Image>().sprite);
        Assert.Equal(1f, Alpha(call));
        Tap(KeyCode.Space);
        Assert.Equal(0.5f, Alpha(call));
    }

    /// <summary>
    /// Day n plays the dialogue one after it: day 1 two, day 2 three, day 4 five.
    /// </summary>
    [Theory]
    [InlineData(1, "two")]
    [InlineData(2, "three")]
    [InlineData(4, "five")]
    public void EachDayHasItsCall(int day, string first)
    {
        Assert.Equal("Hello?\n" + first, Call(day).dialogueBox.text);
    }

    static PlantWatering Plants(int day)
    {
        Begin(day, 2);
        var plants = Scenes.Make("Plants").AddComponent<PlantWatering>();
        plants.background = Scenes.Make("Flower");
        plants.background.AddComponent<SpriteRenderer>();
        plants.actionBar = Image("Bar");
        plants.fullBar = Scenes.Make("Full");
        // The full bar is 200 high, so the zone from 0.4 to 0.6 is 0.2 in scale and starts 80 up,
        // 0.4 times 200, as checked below.
        plants.fullBar.AddComponent<RectTransform>().rect = new Rect(0, 0, 20, 200);
        plants.rightBar = Image("Zone");
        plants.waterBar = Scenes.Make("Water");
        plants.flower1 = Scenes.Blank<Sprite>("young");
        plants.flower2 = Scenes.Blank<Sprite>("grown");
        plants.flower3 = Scenes.Blank<Sprite>("withered");
        plants.minBarValue = 0.4f;
        plants.maxBarValue = 0.6f;
        plants.upSpeed = 25;
        plants.downSpeed = 0.05f;
        plants.timeTask = 1;
        Engine.Step(Frame);
        return plants;
    }

    [Fact]
    public void APressRaisesTheBarWhichSinksAndKeptInTheZoneItWatersThePlant()
    {
        PlantWatering plants = Plants(0);
        Assert.True(Playing("Water"));
        Assert.Same(plants.flower1, plants.background.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0.2f, plants.rightBar.transform.localScale.y, 3);
        Assert.Equal(80f, plants.rightBar.transform.position.y, 3);
        Tap(KeyCode.Space);
        // One tap raises the bar to 0.5, inside the zone, which gives it the good colour.
        Assert.Equal(0.5f, plants.actionBar.transform.localScale.y, 2);
        Assert.Equal(plants.actionBarGood, plants.actionBar.GetComponent<Image>().color);
        Engine.Run(0.5f);
        // At a downSpeed of 0.05, half a second takes 0.5 to about 0.475, under 0.48; with
        // timeTask 1, about a second of watering loads Level0 and stops the water.
        Assert.True(plants.actionBar.transform.localScale.y < 0.48f);
        Engine.Run(0.6f);
        Assert.Equal("Level0", Scene);
        Assert.False(Playing("Water"));
    }

    [Fact]
    public void HoldingTheButtonKeepsRaisingTheBar()
    {
        PlantWatering plants = Plants(1);
        // Holding Space for 0.04 s takes the bar to its full scale of 1, twice a single tap.
        HoldFor(KeyCode.Space, 0.04f);
        Assert.Equal(1f, plants.actionBar.transform.localScale.y, 2);
    }

    [Fact]
    public void OnDayTwoTheZoneHidesAndTheTaskEndsAnyway()
    {
        PlantWatering plants = Plants(2);
        // Day two uses the grown flower; by five seconds the zone is cleared, yet the task still
        // ends, around ten seconds in.
        Assert.Same(plants.flower2, plants.background.GetComponent<SpriteRenderer>().sprite);
        Engine.Run(5.1f);
        Assert.Equal(Color.clear, plants.rightBar.GetComponent<Image>().color);
        Assert.Equal("", Scene);
        Engine.Run(5f);
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void OnDayThreeTheZoneIsNarrower()
    {
        PlantWatering plants = Plants(3);
        // Day three narrows the zone from 0.2 to 0.12 of the bar.
        Assert.Equal(0.12f, plants.rightBar.transform.localScale.y, 3);
    }

    [Fact]
    public void OnDayFiveWateringStartsTheNextDay()
    {
        // Level6 is registered so the next-day load has a target.
        Engine.AddScene("Level6", () => { });
        PlantWatering plants = Plants(5);
        Assert.Same(plants.flower3, plants.background.GetComponent<SpriteRenderer>().sprite);
        // On day five watering moves to Level6 with day 6, task 0 and firstLoading set.
        Tap(KeyCode.Space);
        Engine.Run(1.1f);
        Assert.Equal("Level6", Scene);
        Assert.Equal(6, GameManager.instance.currentDay);
        Assert.Equal(0, GameManager.instance.currentTask);
        Assert.True(GameManager.instance.firstLoading);
    }

    static ReadBookTask Book(int day)
    {
        Begin(day, 2);
        var book = Scenes.Make("Book").AddComponent<ReadBookTask>();
        book.bar = Image("Frame");
        book.actionBar = Image("Underline");
        book.fullBar = Scenes.Make("Full");
        // The full bar is 100 wide; two markers at y = 0 and -30 each accept a fill between 0.4
        // and 0.6, filled at completeSpeed 1.
        book.fullBar.AddComponent<RectTransform>().rect = new Rect(0, 0, 100, 10);
        book.rightBar = Scenes.Make("Zone");
        book.markers = Scenes.Make("Lines");
        for (int i = 0; i < 2; i++) {
            var marker = Scenes.Make("Line" + i, book.markers.transform, 0, -30 * i).AddComponent<ReadBookMarker>();
            marker.minAcceptedValue = 0.4f;
            marker.maxAcceptedValue = 0.6f;
        }
        book.completeSpeed = 1;
        book.barFeedbackColor = Color.white;
        Engine.Step(Frame);
        return book;
    }

    /// <summary>
    /// Starts filling with Space, waits, and stops with Space.
    /// </summary>
    static void Underline(float seconds)
    {
        Tap(KeyCode.Space);
        Engine.Run(seconds);
        Tap(KeyCode.Space);
    }

    [Fact]
    public void SpaceInsideTheMarkerMovesToTheNextLineAndAfterTheLastTheTaskEnds()
    {
        ReadBookTask book = Book(0);
        Assert.True(Playing("book"));
        // 0.45 s lands inside 0.4 to 0.6, so the frame moves to the second line at y = -30 and the
        // underline resets; the second line closes the book.
        Underline(0.45f);
        Assert.Equal(new Vector3(0, -30, 0), book.bar.transform.position);
        Assert.Equal(0f, book.actionBar.transform.localScale.x);
        Underline(0.45f);
        Assert.True(Playing("bookClose"));
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void OutOfRangeOrOverfilledFlashesResetsAndBlocksInputUntilTheFlashFades()
    {
        ReadBookTask book = Book(1);
        // 0.1 s stops short of 0.4, so the frame flashes near full alpha and the fill resets;
        // Space is ignored until the flash clears.
        Underline(0.1f);
        Assert.True(book.bar.GetComponent<Image>().color.a > 0.8f);
        Assert.Equal(0f, book.actionBar.transform.localScale.x);
        Tap(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.Equal(0f, book.actionBar.transform.localScale.x);

        RunUntil(() => book.bar.GetComponent<Image>().color == Color.clear);
        // Filling for 1.1 s at speed 1 passes the full bar, which flashes and resets too, and the
        // frame stays on the first line.
        Tap(KeyCode.Space);
        Engine.Run(1.1f);
        Assert.Equal(0f, book.actionBar.transform.localScale.x);
        Assert.NotEqual(Color.clear, book.bar.GetComponent<Image>().color);
        Assert.Equal(new Vector3(0, 0, 0), book.bar.transform.position);
    }

    [Fact]
    public void OnDayFourTheLastLineStartsTheNextDay()
    {
        // Level5 is registered so day four's last line has a scene to load.
        Engine.AddScene("Level5", () => { });
        Book(4);
        Underline(0.45f);
        Underline(0.45f);
        Assert.Equal("Level5", Scene);
        Assert.Equal(5, GameManager.instance.currentDay);
    }

    static PhotoLookTask Photo(int day)
    {
        Begin(day, 2);
        var photo = Scenes.Make("PhotoTask").AddComponent<PhotoLookTask>();
        photo.photo = Image("Photo");
        photo.retro = Image("Back", null, false);
        // Distinct tints for the two scene colours let the tests tell which one is applied.
        photo.Scene3Color = new Color(0.8f, 0.7f, 0.5f);
        photo.Scene4Color = new Color(0.5f, 0.5f, 0.5f);
        Engine.Step(Frame);
        return photo;
    }

    [Fact]
    public void SpaceTurnsThePhotoAndSpaceAgainStartsTheNextDay()
    {
        Engine.AddScene("Level3", () => { });
        PhotoLookTask photo = Photo(2);
        Assert.Equal(photo.Scene3Color, photo.photo.GetComponent<Image>().color);
        // Space hides the photo and shows its back; Space again loads Level3 and sets day 3.
        Tap(KeyCode.Space);
        Assert.False(photo.photo.activeSelf);
        Assert.True(photo.retro.activeSelf);
        Tap(KeyCode.Space);
        Assert.Equal("Level3", Scene);
        Assert.Equal(3, GameManager.instance.currentDay);
    }

    [Fact]
    public void OnDayThreeThePhotoHasItsOwnTint()
    {
        // Day three applies Scene4Color instead of Scene3Color.
        PhotoLookTask photo = Photo(3);
        Assert.Equal(photo.Scene4Color, photo.photo.GetComponent<Image>().color);
    }
}
