/*
 * Checks the sniper rifle, MouseLook sensitivity, the placement of the on-screen controls and the
 * order of mouse events the dispatcher sends. Every test starts from a fresh scene, either through
 * Engine.Reset in SniperScene or through a new GameScene. After that it drives input and time
 * through the static Input and Engine types. The helpers Hold and TurnBy change input and then run
 * exactly one frame of FrameTime, so each assertion reads the state the components left after that
 * frame. Probe writes down the mouse callbacks it receives, in order, so a whole sequence can be
 * compared as one string.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>The sniper rifle with MouseLook, and the on-screen controls.</summary>
public class PlayerTests
{
    /// <summary>
    /// Builds a player that carries MouseLook and a rifle child with four animation clips, a
    /// muzzle, a shell, two cameras, a start point, a decal prefab and tagged audio sources. It
    /// also places a wall and runs one frame, so the components have started before any test input
    /// arrives. The static Rifle.SnipFlag2 is set to true before the rifle is added.
    /// </summary>
    static (Rifle rifle, GameObject player, GameObject wall, GameObject muzzle) SniperScene()
    {
        Engine.Reset();
        Rifle.SnipFlag2 = true;
        var player = Make("Player", "Player");
        Add<MouseLook>(player);
        var body = Make("Rifle", "Untagged", player);
        var animation = Add<Animation>(body);
        foreach (var clip in new[] { "shoot", "onlyrel", "reload", "idle" }) animation.AddClip(new AnimationClip { length = 0.5f }, clip);
        var muzzle = Make("Shoot", "Untagged", body);
        var rifle = Add<Rifle>(body);
        rifle.gilza = Make("Shell", "Untagged", body);
        rifle.cam = Make("Camera", "Untagged", player);
        rifle.cam2 = Make("ScopeCamera", "Untagged", player);
        // The start point sits at y = 1, the same height as the wall's centre at (0, 1, 10). A ray
        // along +z from it therefore meets the radius-2 sphere at z = 10 − 2 = 8, which is the
        // decal position the rifle test expects.
        rifle.StartPoint = Make("StartPoint", "Untagged", body, new Vector3(0, 1, 0));
        rifle.decal = Engine.MakePrefab(Make("Decal")).transform;
        // Each clip is put on an object tagged with the clip's own name, so Plays can find its
        // audio source by tag.
        foreach (var tag in new[] { "RifleShot", "RifleReload", "RifleMagazine" }) Add<AudioSource>(Make(tag, tag)).clip = new AudioClip(tag);
        var wall = Make("Wall", "Untagged", null, new Vector3(0, 1, 10));
        Add<SphereCollider>(wall).radius = 2;
        Engine.Frame(FrameTime);
        return (rifle, player, wall, muzzle);
    }

    /// <summary>
    /// Counts the clips played so far by the audio source on the first object with the given tag.
    /// </summary>
    static int Plays(string tag) => GameObject.FindWithTag(tag).audio.played.Count;

    /// <summary>
    /// The key is down for exactly one frame and released after it, so the next frame already sees
    /// it up.
    /// </summary>
    static void Hold(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame(FrameTime);
        Input.SetKey(key, false);
    }

    /// <summary>
    /// Returns the change in the Player's local yaw over one frame after the mouse moves right by
    /// the given pixels. The difference is not wrapped, so a turn that crosses 0/360 would come out
    /// near ±360.
    /// </summary>
    static float TurnBy(float pixels)
    {
        float before = GameObject.FindWithTag("Player").transform.localEulerAngles.y;
        Input.mousePosition += new Vector3(pixels, 0, 0);
        Engine.Frame(FrameTime);
        return GameObject.FindWithTag("Player").transform.localEulerAngles.y - before;
    }

    [Fact]
    public void ScopeKeySetsMouseLookSensitivityAndTogglesTheCameras()
    {
        var (rifle, player, _, _) = SniperScene();
        // The expected turns match 10 px × sensitivity: the default of 5 gives 50 degrees, and the
        // scoped 0.25 gives 2.5 degrees.
        Assert.Equal(50, TurnBy(10), 3);
        Hold(KeyCode.Z);
        var look = player.GetComponent<MouseLook>();
        Assert.Equal(0.25f, look.sensitivityX);
        Assert.Equal(0.25f, look.sensitivityY);
        Assert.True(rifle.cam2.active && !rifle.cam.active);
        Assert.Equal(2.5f, TurnBy(10), 3);
        Run(0.3f);
        // Mouse1 brings sensitivity back to 5 and switches back to the main camera.
        Hold(KeyCode.Mouse1);
        Assert.Equal(5, look.sensitivityX);
        Assert.True(rifle.cam.active && !rifle.cam2.active);
    }

    [Fact]
    public void RifleShotsLeaveDecalsOnWhatTheyHitUntilReloadAndT()
    {
        var (rifle, _, wall, muzzle) = SniperScene();
        // The muzzle and the shell start hidden. The shot shows the muzzle for less than 0.1 s and
        // leaves a decal parented to the wall it hit.
        Assert.False(muzzle.active || rifle.gilza.active);
        Hold(KeyCode.Mouse0);
        Assert.Equal("shoot", rifle.animation.playing);
        Assert.True(muzzle.active);
        Run(0.1f);
        Assert.False(muzzle.active);
        var decal = GameObject.FindWithTag("Decal");
        Assert.Equal(wall.transform, decal.transform.parent);
        Assert.Equal(new Vector3(0, 1, 8), decal.transform.position);
        Assert.Equal(1, Plays("RifleShot"));
        Run(1);
        Assert.Equal(1, Plays("RifleReload"));
        Assert.Equal("idle", rifle.animation.playing);
        // Two more shots, each followed by a second of waiting, add decals, but the reload sound
        // count stays at 1.
        for (int shot = 0; shot < 2; shot++)
        {
            Hold(KeyCode.Mouse0);
            Run(1);
        }
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Decal").Length);
        Assert.Equal(1, Plays("RifleReload"));
        Hold(KeyCode.R);
        Assert.Equal("reload", rifle.animation.playing);
        Run(1.1f);
        Hold(KeyCode.Mouse0);
        Run(1);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Decal").Length);
        Hold(KeyCode.T);
        // Hold runs the frame in which T is read. The extra frame lets the removal of the decals
        // take effect before they are counted.
        Engine.Frame(FrameTime);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Decal"));
    }

    [Fact]
    public void RifleShotAtEmptySpaceLeavesNoMarkAndTheRifleFiresAgain()
    {
        var (rifle, _, wall, _) = SniperScene();
        // Turned 180 degrees, the start point aims along −z, away from the only collider. The shot
        // still sounds but leaves no decal, and the rifle fires normally once the rotation is
        // reset.
        rifle.StartPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
        Hold(KeyCode.Mouse0);
        Run(1);
        Assert.Equal(1, Plays("RifleShot"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Decal"));
        rifle.StartPoint.transform.rotation = Quaternion.identity;
        Hold(KeyCode.Mouse0);
        Run(1);
        Assert.Equal(wall.transform, GameObject.FindWithTag("Decal").transform.parent);
    }

    [Fact]
    public void PlacersSizeTheControlsFromTheScreen()
    {
        // The placers run in the first frame. The expected rects are the ones they give for a 960
        // × 540 screen.
        var scene = new GameScene(960, 540);
        Engine.Frame(FrameTime);
        Rect Inset(GameObject control) => control.GetComponent<GUITexture>().pixelInset;
        Assert.Equal(new Rect(856, 92.5f, 100, 100), Inset(scene.fireControl));
        Assert.Equal(new Rect(110, 135, 125, 125), Inset(scene.viewControl));
        Assert.Equal(new Rect(280, 16.5f, 128, 35), Inset(scene.reloadControl));
    }

    [Fact]
    public void ViewStickPressedThroughTheDispatcherTurnsTheWeapon()
    {
        // JoystickRot reads the view stick and turns the object tagged WEAPON.
        var scene = RangeTests.Cabin();
        var weapon = Make("Weapon", "WEAPON");
        var turner = Add<JoystickRot>(Make("Turner"));
        var stick = turner.rotateJoystick = scene.viewControl.GetComponent<Joystick>();
        scene.views.enableViewControl();
        Press(scene.viewControl, 60, -100);
        // Both components match the press offset divided by 125: 60/125 = 0.48 and −100/125 =
        // −0.8. Moving down another 100 px would give −1.6, which shows as −1, so the position is
        // clamped. Vectors are compared as text so that float rounding does not fail the check.
        Assert.Equal(new Vector2(0.48f, -0.8f).ToString(), stick.position.ToString());
        Assert.Equal(1, stick.tapCount);
        Input.mousePosition += new Vector3(0, -100, 0);
        Engine.Frame(FrameTime);
        Assert.Equal(new Vector2(0.48f, -1).ToString(), stick.position.ToString());
        Run(1);
        Assert.InRange(weapon.transform.rotation.eulerAngles.y, 5, 15);
        Assert.InRange(weapon.transform.rotation.eulerAngles.x, 15, 30);
        Release();
        Assert.Equal(0, stick.tapCount);
        Assert.Equal(Vector2.zero.ToString(), stick.position.ToString());

        // With activaded cleared, a press registers no tap and the weapon keeps its identity
        // rotation.
        weapon.transform.rotation = Quaternion.identity;
        stick.activaded = false;
        Press(scene.viewControl, 60, -100);
        Run(1);
        Assert.Equal(0, stick.tapCount);
        Assert.Equal(Vector3.zero, weapon.transform.rotation.eulerAngles);
    }

    /// <summary>
    /// Adds each callback's name with a trailing space, so the calls received come out as one
    /// string in arrival order.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public string heard = "";
        void OnMouseOver() => heard += "over ";
        void OnMouseDown() => heard += "down ";
        void OnMouseUp() => heard += "up ";
        void OnMouseExit() => heard += "exit ";
    }

    [Fact]
    public void DispatcherSendsOverDownUpAndExitInOverMode()
    {
        var scene = RangeTests.Cabin();
        // detectOnMouseOver makes the dispatcher send OnMouseOver while the pointer rests on a
        // control, not only press events.
        scene.menuCam.GetComponent<MouseEventDispatcher>().detectOnMouseOver = true;
        scene.views.enableFireControl();
        var probe = Add<Probe>(scene.fireControl);
        Vector2 middle = scene.fireControl.GetComponent<GUITexture>().GetScreenRect().center;
        Input.mousePosition = middle;
        Run(0.1f);
        Press(scene.fireControl);
        Release();
        // The point (−10, −10) is off screen and outside every control, which triggers
        // OnMouseExit.
        Input.mousePosition = new Vector3(-10, -10, 0);
        Run(0.1f);
        Assert.Equal("over down up exit ", probe.heard);

        scene.views.enableViewControl();
        var other = Add<Probe>(scene.viewControl);
        Input.mousePosition = middle;
        Run(0.1f);
        Input.mousePosition = scene.viewControl.GetComponent<GUITexture>().GetScreenRect().center;
        Run(0.1f);
        Assert.Equal("over down up exit over exit ", probe.heard);
        Assert.Equal("over ", other.heard);
        // The press starts on the view control and is dragged off before release. The pressed
        // control gets exit before up, so up still goes to the control where the press began.
        Press(scene.viewControl);
        Input.mousePosition = new Vector3(-10, -10, 0);
        Run(0.1f);
        Release();
        Assert.Equal("over down exit up ", other.heard);
        Input.mousePosition = middle;
        Run(0.1f);
        // The fire control keeps receiving over after the view control is enabled.
        Assert.Equal("over down up exit over exit over ", probe.heard);
    }
}
