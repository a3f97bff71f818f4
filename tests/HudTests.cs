/*
 * Each test builds objects in a fresh engine through the GameScene helpers, runs frames, and then
 * checks what the scene scripts left behind. The checks read GUI.drawn, Debug.messages,
 * Application.requests, audio pitches and clips, shader globals, material textures and transforms.
 * Every test except the sound-cap one calls Engine.Reset first, because these results live in
 * static fields shared by all tests. Screen is set by some tests and then put back to 1920 by
 * 1080, which the pixel numbers in the other tests assume.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>The HUD, night vision, the sky, scene keys, frame counter, sound cap and aim helpers.</summary>
public class HudTests
{
    /// <summary>
    /// Joins a frame's GUI entries with newlines, so the whole frame can be compared as one string
    /// and a missing or extra draw call shows up in the assertion.
    /// </summary>
    static string Drawn() => string.Join("\n", GUI.drawn);

    [Fact]
    public void AimsDrawCentredAndAskForAMissingTexture()
    {
        Engine.Reset();
        var hud = Make("HUD");
        var aim = Add<AIM_PLACING>(hud);
        var cross = Add<Crosshair>(hud);
        var pad = Add<TouchpadPLACING>(hud);
        Engine.Frame(FrameTime);
        // Nothing has a texture yet, so each of the three aim scripts logs the same error once,
        // which gives three messages.
        Assert.Equal(3, Debug.messages.Count(m => m == "Error: Assign a Texture in the inspector."));
        aim.AIMTexture = cross.AIMTexture = pad.AIMTexture = Tex("Aim");
        Engine.Frame(FrameTime);
        // The screen is 1920 by 1080, so its centre is (960, 540). The first 100 by 100 texture is
        // centred there: 960 - 50 = 910 and 540 - 50 = 490. The two 32 by 32 textures have their
        // top left corner on the centre itself.
        Assert.Equal("Texture 'Aim' (x:910.00, y:490.00, width:100.00, height:100.00)\n" +
            "Texture 'Aim' (x:960.00, y:540.00, width:32.00, height:32.00)\nTexture 'Aim' (x:960.00, y:540.00, width:32.00, height:32.00)", Drawn());
        // At timeScale 0 only two of the three aims still draw, so the count drops from three to
        // two.
        Time.timeScale = 0;
        Engine.Frame(FrameTime);
        Assert.Equal(2, GUI.drawn.Count);
    }

    [Fact]
    public void BarStripAndAspectScaleFollowTheScreen()
    {
        Engine.Reset();
        Screen.SetResolution(1280, 720, true);
        // The arguments are name, tag, parent and position. Position (0.5, 0.5) sits at the middle
        // of the 1280 by 720 screen that is set just before.
        var bar = Make("Bar", "Untagged", null, new Vector3(0.5f, 0.5f, 0));
        Add<Balken>(bar).balken = Tex("Bar");
        Add<GUITexture>(bar);
        Add<Place_Panel>(bar);
        // The scaler is created while the screen is 4:3. The expected x scale of 0.75 is 768 /
        // 1024, the ratio in force at that moment, even though the frame runs at 1280 by 720.
        Screen.SetResolution(1024, 768, true);
        var scaled = Make("Scaled");
        Add<AspectRatioScaler>(scaled);
        Screen.SetResolution(1280, 720, true);
        Engine.Frame(FrameTime);
        // This puts back the default size before the assertions. The expected bar values still
        // reflect the 1280 by 720 frame, since nothing runs between the resize and the checks.
        Screen.SetResolution(1920, 1080, true);
        Assert.Equal("Texture 'Bar' (x:0.00, y:633.33, width:1280.00, height:85.33)", Drawn());
        // The inset is 1280 wide and starts at -640 and -360, half the 1280 by 720 screen, so it
        // is centred on the object's position.
        Assert.Equal(new Rect(-640, -360, 1280, 100), bar.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(0.75f, scaled.transform.localScale.x, 4);
    }

    [Fact]
    public void NightVisionButtonTogglesTheShaderAndBrightness()
    {
        Engine.Reset();
        // The test keeps this instance so that, after the click, it can check that the camera's
        // replacement shader is this very object.
        var shader = new Shader("UnityFree/NightVision");
        var cam = Make("Camera");
        var camera = Add<Camera>(cam);
        var nv = Add<NightVision>(cam);
        nv.guiSkin = new GUISkin();
        nv.NigthVisionButton = Tex("NV");
        nv.NigthVisionButtonActive = Tex("NV on");
        Engine.Frame(FrameTime);
        Assert.Equal("Button 'NV' (x:1330.00, y:720.00, width:300.00, height:159.00)", Drawn());
        Click("NV");
        Assert.Equal(shader, camera.replacementShader);
        Assert.Equal(2, Shader.GetGlobalFloat("_Brightness"));
        Assert.Equal(1, Shader.GetGlobalFloat("_Bright"));
        // Clicking the active texture turns night vision off again: the replacement shader is
        // cleared and the button texture goes back to "NV".
        Click("NV on");
        Assert.Null(camera.replacementShader);
        Assert.Equal("NV", nv.NigthVisionButtonTex.name);
        // At half speed the night vision button is not drawn at all, so the GUI list is empty.
        Time.timeScale = 0.5f;
        Engine.Frame(FrameTime);
        Assert.Empty(GUI.drawn);
    }

    /// <summary>
    /// Sets all four pixels: i % 2 and i / 2 walk (0,0), (1,0), (0,1), (1,1). Any point the script
    /// samples therefore returns the given colour.
    /// </summary>
    static Texture2D Filled(string name, Color color)
    {
        var texture = new Texture2D(2, 2) { name = name };
        for (int i = 0; i < 4; i++) texture.SetPixel(i % 2, i / 2, color);
        return texture;
    }

    [Fact]
    public void SkyBlendsTurnsTheLightsTintsAndSwapsCloudsOnceADay()
    {
        Engine.Reset();
        var sky = Add<MobileSkySystem>(Make("Sky"));
        GameObject Part(string name) => Make(name, "Untagged", sky.gameObject);
        sky.clearSkyMesh = Part("ClearSky").transform;
        sky.cloudsMesh = Part("Clouds").transform;
        Add<Renderer>(sky.clearSkyMesh.gameObject);
        Add<Renderer>(sky.cloudsMesh.gameObject);
        sky.sunDirectLight = Part("SunLight").transform;
        sky.moonDirectLight = Part("MoonLight").transform;
        Add<Light>(sky.sunDirectLight.gameObject);
        Add<Light>(sky.moonDirectLight.gameObject);
        sky.sunBillboard = Part("Sun").transform;
        sky.moonBillboard = Part("Moon").transform;
        sky.morningSky = Tex("Morning");
        sky.afternoonSky = Tex("Afternoon");
        sky.eveningSky = Tex("Evening");
        sky.nightSky = Tex("Night");
        var fog = new Color(1, 0, 0);
        sky.customFogColor = Filled("Fog", fog);
        sky.customAmbientLight = Filled("Ambient", Color.gray);
        // The same texture is used for the clouds tint and the sun gradient. It is white with
        // alpha 0.
        sky.customCloudsTint = sky.sunColorGradient = Filled("Tint", new Color(1, 1, 1, 0));
        sky.clouds = new[] { Tex("Cloud") };
        // The day lasts 100 seconds, and each frame below advances whole seconds.
        sky.dayInterval = 100;
        Engine.Frame(1);
        var clearSky = sky.clearSkyMesh.renderer.material;
        Assert.Equal(0.41f, sky.time, 4);
        Assert.Equal(0.36f, clearSky.GetFloat("_Blend"), 4);
        Assert.Equal("Morning", clearSky.GetTexture("_Texture2").name);
        Assert.Equal("Afternoon", clearSky.GetTexture("_MainTex").name);
        Assert.Equal(fog, RenderSettings.fogColor);
        Assert.Equal(Color.gray, RenderSettings.ambientLight);
        Assert.Equal(1000, sky.transform.localScale.x);
        // 144 + 3.6 is 0.41 × 360, so the expected angle is the asserted sky time as a fraction of
        // a full turn, less 90.
        Assert.Equal(-90 + 144 + 3.6f, sky.sunDirectLight.localEulerAngles.x, 2);
        Assert.True(sky.sunDirectLight.light.enabled);
        Assert.False(sky.moonDirectLight.light.enabled);
        var clouds = sky.cloudsMesh.renderer.material;
        Assert.Equal("Cloud", clouds.GetTexture("_MainTex").name);
        // The cloud texture is cleared by hand. One second later it is still empty, which shows
        // the script does not set it every frame. After sixty more seconds it is back, because the
        // swap happens on a later day.
        clouds.SetTexture("_MainTex", null);
        Engine.Frame(1);
        Assert.Null(clouds.GetTexture("_MainTex"));
        Engine.Frame(60);
        Assert.Equal("Cloud", clouds.GetTexture("_MainTex").name);
    }

    [Fact]
    public void SceneKeysAndButtonsAskTheHost()
    {
        Engine.Reset();
        var keys = Make("Keys");
        Add<BACK2WS>(keys).xsize = 100;
        keys.GetComponent<BACK2WS>().ysize = 50;
        Add<LevelReloadOnEscape>(keys);
        var pause = Add<Pause>(keys);
        pause.slowIn = new AudioClip("slow in");
        pause.slowOut = new AudioClip("slow out");
        var music = Add<AudioSource>(keys);
        Engine.Frame(FrameTime);
        // The button click gives the first request, "LoadLevel Main_Menu". Escape held over two
        // frames then adds "Quit" twice, and releasing it adds "LoadLevel 0", in the order
        // asserted below.
        Click("STOCKROOM");
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame(FrameTime);
        Engine.Frame(FrameTime);
        Input.SetKey(KeyCode.Escape, false);
        Engine.Frame(FrameTime);
        Assert.Equal(new[] { "LoadLevel Main_Menu", "Quit", "Quit", "LoadLevel 0" }, Application.requests);
        Input.SetKey(KeyCode.X, true);
        // While X is held for half a second, the game pauses: timeScale and the music pitch both
        // drop to 0. Releasing X restores the pitch. The slow-in clip plays first and the slow-out
        // clip second.
        Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, music.pitch);
        Input.SetKey(KeyCode.X, false);
        Engine.Frame(FrameTime);
        Assert.Equal(1, music.pitch);
        Assert.Equal(new[] { "slow in", "slow out" }, music.played);
    }

    [Fact]
    public void FrameCounterShowsTheMeanRateOrDisablesItself()
    {
        Engine.Reset();
        var counter = Make("FPS");
        var text = Add<GUIText>(counter);
        Add<FPS>(counter);
        var lonely = Add<FPS>(Make("Lonely"));
        // Thirty-one frames of 1/60 s give a mean of 60, shown with two decimals. The FPS on an
        // object without a GUIText disables itself and logs why.
        for (int i = 0; i < 31; i++) Engine.Frame(1 / 60f);
        Assert.Equal("60.00", text.text);
        Assert.False(lonely.enabled);
        Assert.Contains("FramesPerSecond needs a GUIText component!", Debug.messages);
    }

    [Fact]
    public void SoundCapRefusesTheTenthUntilOneHasPlayed()
    {
        // The cap is created with new and used without any frames. Nine plays are allowed, the
        // tenth is refused, and one HasPlayed call frees a slot again.
        var cap = new Audiomanager();
        Assert.All(Enumerable.Range(0, 9), _ => Assert.True(cap.CanPlay()));
        Assert.False(cap.CanPlay());
        cap.HasPlayed();
        Assert.True(cap.CanPlay());
    }

    [Fact]
    public void WeaponFacesTheAimAndTheCameraTakesItsPlace()
    {
        Engine.Reset();
        // The aim is found by its "AIM" tag. At (10, 0, 10) from a weapon at the origin, the
        // weapon should face along the normalized (1, 0, 1). After the aim moves straight up, the
        // weapon should face up.
        var aim = Make("Aim", "AIM", null, new Vector3(10, 0, 10));
        var weapon = Make("Weapon");
        Add<WeaponLookAt>(weapon);
        var cam = Add<camposition>(Make("Camera"));
        Engine.Frame(FrameTime);
        Assert.Equal(new Vector3(1, 0, 1).normalized, weapon.transform.rotation * Vector3.forward);
        aim.transform.position = new Vector3(0, 10, 0);
        Engine.Frame(FrameTime);
        Assert.Equal(Vector3.up, weapon.transform.rotation * Vector3.forward);
        Assert.Equal(new Vector3(-0.55f, 0.1f, 0), cam.transform.position);
    }
}
