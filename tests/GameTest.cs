using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and builds its scene from the real scripts.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = Engine.FrameTime;

    protected GameTest()
    {
        Engine.Reset();
        Ring.ringing = false;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>The persistent managers, as the menu leaves them, on a day and task, coming from the house.</summary>
    protected static GameManager Begin(int day = 0, int task = 0)
    {
        Scenes.AddAll();
        Scenes.Audio();
        var game = Scenes.Make("GameManager").AddComponent<GameManager>();
        Engine.Step(Frame);
        game.currentDay = day;
        game.currentTask = task;
        game.currentScene = "Level0";
        return game;
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>A house with the managers and placeholder tasks out of reach, not yet started; the current task opens the given scene.</summary>
    protected static GameManager Room(int day, int task, bool firstLoading = false, string taskScene = "Kitchen")
    {
        GameManager game = Begin(day, task);
        game.firstLoading = firstLoading;
        Scenes.HouseBase();
        var tasks = Scenes.Make("Tasks").AddComponent<TaskManager>();
        for (int i = 0; i < 10; i++) {
            tasks.taskList.Add(Scenes.Task("Task" + i, 50 + 3 * i, i == task ? taskScene : "Kitchen"));
        }
        return game;
    }

    protected static void Tap(params KeyCode[] keys)
    {
        Engine.Press(keys);
        Engine.Step(Frame);
    }

    protected static void HoldFor(KeyCode key, float seconds)
    {
        Engine.Hold(key);
        Engine.Run(seconds);
        Engine.Release(key);
    }

    /// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds = 10)
    {
        for (float t = 0; !condition(); t += Frame) {
            Assert.True(t < seconds, "condition not reached in " + seconds + " s");
            Engine.Step(Frame);
        }
    }

    protected static Sound SoundNamed(string name)
    {
        AudioManager audio = AudioManager.instance;
        return audio.sounds.Concat(audio.music).Concat(audio.steps).Concat(audio.toothBrush).First(s => s.name == name);
    }

    protected static bool Playing(string name) => SoundNamed(name).source.isPlaying;

    /// <summary>The message on screen, or null when the panel is hidden.</summary>
    protected static string Shown()
    {
        GameObject panel = GameManager.instance.messagesPanel;
        return panel.activeSelf ? panel.GetComponentInChildren<TextMeshProUGUI>().text : null;
    }

    protected static Player ThePlayer => GameManager.instance.player;
}
