/*
 * Tests the weapons, the shells in flight and the destructibles. Ammunition is read as the width
 * of its HUD strip through Strip, and firing is read from the clip names the weapon's audio has
 * played, through Sounds. Some tests start from RangeTests.Round to get a full scene with a chosen
 * weapon. Others reset the Engine and build only spheres with rigidbodies through Body, or
 * METAL-tagged barrels through Barrel, and place them where a shot or blast will reach them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

/// <summary>The weapons, the shells in flight and the destructibles.</summary>
public class WeaponTests
{
    /// <summary>
    /// Single throws if no strip, or more than one strip, is drawn with this texture.
    /// </summary>
    static Rect Strip(string texture) => GUI.drawn.Single(d => d.content == texture).rect;
    static List<string> Sounds() => RangeTests.Weapon().audio.played;

    /// <summary>
    /// A sphere collider with a rigidbody, tagged as given, at the given position.
    /// </summary>
    static GameObject Body(string name, Vector3 position, float radius = 0.5f, string tag = "Untagged")
    {
        var body = Make(name, tag, null, position);
        Add<SphereCollider>(body).radius = radius;
        Add<Rigidbody>(body);
        return body;
    }

    /// <summary>
    /// A METAL-tagged barrel with 1000 hit points by default, so tests can read damage as hit
    /// points lost.
    /// </summary>
    static BarrelWreckage Barrel(Vector3 position, float hitPoints = 1000)
    {
        var barrel = Add<BarrelWreckage>(Body("Barrel", position, 0.5f, "METAL"));
        barrel.hitPoints = hitPoints;
        return barrel;
    }

    [Fact]
    public void MissileLauncherFiresFromEachSlotThenClicksEmptyAndReloads()
    {
        var scene = RangeTests.Round("M_LAUNCHER");
        // Each rocket is worth 12.5 of the strip: 50 when full, and 37.5 after one shot.
        Assert.Equal(50, Strip("Rockets").width, 3);
        Press(scene.fireControl);
        Run(1.8f);
        float[] slots = Object.FindObjectsOfType(typeof(Projectile)).Select(m => ((Component)m).transform.position.x).ToArray();
        // The four rockets leave from slots at x = −0.3, −0.1, 0.1 and 0.3, rounded to two places.
        Assert.Equal(new[] { -0.3f, -0.1f, 0.1f, 0.3f }, slots.Select(x => (float)System.Math.Round(x, 2)));
        Assert.Equal(0, Strip("Rockets").width, 3);
        Run(0.5f);
        Assert.Contains("empty", Sounds());
        Release();
        Press(scene.reloadControl);
        Release();
        Assert.Equal(50, Strip("Rockets").width, 3);
        Run(0.5f);
        Press(scene.fireControl);
        Run(0.1f);
        Release();
        // After the reload, firing starts again from the first slot at −0.3.
        Assert.Equal(-0.3f, Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().Last().transform.position.x, 2);
        Assert.Equal(37.5f, Strip("Rockets").width, 3);
    }

    [Fact]
    public void HitscanWeaponFiresAtTheRateAlongTheCameraRayThenReloads()
    {
        var scene = RangeTests.Round();
        // The barrel sits 5 units ahead, on the camera ray's line.
        var drum = Barrel(new Vector3(0, 1, 5));
        var flash = RangeTests.Weapon().GetComponent<HitscanWeapon>().muzzleFlashLight;
        Assert.Equal(250, Strip("Rounds").width, 3);
        Press(scene.fireControl);
        Engine.Frame(FrameTime);
        Assert.True(flash.enabled);
        Run(0.5f);
        int hits = Sounds().Count(s => s == "metal hit");
        // Half a second gives 10 to 12 hits, each taking 5 hit points and pushing the barrel along
        // +z.
        Assert.InRange(hits, 10, 12);
        Assert.Equal(1000 - 5 * hits, drum.hitPoints);
        Assert.True(drum.rigidbody.velocity.z > 0);
        Run(1);
        // Twenty hits empty the 250-wide strip, 12.5 per round. The empty click follows, along
        // with the reload hint.
        Assert.Equal(20, Sounds().Count(s => s == "metal hit"));
        Assert.InRange(Sounds().Count(s => s == "empty"), 1, 2);
        Assert.Equal(0, Strip("Rounds").width, 3);
        Assert.Contains(GUI.drawn, d => d.content == "ReloadHint");
        Release();
        Run(0.1f);
        Assert.False(flash.enabled);
        Press(scene.reloadControl);
        Release();
        Assert.Equal(250, Strip("Rounds").width, 3);
        Assert.DoesNotContain(GUI.drawn, d => d.content == "ReloadHint");

        // Pressing the view stick 120 px right turns the weapon's yaw 20 to 60 degrees in one
        // second.
        Press(scene.viewControl, 120);
        Run(1);
        Assert.InRange(RangeTests.Weapon().transform.rotation.eulerAngles.y, 20, 60);
    }

    [Fact]
    public void ProjectileWeaponLaunchesBulletsPerDelayThenClicksEmptyAndReloads()
    {
        var scene = RangeTests.Round("SelectGlock17");
        // 150 wide for 12 rounds, again 12.5 each. The 12 shots are all spent within 6.6 s.
        Assert.Equal(150, Strip("Rounds").width, 3);
        Press(scene.fireControl);
        Run(0.1f);
        var bullet = (Bullet)Object.FindObjectsOfType(typeof(Bullet)).Single();
        Assert.Equal(0, bullet.transform.position.x, 3);
        Run(6.5f);
        Assert.Equal(12, Sounds().Count(s => s == "shot"));
        Assert.Contains("empty", Sounds());
        Assert.Equal(0, Strip("Rounds").width, 3);
        Release();
        Run(0.5f);
        Press(scene.reloadControl);
        Release();
        Assert.Equal(150, Strip("Rounds").width, 3);
    }

    [Fact]
    public void ShellsArePushedEachStepAndProjectilesExplodeWhereTheyHit()
    {
        Engine.Reset();
        // The bodies sit apart on y, so only the shell meets the wall. The stray projectile hits
        // nothing.
        var forward = Add<Bullet>(Body("Bullet", Vector3.zero));
        forward.transform.rotation = Quaternion.Euler(0, 90, 0);
        forward.bulletforce = 30;
        var left = Add<LeftBullet>(Body("LeftBullet", new Vector3(0, 10, 0)));
        left.bulletforce = 30;
        var blast = Engine.MakePrefab(Make("Blast"));
        Body("Wall", new Vector3(0, -10, 10), 1);
        var shell = Make("Shell", "Untagged", null, new Vector3(0, -10, 0));
        Add<SphereCollider>(shell);
        Add<Projectile>(shell).explosion = blast;
        shell.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
        var stray = Add<Projectile>(Make("Stray", "Untagged", null, new Vector3(0, 50, 0)));
        Engine.Frame(0.1f);
        // After one 0.1 s step each shell has 30 × 0.1 = 3 of velocity: Bullet along its forward,
        // turned to +x, and LeftBullet along −x.
        Assert.Equal(new Vector3(3, 0, 0), forward.rigidbody.velocity);
        Assert.Equal(new Vector3(-3, 0, 0), left.rigidbody.velocity);
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        Assert.False(shell);
        var copy = GameObject.Find("Blast");
        // The shell moving at 50 along z meets the radius-1 wall at z = 10 − 1 = 9. The blast copy
        // is placed there, with its up axis turned back toward −z.
        Assert.Equal(new Vector3(0, -10, 9), copy.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), copy.transform.rotation * Vector3.up);
        Assert.True(stray);
        // A projectile that never hits anything is removed within 3 s.
        Run(3);
        Assert.False(stray);
    }

    [Fact]
    public void ExplosivePushesAndDamagesEveryBodyInItsRadiusOnce()
    {
        var scene = new GameScene();
        var near = Barrel(new Vector3(3, 0, 9));
        var far = Barrel(new Vector3(0, 0, 30));
        Body("Wall", new Vector3(0, 0, 10), 1);
        var shell = Body("Shell", Vector3.zero);
        var explosive = Add<Explosive>(shell);
        explosive.explosionPrefab = Engine.MakePrefab(Make("Blast")).transform;
        explosive.explosion_SFX = new AudioClip("boom");
        Add<AudioSource>(shell);
        shell.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 40);
        Run(0.5f);
        // The shell hits the wall, and one blast reaches the near barrel once: it loses 100 hit
        // points and is pushed along +x. The barrel at z = 30 is untouched, and only one Blast is
        // created.
        Assert.Equal(900, near.hitPoints);
        Assert.Equal(1000, far.hitPoints);
        Assert.True(near.rigidbody.velocity.x > 0);
        Assert.Equal(Vector3.zero, far.rigidbody.velocity);
        Assert.False(shell);
        Assert.Single(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Blast");
    }

    [Theory]
    [InlineData(typeof(BarrelWreckage))]
    [InlineData(typeof(VANDamageHandler))]
    [InlineData(typeof(CrateDamageHandler))]
    public void DestructibleScoresTheOverkillAndDetonatesOnce(System.Type type)
    {
        var scene = new GameScene();
        Engine.Frame(FrameTime);
        var target = Make("Destructible", "Untagged", null, new Vector3(1, 2, 3));
        var smoke = Add<ParticleEmitter>(Make("Smoke", "Untagged", target));
        // The three handler types are set up through dynamic, since they share these field names.
        dynamic handler = target.AddComponent(type);
        handler.hitPoints = 100f;
        handler.detonationDelay = 1f;
        handler.deadReplacement = Engine.MakePrefab(Make("Wreck"));
        target.SendMessage("ApplyDamage", 150f, SendMessageOptions.RequireReceiver);
        target.SendMessage("ApplyDamage", 150f, SendMessageOptions.RequireReceiver);
        // The first 150 hits a target with 100 hit points and scores the 50 overkill. The second
        // hit adds nothing.
        Assert.Equal(50, scene.panel.Score);
        Assert.True(smoke.emit);
        // The detonation delay is 1 s: the target still exists at 0.9 s and is gone at 1.1 s,
        // replaced by one Wreck at its position.
        Run(0.9f);
        Assert.True(target);
        Run(0.2f);
        Assert.False(target);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Single(g => g.name == "Wreck").transform.position);
    }

    [Fact]
    public void CrateWearsDownFromHardImpactsOnly()
    {
        Engine.Reset();
        var crate = Add<CrateDamageHandler>(Make("Crate"));
        Add<SphereCollider>(crate.gameObject);
        var slow = Body("Slow", new Vector3(-2, 0, 0));
        slow.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        // An impact at 3 units/s leaves the crate at 100. An impact at 10 takes 10 hit points.
        Run(1);
        Assert.Equal(100, crate.hitPoints);
        var fast = Body("Fast", new Vector3(0, 0, -3));
        fast.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Run(0.5f);
        Assert.Equal(90, crate.hitPoints);
        // With 15 hit points left, one more hard impact removes the crate.
        crate.hitPoints = 15;
        var last = Body("Last", new Vector3(0, -3, 0));
        last.GetComponent<Rigidbody>().velocity = new Vector3(0, 10, 0);
        Run(0.5f);
        Assert.False(crate);
    }

    [Fact]
    public void CrateExplosionDamagesLessWithDistanceThenClearsItself()
    {
        var scene = new GameScene();
        var center = Barrel(Vector3.zero);
        var mid = Barrel(new Vector3(0, 0, 2.5f));
        var far = Barrel(new Vector3(0, 0, 10));
        var explosion = Make("Explosion");
        Add<crateExplosion>(explosion);
        var sound = Add<AudioSource>(explosion);
        var sparks = Add<ParticleEmitter>(explosion);
        Engine.Frame(FrameTime);
        // The damage falls with distance: 100 at the centre, 60 at 2.5 units and none at 10.
        Assert.Equal(new[] { 900f, 940f, 1000f }, new[] { center.hitPoints, mid.hitPoints, far.hitPoints });
        Assert.Equal(2, sound.played.Count);
        Assert.True(sparks.emit);
        // The sparks stop within 0.6 s, and the explosion object removes itself within the
        // following second.
        Run(0.6f);
        Assert.False(sparks.emit);
        Assert.True(explosion);
        Run(1);
        Assert.False(explosion);
    }
}
