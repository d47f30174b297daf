/*
 * Drives the main menu: the first key shows the start image, and only after it does Return start
 * day one or Escape quit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstKeyShowsStartThenReturnClicksStopsMusicAndLoadsTheFirstDay()
    {
        Scenes.AddAll();
        Load("MainMenu");
        var menu = Object.FindObjectOfType<MainMenu_manager>();
        Assert.True(Playing("menu"));

        Tap(KeyCode.Return);
        Assert.Same(menu.startGame, menu.panel.GetComponent<Image>().sprite);
        Assert.Equal("MainMenu", Scene);

        // The second Return plays the click, stops the menu music and loads Level0.
        Tap(KeyCode.Return);
        Assert.True(Playing("click"));
        Assert.False(Playing("menu"));
        Assert.Equal("Level0", Scene);
    }

    [Fact]
    public void EscapeQuitsOnlyAfterTheFirstKey()
    {
        Scenes.AddAll();
        Load("MainMenu");
        Tap(KeyCode.Escape);
        Assert.False(Engine.QuitCalled);
        Tap(KeyCode.Escape);
        Assert.True(Engine.QuitCalled);
    }
}
