// Plays one session of the game on the stand-in engine, as a player would, and prints what happens.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays one scripted session against a fresh GameScene. It selects the M4, clicks Shoot and Day,
/// waits out four countdown seconds, holds fire for 1.5 s, reloads, and then runs in 30-second
/// steps until the round ends and it clicks Select. After each stage it logs the panel's flags, the
/// weapon found by its tag, the time scale and the last frame's draws. It returns the scene so a
/// caller can inspect it afterwards.
/// </summary>
public static class Program
{
    public static void Main() => Play(Console.Out);

    public static GameScene Play(TextWriter log)
    {
        var scene = new GameScene();
        var panel = scene.panel;
        void State(string step) => log.WriteLine($"{step}: panel {panel.guiTexture.texture.name}, SPanel={panel.SPanel} NormalPanel={panel.NormalPanel} " +
            $"SHOOT_Panel={panel.SHOOT_Panel} MPanel={panel.MPanel} Menu={panel.Menu} ScoreDisplay={panel.ScoreDisplay}, " +
            $"weapon {GameObject.FindWithTag("WEAPON")?.name ?? "none"}, time scale {Time.timeScale}");
        void Screenshot()
        {
            foreach (var draw in GUI.drawn) log.WriteLine("  drawn: " + draw);
        }

        // One frame first, so that the scripts wake and start and OnGUI fills GUI.drawn before the
        // first log and the first Click.
        Engine.Frame(GameScene.FrameTime);
        State("weapon cabin");
        Screenshot();

        scene.manager.SendMessage("SelectM4", null, SendMessageOptions.RequireReceiver);
        GameScene.Run(0.2f);
        State("weapon chosen");
        Screenshot();

        GameScene.Click("Shoot");
        State("Shoot");
        Screenshot();

        GameScene.Click("Day");
        for (int i = 0; i < 4; i++)
        {
            log.WriteLine("countdown: " + panel.Timeranimation.name);
            GameScene.Run(1);
        }
        State("round started");
        Screenshot();

        GameScene.Run(1);
        var raised = panel.RandomScript.TargetToActivate;
        log.WriteLine($"target raised: {raised.name}");
        var weapon = GameObject.FindWithTag("WEAPON");
        GameScene.Press(scene.fireControl);
        GameScene.Run(1.5f);
        GameScene.Release();
        // This is the live list of the weapon found before firing, so it also holds the reload
        // sound counted two lines below.
        var sounds = weapon.audio.played;
        log.WriteLine($"fire held 1.5 s: {sounds.Count(s => s == "shot")} shot sounds, {sounds.Count(s => s == "wood hit")} hits, " +
            $"{sounds.Count(s => s == "empty")} empty clicks, score {panel.Score}");
        GameScene.Press(scene.reloadControl);
        GameScene.Release();
        log.WriteLine($"reload: {sounds.Count(s => s == "reload")} reload sound");

        while (panel.GameStarted)
        {
            // The clock is the last drawn content containing ':'. If nothing like that was drawn,
            // Last throws.
            log.WriteLine("clock: " + GUI.drawn.Last(d => d.content.Contains(':')).content + ", score " + panel.Score);
            GameScene.Run(30);
        }
        State("time is up");
        Screenshot();

        GameScene.Click("Select");
        State("back in the cabin");
        log.WriteLine($"final score: {panel.Score}");
        return scene;
    }
}
