/*
 * Drives the whole example scene through GameScene. It covers the weapon cabin, weapon choice
 * through messages to the manager, panel buttons clicked by their drawn GUI content, the countdown
 * and round clock, the pause menu, the store icon, the UI camera strips and the target randomizer.
 * Cabin, Chosen and Round build on one another, each going one step further into a session, and
 * the other test classes reuse them. Engine, Input, GUI and Time are static and shared by every
 * test, which is why parallel test runs are turned off. Each step advances time with Frame or Run
 * before its state is read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The weapon cabin, the weapon choice and the round, in the example's scene.</summary>
public class RangeTests
{
    /// <summary>
    /// A new GameScene plus one frame, so every component in the cabin has started.
    /// </summary>
    internal static GameScene Cabin()
    {
        var scene = new GameScene();
        Engine.Frame(GameScene.FrameTime);
        return scene;
    }

    // The weapon chosen through WeaponSelector, which opens the panel's menu.
    internal static GameScene Chosen(string choice = "SelectM4")
    {
        var scene = Cabin();
        // RequireReceiver makes a misspelled choice fail, instead of being dropped silently.
        scene.manager.SendMessage(choice, null, SendMessageOptions.RequireReceiver);
        GameScene.Run(0.1f);
        return scene;
    }

    // From the cabin to the first second of a round: the weapon chosen, Shoot, Day, the countdown.
    internal static GameScene Round(string choice = "SelectM4")
    {
        var scene = Chosen(choice);
        GameScene.Click("Shoot");
        GameScene.Click("Day");
        // 4.2 s is past the countdown. The countdown test sees GO but no started game at 3.5 s,
        // and a started game by 4.5 s.
        GameScene.Run(4.2f);
        Assert.True(scene.panel.GameStarted);
        return scene;
    }

    /// <summary>
    /// The first object tagged WEAPON, or null when no weapon exists.
    /// </summary>
    internal static GameObject Weapon() => GameObject.FindWithTag("WEAPON");
    /// <summary>
    /// A control counts as shown when its GUITexture is enabled.
    /// </summary>
    static bool Shown(GameObject control) => control.GetComponent<GUITexture>().enabled;
    /// <summary>
    /// Sends a state name with balken as its argument. DontRequireReceiver lets the send go through
    /// even when nothing handles that state.
    /// </summary>
    static void Send(GameScene scene, string state) => scene.manager.SendMessage(state, scene.balken, SendMessageOptions.DontRequireReceiver);

    [Fact]
    public void ExampleSessionScoresAndEndsInTheCabin()
    {
        // Runs the scripted example session and discards its text output.
        var scene = Program.Play(TextWriter.Null);
        Assert.True(scene.panel.Score > 0);
        Assert.True(scene.panel.SPanel && scene.menuCam.active && scene.menu.active);
        Assert.Null(Weapon());
    }

    [Fact]
    public void ManagerSwitchesCabinCustomizeAndRange()
    {
        var scene = Cabin();
        Assert.True(scene.panel.SPanel && scene.menuCam.active && scene.menu.active && !scene.viewCam.active);
        Assert.False(Shown(scene.fireControl) || Shown(scene.viewControl) || scene.viewControl.GetComponent<Joystick>().enabled);
        scene.manager.SendMessage("SelectM4", null, SendMessageOptions.RequireReceiver);
        GameScene.Run(0.1f);
        var weaponCam = Weapon().GetComponent<Enable_Shootingcam>().cam;

        GameScene.Click("View");
        Assert.True(scene.panel.NormalPanel && scene.viewCam.active && Shown(scene.fireControl));
        Assert.False(scene.menuCam.active || scene.menu.active || Shown(scene.viewControl) || weaponCam.active);

        // The pause button is the drawn item at x = 20, and it is clicked by its content.
        GameScene.Click(GUI.drawn.First(d => d.rect.x == 20).content);
        GameScene.Click("Shoot");
        // Shoot creates a LEVEL object at the level dock.
        var level = GameObject.FindWithTag("LEVEL");
        Assert.Equal(scene.levelDock.transform.position, level.transform.position);
        Assert.True(scene.panel.SHOOT_Panel && scene.panel.StartRange && weaponCam.active);
        Assert.True(Shown(scene.fireControl) && Shown(scene.viewControl) && scene.viewControl.GetComponent<Joystick>().enabled);
        Assert.False(scene.menuCam.active || scene.viewCam.active);

        GameScene.Click(GUI.drawn.First(d => d.rect.x == 20).content);
        GameScene.Click("Select");
        Assert.Null(GameObject.FindWithTag("LEVEL"));
        Assert.Null(Weapon());
        Assert.True(scene.panel.SPanel && scene.menuCam.active && scene.menu.active);
    }

    [Fact]
    public void MovieCameraLookAndSecondRange()
    {
        var scene = Cabin();
        Send(scene, "CAMLOOK");
        Assert.Equal(scene.camdock.transform.position, scene.cCam.transform.position);
        scene.manager.SendMessage("SelectM4", null, SendMessageOptions.RequireReceiver);
        // Choosing a weapon sets Menu, as the last check of this test shows. Clearing it here lets
        // the range state be checked on its own.
        scene.panel.Menu = false;
        Send(scene, "shootingrange_2");
        Assert.True(scene.panel.SHOOT_Panel && !scene.panel.StartRange && Shown(scene.viewControl));
        Assert.False(scene.menuCam.active || scene.viewCam.active);
        Assert.Null(GameObject.FindWithTag("LEVEL"));

        // PlayMovie plays the intro, removes the weapon and returns to the cabin with the
        // selection panel texture.
        Send(scene, "PlayMovie");
        Engine.Frame(GameScene.FrameTime);
        Assert.Equal(new[] { "IntroSOLNOTIA.mp4" }, Handheld.movies);
        Assert.Null(Weapon());
        Assert.True(scene.panel.SPanel && scene.menuCam.active && scene.menu.active);
        Assert.True(scene.balken.active);
        Assert.Equal("SelectionPanel", scene.panel.guiTexture.texture.name);
        scene.manager.SendMessage("SelectM4", null, SendMessageOptions.RequireReceiver);
        Assert.True(scene.panel.Menu);
    }

    [Fact]
    public void EachWeaponChoiceReplacesTheWeaponAndOpensThePanelMenu()
    {
        var scene = Cabin();
        string[] choices = { "SelectM4", "SelectM16", "SelectMp5", "SelectAk47", "SelectFn2000", "STEYER_AUG", "FN_TACTICAL",
            "PUMP_ACTION", "SelectMac10", "SelectP90", "SelectTec9", "SelectRpg7", "M_LAUNCHER", "COMPACT", "SelectGlock17",
            "SelectGlock19", "SelectGlock35", "MAKAROV" };
        foreach (var choice in choices)
        {
            var old = Weapon();
            // The two launcher choices expect "Missile Launcher", the pistol choices and every
            // SelectGlock… expect "Pistol", and every other choice, SelectMac10 for example,
            // expects "Rifle M4".
            string expected = choice is "SelectRpg7" or "M_LAUNCHER" ? "Missile Launcher"
                : choice is "FN_TACTICAL" or "PUMP_ACTION" or "MAKAROV" || choice.StartsWith("SelectGlock") ? "Pistol" : "Rifle M4";
            // A level and a cleared Menu are set up before each choice, so the checks below show
            // that the choice removes the level and reopens the menu.
            Object.Instantiate(scene.level, Vector3.zero, Quaternion.identity);
            scene.panel.Menu = false;
            scene.manager.SendMessage(choice, null, SendMessageOptions.RequireReceiver);
            Engine.Frame(GameScene.FrameTime);
            // A destroyed object compares false. On the first pass no weapon exists yet, and null
            // is false as well.
            Assert.False(old);
            Assert.Equal(expected, GameObject.FindGameObjectsWithTag("WEAPON").Single().name);
            Assert.Equal(scene.weaponSpawn.transform.position, Weapon().transform.position);
            Assert.True(scene.panel.Menu && scene.panel.SelectionDone && Shown(scene.fireControl) && scene.viewCam.active && scene.dome.active);
            Assert.False(scene.menuCam.active || scene.menu.active);
            Assert.Equal(scene.camdock.transform.position, scene.cCam.transform.position);
            Assert.Null(GameObject.FindWithTag("LEVEL"));
        }
    }

    [Fact]
    public void StartSimButtonsReplaceTheWeaponAndSelectReopensThem()
    {
        // Builds only a Start_Sim menu and a Select button, without a GameScene, and gives every
        // weapon slot a WEAPON-tagged prefab.
        Engine.Reset();
        var menu = GameScene.Make("Menu");
        var sim = GameScene.Add<Start_Sim>(menu);
        var select = GameScene.Add<Select>(GameScene.Make("Select"));
        select.Menu = sim.Menu = menu.transform;
        sim.WEAPONSPAWNPOINT = GameScene.Make("Spawn", "Untagged", null, new Vector3(1, 2, 3)).transform;
        sim.xfactor = 10; sim.yfactor = 30; sim.xdistancefact = 12; sim.ydistancefact = 12; sim.yposition = 700;
        Transform Prefab(string name) => Engine.MakePrefab(GameScene.Make(name, "WEAPON")).transform;
        sim.M4 = Prefab("M4"); sim.M16 = Prefab("M16"); sim.MP5 = Prefab("MP5"); sim.AK47 = Prefab("AK47");
        sim.FN2000 = Prefab("FN2000"); sim.Steyer = Prefab("Steyer"); sim.AShotgun = Prefab("AShotgun");
        sim.PoliceShotgun = Prefab("PoliceShotgun"); sim.Uzzi = Prefab("Uzzi"); sim.MachinePistol1 = Prefab("MachinePistol1");
        sim.MachinePistol2 = Prefab("MachinePistol2"); sim.RPG7 = Prefab("RPG7"); sim.MissileLauncher = Prefab("MissileLauncher");
        sim.Compact = Prefab("Compact");
        Engine.Frame(GameScene.FrameTime);
        // Every drawn button except Select is a weapon button. There are 14 of them, laid out at
        // two distinct x positions, so in two columns.
        var buttons = GUI.drawn.Where(d => d.content != "Select").ToList();
        Assert.Equal(14, buttons.Count);
        Assert.Equal(2, buttons.Select(b => b.rect.x).Distinct().Count());

        // The button labelled "P-90" spawns the prefab in the MachinePistol1 slot at the spawn
        // point. The click then hides the weapon menu until Select removes the weapon.
        GameScene.Click("P-90");
        Assert.Equal("MachinePistol1", Weapon().name);
        Assert.Equal(new Vector3(1, 2, 3), Weapon().transform.position);
        Assert.False(sim.enabled);
        Assert.Equal("Select", GUI.drawn.Single().content);
        GameScene.Click("Select");
        Assert.Null(Weapon());
        Assert.True(sim.enabled);
    }

    [Theory]
    [InlineData("Select")]
    [InlineData("Shoot")]
    [InlineData("View")]
    public void ScoreScreenButtonsSendTheirState(string button)
    {
        var scene = Round();
        // With 0.5 s left on the clock, one second of running ends the round and opens the score
        // screen.
        scene.panel.GameTime = 0.5f;
        GameScene.Run(1);
        Assert.True(scene.panel.ScoreDisplay && !scene.panel.GameStarted);
        Assert.Equal("ScorePanel", scene.panel.guiTexture.texture.name);
        GameScene.Click(button);
        // Each check ties exactly one button to its outcome. For the other two buttons the
        // combined condition must be false.
        Assert.Equal(button == "Select", scene.menuCam.active && scene.panel.SPanel);
        Assert.Equal(button == "Shoot", GameObject.FindWithTag("LEVEL") && scene.panel.StartRange);
        Assert.Equal(button == "View", scene.viewCam.active && scene.panel.Menu);
    }

    [Fact]
    public void SelectOnTheScoreScreenClosesItSoASecondRoundStarts()
    {
        var scene = Round();
        scene.panel.GameTime = 0.5f;
        GameScene.Run(1);
        GameScene.Click("Select");
        // Select leaves none of the score screen's buttons or labels drawn, so a new weapon choice
        // and a Night round can start cleanly.
        Assert.DoesNotContain(GUI.drawn, d => d.content is "Select" or "Shoot" or "View" || d.kind == "Label");
        scene.manager.SendMessage("SelectM4", null, SendMessageOptions.RequireReceiver);
        GameScene.Run(0.1f);
        Assert.Single(GUI.drawn, d => d.content == "Select");
        GameScene.Click("Shoot");
        GameScene.Click("Night");
        GameScene.Run(4.2f);
        Assert.True(scene.panel.GameStarted);
    }

    [Fact]
    public void RoundCountsDownThenRunsTheClockAndRaisesTargets()
    {
        var scene = Chosen();
        Assert.Equal("MenuPanel", scene.panel.guiTexture.texture.name);
        GameScene.Click("Shoot");
        Assert.Equal("ShootingPanel", scene.panel.guiTexture.texture.name);
        GameScene.Click("Day");
        Assert.True(scene.day.active && !scene.cycle.active && scene.panel.countdown);
        // The countdown starts at "3" and shows GO at 3.5 s, but the game starts only within the
        // next second.
        Assert.Contains(GUI.drawn, d => d.content == "3");
        GameScene.Run(3.5f);
        Assert.Contains(GUI.drawn, d => d.content == "GO");
        Assert.False(scene.panel.GameStarted);
        GameScene.Run(1);
        Assert.True(scene.panel.GameStarted);
        // The clock starts at 03:00 and the score label at 0, and one second later the clock shows
        // 02:59.
        Assert.Contains(GUI.drawn, d => d.content == "03:00");
        Assert.Contains(GUI.drawn, d => d.content == "0" && d.kind == "Label");
        GameScene.Run(1);
        Assert.Contains(GUI.drawn, d => d.content == "02:59");
        Assert.Single(GameObject.FindGameObjectsWithTag("WOOD"));
        // About 0.1 s left shows as 00:01, so partial seconds are rounded up.
        scene.panel.GameTime = 0.1f;
        Engine.Frame(GameScene.FrameTime);
        Assert.Contains(GUI.drawn, d => d.content == "00:01");
    }

    [Fact]
    public void CancelInTheLightingChooserOpensTheMenu()
    {
        var scene = Chosen();
        GameScene.Click("Shoot");
        GameScene.Click("Cancel");
        // Cancel opens the menu and stops time, with neither the range nor the countdown started.
        Assert.True(scene.panel.Menu && scene.panel.MenuDisplay && scene.dome.active);
        Assert.False(scene.panel.StartRange || scene.panel.countdown);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseMenuHoldsTimeUntilAChoiceAndInterruptsTheCountdown()
    {
        var scene = Chosen();
        GameScene.Click("Shoot");
        GameScene.Click("Day");
        GameScene.Click(GUI.drawn.First(d => d.rect.x == 20).content);
        Assert.True(scene.panel.Menu);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, five seconds of frames leave the countdown on "3". Select restores
        // time but the round never starts, and the cabin panel returns.
        GameScene.Run(5);
        Assert.Equal("3", scene.panel.Timeranimation.name);
        GameScene.Click("Select");
        Assert.Equal(1, Time.timeScale);
        GameScene.Run(5);
        Assert.False(scene.panel.GameStarted);
        Assert.True(scene.panel.SPanel);
    }

    [Fact]
    public void AppIconOpensTheStoreOfTheIconShown()
    {
        var scene = Round();
        // Each pass clicks the icon currently shown and expects exactly one store request for that
        // icon. The icon shown next then follows IconRandom: 0 gives GunsApp, anything else gives
        // GndApp.
        for (int i = 0; i < 4; i++)
        {
            string shown = scene.panel.AppIcon.name;
            Application.requests.Clear();
            GameScene.Click(shown);
            Assert.Equal("OpenURL market://details?id=" + (shown == "GunsApp" ? "YOUR_FIRST_APP_ID" : "YOUR_SECOND_APP_ID"), Application.requests.Single());
            Assert.Equal(scene.panel.IconRandom == 0 ? "GunsApp" : "GndApp", scene.panel.AppIcon.name);
        }
    }

    [Fact]
    public void SideStripsTurnTheUICamera()
    {
        var scene = Cabin();
        var turn = scene.uiCamera.GetComponent<UICameraTurn>();
        // Holding the mouse on the left strip for one second turns the UI camera by speed degrees,
        // so speed is degrees per second.
        GameScene.Point(new Vector2(100, 500));
        Input.SetKey(KeyCode.Mouse0, true);
        GameScene.Run(1);
        Assert.Equal(turn.speed, scene.uiCamera.transform.localEulerAngles.y, 0);
        GameScene.Point(new Vector2(1800, 500));
        GameScene.Run(1);
        Input.SetKey(KeyCode.Mouse0, false);
        // A second on the right strip turns it back. The angle ends near 0, which may read as just
        // under 360.
        float y = scene.uiCamera.transform.localEulerAngles.y;
        Assert.True(y < 0.1f || y > 359.9f);
    }

    // A level on the range, all targets down, and its randomizer started with seed 3: raises at 0, 7,
    // 13 and 19 s; the one at 7 s waits 7 s and the next comes after 6.
    static (GameScene, Target_Randomizer) RaisingTargets()
    {
        var scene = Cabin();
        Object.Instantiate(scene.level, Vector3.zero, Quaternion.identity);
        GameScene.Run(1);
        // The first second lowers every target, so the randomizer starts from none raised.
        Assert.Empty(GameObject.FindGameObjectsWithTag("WOOD"));
        var randomizer = GameObject.FindWithTag("Randomizer").GetComponent<Target_Randomizer>();
        // The seed is set just before NewRandomize, so the raise schedule described above is
        // repeatable.
        Random.seed = 3;
        randomizer.NewRandomize();
        return (scene, randomizer);
    }

    [Fact]
    public void TargetsRiseOneAtATimeGoDownAfterSixOrSevenSecondsOrWhenShot()
    {
        var (scene, randomizer) = RaisingTargets();
        GameScene.Run(1);
        var first = randomizer.TargetToActivate;
        // One second in, only the first target's board carries WOOD. It plays its up clip from the
        // start at speed 0.2.
        Assert.Equal(new[] { first.GetComponent<TargetDamageHandler>().TargetObject }, GameObject.FindGameObjectsWithTag("WOOD"));
        Assert.Equal("Target_Clip_Up", first.animation.playing);
        Assert.Equal(0.2f, first.animation["Target_Clip_Up"].speed);
        Assert.Equal(0, first.animation["Target_Clip_Up"].time);
        GameScene.Run(4.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("WOOD"));
        GameScene.Run(2.5f);
        // At 8 s the up clip runs at −0.2, lowering the first target, and the randomizer has moved
        // on to another target.
        Assert.Equal(-0.2f, first.animation["Target_Clip_Up"].speed);
        var board = GameObject.FindGameObjectsWithTag("WOOD").Single();
        Assert.NotEqual(first, randomizer.TargetToActivate);

        // The first 5-point hit leaves the board up. The second brings the score to 10, and the
        // board is gone within 0.6 s.
        board.SendMessage("ApplyDamage", 5f, SendMessageOptions.RequireReceiver);
        Assert.True(board.active);
        board.SendMessage("ApplyDamage", 5f, SendMessageOptions.RequireReceiver);
        Assert.Equal(10, scene.panel.Score);
        GameScene.Run(0.6f);
        Assert.False(board.active);
    }

    [Fact]
    public void EachTargetGoesDownSixOrSevenSecondsAfterItsOwnRaise()
    {
        RaisingTargets();
        var raised = new Dictionary<GameObject, float>();
        // Steps frame by frame through 21 s, the span of the seeded schedule. It records the first
        // time each board is seen up.
        for (int frame = 0; frame < 21 / GameScene.FrameTime; frame++)
        {
            Engine.Frame(GameScene.FrameTime);
            var up = GameObject.FindGameObjectsWithTag("WOOD");
            Assert.True(up.Length <= 2);
            foreach (var board in up)
            {
                raised.TryAdd(board, Time.time);
                // No board stays up 7.1 s or longer, and none goes down before 5.9 s. At most two
                // are up at any one time.
                Assert.True(Time.time - raised[board] < 7.1f);
            }
            foreach (var board in raised.Keys.Except(up).ToList())
            {
                Assert.True(Time.time - raised[board] > 5.9f);
                raised.Remove(board);
            }
        }
    }
}
