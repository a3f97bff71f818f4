// The host's scene: the objects, tags, references and prefabs that a loaded Unity scene of the
// game would hold, built in code on the stand-in engine. Textures are blank placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds, in code, the scene the game scripts expect, and drives it the way a player would. The
/// constructor resets the engine, builds the prefab objects, creates the cameras, controls, panel
/// and manager, and fills in their public fields. The order matters: BuildPrefabs must run before
/// the manager's fields are set, because those fields read the level and the weapons. The controls
/// must exist before SetPanel, which takes their Joystick components. The static helpers Run,
/// Point, Click, Press and Release set Input and then advance frames. Click reads GUI.drawn, so at
/// least one frame must have run before it is called.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Public, so that the host can read the objects and scripts after building the scene, as
    /// Program does with panel, manager, fireControl and reloadControl.
    /// </summary>
    public GameObject manager, balken, menuCam, viewCam, uiCamera, cCam, camdock, menu, controls, levelDock;
    public GameObject dome, day, cycle, night, faceBook, spotOne, spotTwo, weaponSpawn;
    public GameObject fireControl, viewControl, reloadControl;
    public GameObject level, hitscanWeapon, projectileWeapon, missileLauncher, bullet, missile, explosion;
    public PanelControler panel;
    public INPUT_n_VIEW_MANAGER views;
    public WeaponSelector selector;

    /// <summary>
    /// All these textures are blank, so the name is the only thing that tells them apart, and
    /// Program logs the panel's texture by that name.
    /// </summary>
    public static Texture2D Tex(string name, int width = 64, int height = 64) => new Texture2D(width, height) { name = name };

    /// <summary>
    /// With no parent, the object stays at the scene's top level. The position is set after
    /// parenting, so it is always the world position the caller passed, and (0,0,0) if none was
    /// given.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Thirty frames per second of unscaled time. Every helper below advances the game in steps of
    /// this length.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    /// <summary>Runs frames for the given seconds of play.</summary>
    public static void Run(float seconds)
    {
        // The seconds are turned into a whole number of frames by rounding. Run(0.2f) gives 6
        // frames, Run(1.5f) gives 45 and Run(30) gives 900, while Run(0.01f) rounds 0.3 down to 0
        // and runs nothing. These are unscaled seconds: Frame multiplies each step by
        // Time.timeScale, so while the scale is 0 the frames still run but game time stands still.
        for (int frames = (int)System.Math.Round(seconds / FrameTime); frames > 0; frames--) Engine.Frame(FrameTime);
    }

    /// <summary>Moves the pointer to a point in pixels from the top left, as the GUI counts.</summary>
    public static void Point(Vector2 guiPoint) => Input.mousePosition = new Vector3(guiPoint.x, Screen.height - guiPoint.y, 0);

    /// <summary>Clicks the middle of what the last frame drew with that text or texture.</summary>
    public static void Click(string content)
    {
        // GUI.drawn holds what the last frame's OnGUI calls drew, so Click needs at least one
        // frame to have run first. Last throws if nothing was drawn with exactly that content.
        Point(GUI.drawn.Last(d => d.content == content).rect.center);
        // The button is down for one frame and up for the next, so scripts see the press and the
        // release in separate frames.
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(FrameTime);
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Frame(FrameTime);
    }

    /// <summary>Puts the finger down on an on-screen control, at its middle plus an offset in pixels.</summary>
    public static void Press(GameObject control, float dx = 0, float dy = 0)
    {
        // The rect's centre goes into mousePosition as it is, with no flip as in Point, so dx
        // counts rightwards and dy upwards. The button stays held down until Release is called.
        Vector2 middle = control.GetComponent<GUITexture>().GetScreenRect().center;
        Input.mousePosition = new Vector3(middle.x + dx, middle.y + dy, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(FrameTime);
    }

    public static void Release()
    {
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Frame(FrameTime);
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    // A camera as the scene's cameras are: tagged MainCamera, with a GUILayer and the dispatcher
    // that passes presses to the on-screen controls.
    public static GameObject SceneCamera(string name, GameObject parent = null)
    {
        var cam = Make(name, "MainCamera", parent);
        Add<Camera>(cam);
        Add<GUILayer>(cam);
        Add<MouseEventDispatcher>(cam);
        return cam;
    }

    public GameScene(int width = 1920, int height = 1080)
    {
        // Reset clears the engine's object list, so it has to come before anything is made. A
        // second GameScene therefore starts from an empty scene, zero time and cleared input.
        Engine.Reset();
        Screen.SetResolution(width, height, true);
        // The prefabs are built first because the manager's fields below read level and the three
        // weapons. They are also taken out of the scene list, so they never get Update calls.
        BuildPrefabs();

        menuCam = SceneCamera("MenuCamera");
        viewCam = SceneCamera("ViewCamera");
        uiCamera = Make("UICamera");
        Add<UICameraTurn>(uiCamera);
        cCam = Make("C_CAM", "C_CAM", null, new Vector3(0, 2, -5));
        camdock = Make("camdock", "camdock", null, new Vector3(1, 1.5f, -2));
        camdock.transform.rotation = Quaternion.Euler(10, 20, 0);
        menu = Make("Menu");
        spotOne = Make("SpotOne");
        spotTwo = Make("SpotTwo");
        levelDock = Make("LevelDOCK");
        weaponSpawn = Make("WEAPONSPAWNPOINT", "Untagged", null, new Vector3(0, 1, 0));
        dome = Make("DOME");
        day = Make("Day");
        cycle = Make("Cycle");
        night = Make("Night");
        faceBook = Make("FaceBookHolder");

        // Controls must exist before the three Control calls, which parent the control objects
        // under it.
        controls = Make("Controls");
        fireControl = Control<GUITexturePlacingFire>("FIRE_Control");
        viewControl = Control<GUITexturePlacingJoystick>("VIEW_Control");
        reloadControl = Control<GUITexturePlacingReload>("RELOAD_Control");

        // At (0.5, 0.5) the panel sits at the middle of the screen, because GUITexture reads its
        // position in viewport units.
        balken = Make("Balken", "Panel", null, new Vector3(0.5f, 0.5f, 0));
        Add<GUITexture>(balken);
        panel = Add<PanelControler>(balken);
        // SetPanel reads the Joystick components of the three controls, so it has to run after
        // they are created.
        SetPanel();

        manager = Make("MANAGER", "MANAGER");
        views = Add<INPUT_n_VIEW_MANAGER>(manager);
        views.LevelDOCK = levelDock.transform;
        views.menucam = menuCam;
        views.viewcam = viewCam;
        views.Menu = menu;
        views.DOME = dome;
        // This field gets the level prefab's transform, which has been taken out of the scene, not
        // an object that runs in the scene.
        views.LEVEL_HP_1 = level.transform;
        views.Balken = balken;
        views.Controls = controls;
        views.SpotOne = spotOne;
        views.SpotTwo = spotTwo;
        selector = Add<WeaponSelector>(manager);
        selector.WEAPONSPAWNPOINT = weaponSpawn.transform;
        selector.Menu = menu;
        selector.DOME = dome;
        Transform hitscan = hitscanWeapon.transform, projectile = projectileWeapon.transform, launcher = missileLauncher.transform;
        // Each of the selector's weapon fields points to one of the three weapon prefabs.
        // Whichever weapon the menu picks, it gets one of these three behaviours: hitscan for
        // these ten, projectile for the six on the next line but one, and launcher for Rpg7Prefab
        // and MissileLauncher.
        selector.M4Prefab = selector.M16Prefab = selector.MP5Prefab = selector.Ak47Prefab = selector.Fn2000Prefab = hitscan;
        selector.Steyer = selector.MAC10 = selector.P90Prefab = selector.Tec9Prefab = selector.Compact = hitscan;
        selector.AShotgun = selector.PoliceShotgun = selector.Glock17 = selector.Glock19 = selector.Glock35 = selector.Makarov = projectile;
        selector.Rpg7Prefab = selector.MissileLauncher = launcher;
    }

    GameObject Control<TPlacing>(string tag) where TPlacing : Component
    {
        // Each control's name and tag are the same string. It sits at local z 1 under Controls,
        // and its blank texture is named after the tag as well.
        var control = Make(tag, tag, controls, new Vector3(0, 0, 1));
        Add<GUITexture>(control).texture = Tex(tag);
        Add<Joystick>(control);
        Add<TPlacing>(control);
        return control;
    }

    void SetPanel()
    {
        var p = panel;
        p.guiSkin = new GUISkin();
        p.ScoreSkin = new GUISkin();
        p.SelectionPanel = Tex("SelectionPanel");
        p.Panel = Tex("Panel");
        p.shooting_Panel = Tex("ShootingPanel");
        p.menuPanel = Tex("MenuPanel");
        p.ScoreDisplayTEX = Tex("ScorePanel");
        p.PanelBG = Tex("LightingChooser");
        p.DayTex = Tex("Day");
        p.NightTex = Tex("Night");
        p.CycleTex = Tex("Cycle");
        p.CANCELTex = Tex("Cancel");
        p.Drei = Tex("3");
        p.Zwei = Tex("2");
        p.Eins = Tex("1");
        p.GO = Tex("GO");
        p.Select = Tex("Select");
        p.Shoot = Tex("Shoot");
        p.View = Tex("View");
        p.icon1 = Tex("MenuIcon1");
        p.icon2 = Tex("MenuIcon2");
        p.icon3 = Tex("MenuIcon3");
        p.icon4 = Tex("MenuIcon4");
        // GUNSAPP and AppIcon share one texture object.
        p.GUNSAPP = p.AppIcon = Tex("GunsApp");
        p.GNDAPP = Tex("GndApp");
        p.xfactor = p.yfactor = 10;
        p.yposition = 300;
        p.xsize = 300;
        p.ysize = 150;
        p.xdistance = 400;
        p.XpositionOK = 300;
        p.YpositionOK = 150;
        p.XsizeOK = 250;
        p.XpositionCANCEL = 600;
        p.YpositionCANCEL = 150;
        p.XsizeCANCEL = 250;
        p.XposPanelBG = 800;
        p.YposPanelBG = 300;
        p.XsizePanelBG = 1600;
        p.YsizePanelBG = 600;
        p.Xpositionscore = 40;
        p.Ypositionscore = 40;
        p.Xsizescore = 200;
        p.Xpositiontime = 240;
        p.Ypositiontime = 40;
        p.XpositionscoreDisplay = 150;
        p.YpositionscoreDisplay = 200;
        p.XsizescoreDisplay = 300;
        p.Xcountdown = 100;
        p.Ycountdown = 100;
        p.Xsizecountdown = 200;
        p.Ysizecountdown = 200;
        // These three Joystick references are why SetPanel runs only after the constructor has
        // made the controls.
        p.JoyStick = viewControl.GetComponent<Joystick>();
        p.FireButton = fireControl.GetComponent<Joystick>();
        p.ReloadButton = reloadControl.GetComponent<Joystick>();
        p.uiCamera = uiCamera;
        p.Day = day;
        p.Cycle = cycle;
        p.Night = night;
        p.DOME = dome;
        p.FaceBookHolder = faceBook;
    }

    void BuildPrefabs()
    {
        level = Make("Level1", "LEVEL");
        var randomizer = Add<Target_Randomizer>(Make("Randomizer", "Randomizer", level));
        // Eight targets are built for indices 0 to 7, with stands from z 20 to z 34 along the
        // range.
        randomizer.Targets = Enumerable.Range(0, 8).Select(i => Target(i)).ToArray();

        // The explosion has to exist before the Shell calls, because each shell's Projectile
        // stores it. If it were built later, that field would stay null.
        explosion = Make("Explosion");
        var blast = Add<crateExplosion>(explosion);
        blast.explosionRadius = 2;
        blast.explosionDamage = 20;
        Add<AudioSource>(explosion);
        Add<ParticleEmitter>(explosion);
        // The bullet is smaller and pushes harder (radius 0.1, force 500) than the missile (radius
        // 0.3, force 200).
        bullet = Shell("Bullet", 0.1f, 500);
        missile = Shell("Missile", 0.3f, 200);

        hitscanWeapon = Weapon("Rifle M4");
        var hitscan = Add<HitscanWeapon>(hitscanWeapon);
        var flash = Make("MuzzleFlash", "Untagged", hitscanWeapon, new Vector3(0, 1, 0.6f));
        hitscan.muzzleFlashLight = Add<Light>(flash);
        // One emitter serves all three particle fields, so an emit through any of them raises the
        // same count.
        hitscan.muzzleFlashParticles1 = hitscan.muzzleFlashParticles2 = hitscan.muzzleSmokeParticles = Add<ParticleEmitter>(flash);
        // Weapon has already added Enable_Shootingcam with its own WeaponCamera, so CameraObject
        // becomes that camera, a child of this weapon.
        hitscan.CameraObject = hitscanWeapon.GetComponent<Enable_Shootingcam>().cam;
        hitscan.BulletTexture = Tex("Rounds", 256, 61);
        hitscan.ReloadTextureHUD = Tex("ReloadHint");
        hitscan.fireSound = new AudioClip("shot");
        hitscan.reloadSound = new AudioClip("reload");
        hitscan.emty_ammo = new AudioClip("empty");
        hitscan.WOOD_HIT_SFX = new AudioClip("wood hit");
        hitscan.CONCRET_HIT_SFX = new AudioClip("concrete hit");
        hitscan.METAL_HIT_SFX = new AudioClip("metal hit");

        projectileWeapon = Weapon("Pistol");
        var projectile = Add<ProjectileWeapon>(projectileWeapon);
        projectile.Bullet = bullet.transform;
        projectile.muzzleFlashLight = Add<Light>(Make("MuzzleFlash", "Untagged", projectileWeapon));
        projectile.BulletTexture = Tex("Rounds", 256, 61);
        projectile.ReloadTextureHUD = Tex("ReloadHint");
        projectile.fireSound = new AudioClip("shot");
        projectile.reloadSound = new AudioClip("reload");
        projectile.emty_ammo = new AudioClip("empty");

        missileLauncher = Weapon("Missile Launcher");
        var launcher = Add<WeaponController>(missileLauncher);
        launcher.Missile = missile.transform;
        // Four slots in a row, 0.2 apart, from x -0.3 to 0.3, at height 1 and one unit in front of
        // the launcher.
        launcher.MissileSlot1 = Make("Slot1", "Untagged", missileLauncher, new Vector3(-0.3f, 1, 1)).transform;
        launcher.MissileSlot2 = Make("Slot2", "Untagged", missileLauncher, new Vector3(-0.1f, 1, 1)).transform;
        launcher.MissileSlot3 = Make("Slot3", "Untagged", missileLauncher, new Vector3(0.1f, 1, 1)).transform;
        launcher.MissileSlot4 = Make("Slot4", "Untagged", missileLauncher, new Vector3(0.3f, 1, 1)).transform;
        launcher.muzzleFlashLight = Add<Light>(Make("MuzzleFlash", "Untagged", missileLauncher));
        launcher.BulletTexture = Tex("Rockets", 256, 61);
        launcher.fireSound = new AudioClip("launch");
        launcher.reloadSound = new AudioClip("reload");
        launcher.emty_ammo = new AudioClip("empty");

        // These are removed only after all the wiring is done. MakePrefab also removes every
        // child, such as the WeaponCameras, MuzzleFlashes and target boards.
        foreach (var prefab in new[] { level, explosion, bullet, missile, hitscanWeapon, projectileWeapon, missileLauncher })
            Engine.MakePrefab(prefab);
    }

    // A target in a row down the range: the handler with its raise clip on the stand, the damage
    // taker and its collider on the target board.
    GameObject Target(int index)
    {
        // Stand i is at z = 20 + 2i, so index 3 sits at z 26. The board is made as a child at the
        // stand's own world position and is tagged WOOD.
        var stand = Make("Target" + index, "Untagged", level, new Vector3(0, 1, 20 + 2 * index));
        // The clip is one second long and is registered under the name Target_Clip_Up, so a lookup
        // by that name finds it.
        Add<Animation>(stand).AddClip(new AnimationClip { length = 1 }, "Target_Clip_Up");
        var handler = Add<TargetDamageHandler>(stand);
        var board = Make("Board", "WOOD", stand, stand.transform.position);
        Add<SphereCollider>(board);
        Add<TargetDamageTaker>(board).HandlerScript = handler;
        handler.AnimationTarget = stand;
        handler.TargetObject = board;
        return stand;
    }

    /// <summary>
    /// Explosion must already be set when this is called. The radius goes on the collider, and the
    /// force on the Bullet script.
    /// </summary>
    GameObject Shell(string name, float radius, int force)
    {
        var shell = Make(name);
        Add<SphereCollider>(shell).radius = radius;
        Add<Projectile>(shell).explosion = explosion;
        Add<Bullet>(shell).bulletforce = force;
        return shell;
    }

    // A weapon as WeaponSelector copies it: tagged WEAPON, with its sound and the camera that
    // Enable_Shootingcam shows on the range.
    GameObject Weapon(string name)
    {
        var weapon = Make(name, "WEAPON");
        Add<AudioSource>(weapon);
        // The camera is a child of the weapon, so it leaves the scene together with the weapon
        // when the weapon is made a prefab.
        Add<Enable_Shootingcam>(weapon).cam = SceneCamera("WeaponCamera", weapon);
        return weapon;
    }
}
