/*
 * Main registers the scene builders, queues the scene named by the first argument (0 if none) and
 * runs one frame so that the load happens before the first status line. Each input line then goes
 * to Command. Command turns tap, wait and click into calls of Engine.RunFrame or a button handler,
 * and answers with Status or the usage text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: loads a scene, runs the frame loop at 60 frames a second, and passes the taps
/// and button clicks typed on standard input. After each command it prints one status line.
/// </summary>
public static class Program {
    public const float Frame = 1f / 60f;

    /// <summary>Each button's object, and the handler its click is wired to.</summary>
    static readonly Dictionary<string, (string button, Action click)> clicks = new Dictionary<string, (string, Action)> {
        // Each handler looks up its script at click time, so after a restart it reaches the copy
        // in the newly built scene.
        ["restart"] = ("RestartButton", () => Object.FindObjectOfType<RestartGame>().restartGame()),
        ["rate"] = ("RateButton", () => Object.FindObjectOfType<AdShowController>().reviewClick()),
        ["close-review"] = ("CloseButton", () => Object.FindObjectOfType<AdShowController>().hideReviewPanel()),
    };

    const string Usage = "usage: tap | wait SECONDS | click restart|rate|close-review";

    public static void Main(string[] args) {
        Scenes.Register();
        // LoadScene only queues the index; the scene is built inside the RunFrame call that
        // follows.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.RunFrame(Frame, false);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(Command(line));
    }

    public static string Command(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "tap") {
            Engine.RunFrame(Frame, true);
        } else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
            // Seconds round to whole frames: wait 0.25 runs 15 frames and wait 1.1 runs 66. A
            // value below half a frame, or a negative one, runs no frame.
            for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.RunFrame(Frame, false);
        } else if (words.Length == 2 && words[0] == "click" && clicks.TryGetValue(words[1], out var target)) {
            // Find sees only active objects, so a button under an inactive panel counts as off
            // screen and its handler is not called.
            if (GameObject.Find(target.button) == null) return $"the {words[1]} button is not on screen\n{Status()}";
            target.click();
            // One more frame carries out any scene load the handler queued, before Status reads
            // the scene.
            Engine.RunFrame(Frame, false);
        } else {
            return Usage;
        }
        return Status();
    }

    /// <summary>Game time, status, the player, the texts and panels on screen, tiles and beat sounds.</summary>
    public static string Status() {
        var parts = new List<string> { $"t {Time.time:0.00}" };
        var controller = Object.FindObjectOfType<PlayerFinalController>();
        // Left out when no active object has PlayerFinalController, as in build index 1.
        if (controller != null) parts.Add(controller.gameStatus.ToString());
        var player = GameObject.Find("Player");
        parts.Add($"player {player.transform.position} {player.GetComponent<SpriteRenderer>().sprite.name}");
        var cameras = Object.FindObjectsOfType<Camera>().Select(c => c.gameObject.name);
        if (cameras.Any()) parts.Add("camera " + string.Join(",", cameras));
        // Alpha is printed only below 1, for example " alpha 0.05" for a text that is fading in.
        string alpha(Color color) => color.a < 1f ? $" alpha {color.a:0.00}" : "";
        parts.Add("texts " + string.Join(", ", Object.FindObjectsOfType<Text>().Select(t => $"{t.gameObject.name} \"{t.text}\"{alpha(t.color)}")));
        parts.Add("buttons " + string.Join(", ", Object.FindObjectsOfType<Image>().Select(b => b.gameObject.name + alpha(b.color))));
        // Every active RectTransform is listed, with its y only when it is nonzero, such as
        // "GameEndPanel y -750" while the end panel slides.
        parts.Add("panels " + string.Join(", ", Object.FindObjectsOfType<RectTransform>()
            .Select(p => p.gameObject.name + (p.anchoredPosition.y != 0f ? $" y {p.anchoredPosition.y:0}" : ""))));
        parts.Add($"tiles {Object.FindObjectsOfType<destroyThisBlock>().Length}");
        parts.Add($"sounds {Object.FindObjectsOfType<AudioSourcDestroyer>().Length}");
        return string.Join(" | ", parts);
    }
}
