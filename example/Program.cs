/*
 * Does the engine's part for the game's scripts: builds the scene, runs the first frame, then reads
 * commands from standard input, one a line, and prints the state after each. A button's name taps
 * it; "f1" releases the F1 key; "wait N" runs N frames of 0.02 s; "quit" ends, as do the end of the
 * input and Application.Quit. The engine's log goes to standard error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        var scene = Scene.Build();
        var quit = false;
        Application.quitting += () => quit = true;
        PlayerLoop.Step();
        Print(scene);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            if (words[0] == "f1")
                Input.ReleaseKey(KeyCode.F1);
            else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out var frames))
                for (var i = 0; i < frames && !quit; i++)
                    PlayerLoop.Step();
            else if (!scene.Buttons.ContainsKey(words[0]))
                Console.WriteLine("unknown command: " + line + " (buttons: " + string.Join(" ", scene.Buttons.Keys) +
                                  "; f1, wait N, quit)");
            else if (!scene.Click(words[0]))
                Console.WriteLine(words[0] + ": not taken");
            Print(scene);
        }
    }

    private static void Print(Scene scene)
    {
        var main = scene.Controller;
        Console.WriteLine("> panels: " + string.Join(" ", scene.Panels.Where(Shown).Select(p => p.name)));
        Console.WriteLine("  texts: " + string.Join(" ", Texts(scene.Canvas.transform)
            .Where(t => t.enabled && t.gameObject.activeInHierarchy).Select(t => t.name + "=" + t.text)));
        var images = new[]
        {
            main.MainMonkey, Shown(main.InfoScreenGO) ? main.InfoScreenGO : null,
            Shown(scene.Bonus.BonusGO) ? scene.Bonus.BonusMOnkey : null
        };
        Console.WriteLine("  images: " + string.Join(" ", images.Where(i => i != null)
            .Select(i => i.name + "=" + i.GetComponent<Image>().sprite.name)));
        Console.WriteLine("  reels: " + string.Join(" | ", main.Drums.Select(d => string.Join(" ",
            Enumerable.Range(1, 3).Select(k => d.transform.GetChild(k).GetComponent<Image>().sprite.name)))));
        if (main.RiskRoundGO.activeSelf)
            Console.WriteLine("  cards: " + string.Join(" ", main.RiskRoundCards.Select(c => c.GetComponent<Image>().sprite.name)));
    }

    // The info screen stays active above the screen until ShowInfo slides it in.
    private static bool Shown(GameObject panel) =>
        panel.activeSelf && panel.transform.localPosition.y < Screen.height;

    private static IEnumerable<Text> Texts(Transform parent) =>
        parent.Cast<Transform>().SelectMany(Texts).Prepend(parent.GetComponent<Text>()).Where(t => t != null);
}
