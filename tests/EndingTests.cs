/*
 * Checks the game's closing scripts frame by frame: the end fade and exit trigger, the final call
 * and credits, the delayed credits panel, the mirror and the audio manager that persists across
 * loads. Each test builds its objects through the base class, runs the engine for set seconds,
 * then asserts scene names, colours, active flags and which named sounds play.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The end of the game, the credits, the mirror and the sound manager.</summary>
public class EndingTests : GameTest
{
    [Fact]
    public void TheLastSceneFadesInAndTheFinalTriggerFadesOutToTheFinalScene()
    {
        // Registers the final scene under this name with an empty builder, so the load at the end
        // has a target whose name can be checked.
        Engine.AddScene("FineBastaCosi", () => { });
        Room(6, 0);
        var fade = Scenes.Make("Fade").AddComponent<SpriteRenderer>();
        var end = fade.gameObject.AddComponent<EndGameManager>();
        end.newColor = Color.white;
        GameObject exit = Scenes.Make("Exit", null, 2);
        exit.AddComponent<Collider2D>().isTrigger = true;
        exit.AddComponent<FinalFade>();
        Engine.Step(Frame);
        // Input is switched off by the test itself, so the later check shows that the finished
        // fade gives it back.
        ThePlayer.isInputEnable = false;
        Assert.True(Playing("toc"));
        Assert.Equal(Color.black, fade.color);

        // Just over six seconds takes the panel from black to the manager's target colour, white
        // here.
        Engine.Run(6.1f);
        Assert.Equal(Color.white, fade.color);
        Assert.True(ThePlayer.isInputEnable);

        HoldFor(KeyCode.RightArrow, 0.5f);
        // About three seconds after the exit is reached the scene still has no name, because Room
        // never loads one; it changes within the next 0.6 s.
        Engine.Run(2.5f);
        Assert.Equal("", Scene);
        Engine.Run(0.6f);
        Assert.Equal("FineBastaCosi", Scene);
    }

    [Fact]
    public void TheFinalCallGoesLineByLineThenCreditsThenAnyKeyQuits()
    {
        Begin(6, 0);
        var final = Scenes.Make("Final").AddComponent<FinalSceneSystem>();
        final.endCall = ScriptableObject.CreateInstance<DialogueCall>();
        final.endCall.lines = new List<string> { "Mum?", "I'm here", "Goodbye" };
        // Only the second line has a lock time, half a second, during which Space is ignored and
        // the button hidden.
        final.endCall.times = new List<float> { 0, 0.5f, 0 };
        final.dialogueBox = Scenes.UI<TextMeshProUGUI>("Line", null);
        final.interactionButton = Scenes.Make("Button");
        final.pannelloCrediti = Scenes.Make("Credits");
        final.pannelloCrediti.SetActive(false);
        Engine.Step(Frame);
        Assert.Equal("Mum?", final.dialogueBox.text);

        Tap(KeyCode.Space);
        Assert.Equal("I'm here", final.dialogueBox.text);
        Assert.False(final.interactionButton.activeSelf);
        Tap(KeyCode.Space);
        Assert.Equal("I'm here", final.dialogueBox.text);
        Engine.Run(0.6f);
        Tap(KeyCode.Space);
        Assert.Equal("Goodbye", final.dialogueBox.text);

        // Space past the last line opens the credits instead of ending, and after that any key, A
        // here, quits.
        Tap(KeyCode.Space);
        Assert.True(final.pannelloCrediti.activeSelf);
        Assert.True(Playing("credits"));
        Assert.False(Engine.QuitCalled);
        Tap(KeyCode.A);
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void CreditsComeFiveSecondsAfterTheSceneStarts()
    {
        Begin();
        AudioManager.instance.PlayMusic("morning");
        var credits = Scenes.Make("Credits").AddComponent<Credits>();
        credits.creditsPanel = Scenes.Make("Panel");
        credits.creditsPanel.SetActive(false);
        // Morning music runs first so the credits music can be seen to replace it; 4.9 s and then
        // 0.2 s bracket the five-second delay.
        Engine.Run(4.9f);
        Assert.False(credits.creditsPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(credits.creditsPanel.activeSelf);
        Assert.True(Playing("credits"));
        Assert.False(Playing("morning"));
    }

    [Fact]
    public void AnyKeyPutsTheMirrorAway()
    {
        GameObject mirror = Scenes.Make("Mirror");
        mirror.AddComponent<Mirror_behaviour>();
        Engine.Run(1f);
        Assert.True(mirror.activeSelf);
        Tap(KeyCode.Q);
        Assert.False(mirror.activeSelf);
    }

    [Fact]
    public void OnePersistentManagerGivesEachSoundItsOwnSourceAndPlaysAndStopsByName()
    {
        Scenes.AddAll();
        Load("MainMenu");
        AudioManager audio = AudioManager.instance;
        var all = audio.sounds.Concat(audio.music).Concat(audio.steps).Concat(audio.toothBrush).ToList();
        // Distinct sources mean no two entries share one, and the next check puts all of them on
        // the manager's own object.
        Assert.Equal(all.Count, all.Select(s => s.source).Distinct().Count());
        Assert.All(all, s => Assert.Same(audio.gameObject, s.source.gameObject));

        Load("MainMenu");
        Assert.Same(audio, AudioManager.instance);
        Assert.True(audio);
        Assert.Same(audio.sounds[0].source, all[0].source);

        audio.Play("click");
        audio.PlayRandomStep();
        audio.PlayRandomToothBrush();
        Assert.True(Playing("click") && Playing("step") && Playing("brush"));
        audio.StopSounds();
        audio.StopMusic();
        Assert.False(Playing("click") || Playing("menu"));

        audio.LatePlay("telephone");
        Engine.Run(4.9f);
        Assert.False(Playing("telephone"));
        Engine.Run(0.2f);
        Assert.True(Playing("telephone"));
    }

    [Fact]
    public void AnUnknownSoundNameIsIgnored()
    {
        Scenes.AddAll();
        Load("MainMenu");
        AudioManager audio = AudioManager.instance;
        audio.StopMusic();
        // Each name goes to the wrong list: menu is music but is passed to Play, click is a sound
        // but is passed to PlayMusic, so neither may start.
        audio.Play("menu");
        audio.PlayMusic("click");
        audio.LatePlay("nothing");
        Engine.Run(5.1f);
        Assert.DoesNotContain(audio.sounds.Concat(audio.music), s => s.source.isPlaying);
    }
}
