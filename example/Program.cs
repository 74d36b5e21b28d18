using System;
using System.Linq;
using UnityEngine;

// The engine's part: opens the first scene, runs frames and plays a short round as a player would.
public static class Program
{
    public static void Main()
    {
        Scenes.First();
        // About six frames let Start messages and any pending scene load run, since Engine.Frame
        // applies a load only at the end of a frame.
        Run(0.1f);
        Console.WriteLine($"Game started: menu waiting, time scale {Time.timeScale}");

        // The menu's Start button.
        var menu = Engine.Find("MenuManager").GetComponent<MenuManager>();
        menu.PlaySoundUI(Scenes.Clip("Click"));
        menu.StartGame();
        // This runs about 4.1 s of frames; the tests expect a creature every two seconds at first,
        // so two should be in the scene by now.
        Run(4.1f);

        // Engine.Frame compares mouseHeld with the previous frame, so the first held frame is a
        // button-down at (-1, 1) and the first released one is a button-up at (0.5, 1).
        Engine.mouseHeld = true;
        Engine.mousePosition = new Vector2(-1, 1);
        Run(0.1f);
        Engine.mouseHeld = false;
        Engine.mousePosition = new Vector2(0.5f, 1);
        Run(0.1f);
        var line = Engine.Find("Line0").GetComponent<LineRenderer>();
        Console.WriteLine($"Line drawn from {line.GetPosition(0)} to {line.GetPosition(1)}");

        // Physics' part: the first creature spawned touches the first cocoon.
        var creature = Engine.Objects.First(o => o.name.EndsWith("(Clone)"));
        Console.WriteLine($"{creature.name} touches Cocoon0");
        // Cocoon0's collider is a trigger, so both sides get OnTriggerEnter2D.
        Engine.Contact(creature.GetComponent<Collider2D>(), Engine.Find("Cocoon0").GetComponent<Collider2D>());
        Run(0.1f);

        foreach (var text in new[] { "scoreboard", "highscore" })
        {
            Console.WriteLine(Engine.Find(text).GetComponent<TMPro.TextMeshProUGUI>().text);
        }
        for (int i = 0; i < 4; i++)
        {
            Console.WriteLine($"Cocoon{i} health: {Engine.Find("Cocoon" + i).GetComponent<WebCocoon>().health}");
        }
        Console.WriteLine("Sounds: " + string.Join(", ", SoundManager.instance._effectSource.played.Select(c => c.name)));
    }

    private static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.Frame();
        }
    }
}
