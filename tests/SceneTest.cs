using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>Runs the scenes as example/ builds them, through the stand-in's frame loop, and reads what is printed.</summary>
public abstract class SceneTest : IDisposable {
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest() {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    protected static PlayerFinalController Controller => Object.FindObjectOfType<PlayerFinalController>();
    protected static GameObject Player => GameObject.Find("Player");
    protected static destroyThisBlock[] Tiles => Object.FindObjectsOfType<destroyThisBlock>();

    protected static void Load(int index) {
        SceneManager.LoadScene(index);
        Step();
    }

    protected static void Step(bool tap = false) => Engine.RunFrame(Program.Frame, tap);

    protected static string Do(string command) => Program.Command(command);

    /// <summary>The text of the named object while it is on screen, else null.</summary>
    protected static string Shown(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    /// <summary>Scene 0 after the intro walk and the first tap.</summary>
    protected static PlayerFinalController Play() {
        Load(0);
        Do("wait 2.1");
        Do("tap");
        return Controller;
    }

    /// <summary>Runs frames until the next beat has spawned a tile.</summary>
    protected static void NextBeat() {
        var at = Controller.TilePosition;
        while (Controller.TilePosition.Equals(at)) Step();
    }

    /// <summary>Plays the automatic first hop, then misses the second beat: "Too Late" with a score of 1.</summary>
    protected static PlayerFinalController Die() {
        var controller = Play();
        NextBeat();
        Do("wait 0.6");
        NextBeat();
        while (controller.gameStatus == GameStatus.PLAYING) Step();
        return controller;
    }

    protected string Printed() {
        var printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static bool HasTileAt(Vector3 position) => Tiles.Any(t => t.transform.position.Equals(position));
}
