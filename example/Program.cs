using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The console host: what the engine's player does for this game. It loads the menu and runs frames
// from typed lines: "Return" or "J K" press keys for one frame (and one more frame runs to show the
// result), "RightArrow 1.5" holds a key that long, "wait 2" runs with no key. After each line it
// prints the scene, the message on screen, the player's position and whether the alarm rings.
// The game's Debug.Log goes to standard error.
TextWriter screen = Console.Out;
Console.SetOut(Console.Error);
Scenes.AddAll();
SceneManager.LoadScene(0);
Engine.Step(Engine.FrameTime);

string line;
while (!Engine.QuitCalled && (line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
        if (words[0] == "wait") {
            Engine.Run(seconds);
        } else if (Enum.TryParse(words[0], true, out KeyCode key)) {
            Engine.Hold(key);
            Engine.Run(seconds);
            Engine.Release(key);
        } else {
            screen.WriteLine("unknown key: " + words[0]);
            continue;
        }
    } else {
        var keys = new KeyCode[words.Length];
        int known = 0;
        while (known < words.Length && Enum.TryParse(words[known], true, out keys[known])) {
            known++;
        }
        if (known < words.Length) {
            screen.WriteLine("unknown key: " + words[known]);
            continue;
        }
        Engine.Press(keys);
        Engine.Step(Engine.FrameTime);
        Engine.Step(Engine.FrameTime);
    }

    string status = "[" + SceneManager.GetActiveScene().name + "]";
    GameManager game = GameManager.instance;
    if (game != null && game.messagesPanel != null && game.messagesPanel.activeSelf) {
        status += " message: \"" + game.messagesPanel.GetComponentInChildren<TextMeshProUGUI>().text + "\"";
    }
    if (game != null && game.player != null) {
        status += " player: " + game.player.transform.position;
    }
    if (Ring.ringing) {
        status += " alarm ringing";
    }
    screen.WriteLine(status);
}
screen.WriteLine(Engine.QuitCalled ? "quit" : "end of input");
