/*
 * Tests the player craft and its gun. Each test builds the scene, feeds Program.Frame a
 * space-separated input line of axis=value pairs and button names, and reads back physics,
 * animator triggers and the weapon and ammo texts. GunTests joins both texts into one string so
 * each assertion checks the pair together. Its Press sends a button for one frame and then an
 * empty frame, so each press is released before the next one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
    [Fact]
    public void AxesTurnTheCraftThrottlePushesItAndButtonOneRolls()
    {
        Program.Build(1);
        var player = GameObject.Find("CubePlayer");
        var heading = player.transform.rotation;
        // Sets both stick axes and the throttle to 1 and holds button 1, all for a single frame.
        Program.Frame("Vertical=1 Horizontal=1 Throttle=1 Joystick1Button1");
        // Pitch, yaw and roll torque over one step, in the craft's own axes.
        Play.Near(heading * new Vector3(-0.8f, 0.8f, -4), player.GetComponent<Rigidbody>().angularVelocity);
        // The throttle moves the craft along +x, while y stays at 20 and z at 0 within 0.01.
        var position = player.transform.position;
        Assert.True(position.x > 0.1f);
        Play.Near(new Vector3(position.x, 20, 0), position);
        Assert.Equal(new[] { "fassRolle" }, player.GetComponent<Animator>().triggers);
    }

    /// <summary>
    /// Each row gives the pitch in degrees, the starting ruhetempo and its value after one frame.
    /// Level flight drops 1 to 0.9, a 45° pitch raises 0 to 0.15, and 24.9 stops at 25.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0.9)]
    [InlineData(45, 0, 0.15)]
    [InlineData(45, 24.9, 25)]
    public void IdleSpeedBleedsLevelAndBuildsInADiveUpToItsCap(float pitch, float idle, float expected)
    {
        Program.Build(1);
        // Yaw 90 combined with the row's pitch sets the craft's attitude before the frame.
        GameObject.Find("CubePlayer").transform.rotation = Quaternion.Euler(pitch, 90, 0);
        var controller = Play.Get<playerController>("CubePlayer");
        controller.ruhetempo = idle;
        Program.Frame("");
        Assert.Equal(expected, controller.ruhetempo, 3);
    }
}

public class GunTests
{
    /// <summary>
    /// Joins the weapon and ammo labels so one string comparison checks both.
    /// </summary>
    static string Texts => Play.Get<Text>("WeaponText").text + ", " + Play.Get<Text>("AmmoText").text;
    static ParticleSystem Particles => Play.Get<ParticleSystem>("Gun");

    static void Press(string key)
    {
        Program.Frame(key);
        Program.Frame("");
    }

    [Fact]
    public void ShoulderButtonsCycleTheWeaponsWrappingBothWays()
    {
        Program.Build(1);
        Program.Frame("");
        // The MG with 50 ammo only appears in the texts after a first frame.
        Assert.Equal("Weapon: MG, Ammo: 50", Texts);
        Assert.True(GameObject.Find("WeaponMG"));
        var shown = new List<string>();
        // Button 5 steps forward through the four weapons after MG, and each shows 100 ammo.
        for (int i = 0; i < 4; i++)
        {
            Press("Joystick1Button5");
            shown.Add(Texts);
        }
        Assert.Equal(new[] { "Weapon: Shotgun, Ammo: 100", "Weapon: Rocket, Ammo: 100", "Weapon: Flame, Ammo: 100", "Weapon: ohne Waffe, Ammo: 100" }, shown);
        // Only the selected weapon's object can be found. Afterwards button 4 steps back one, from
        // "ohne Waffe" to Flame.
        Assert.False(GameObject.Find("WeaponMG"));
        Assert.True(GameObject.Find("WeaponWithout"));
        Press("Joystick1Button4");
        Assert.Equal("Weapon: Flame, Ammo: 100", Texts);
        Assert.False(GameObject.Find("WeaponWithout"));
    }

    [Fact]
    public void MachineGunStreamsWhileHeldAndStopsOnRelease()
    {
        Program.Build(1);
        var shown = new List<string>();
        // Holds the fire button for 35 frames and records the texts after each one.
        for (int i = 0; i < 35; i++)
        {
            Program.Frame("Joystick1Button0");
            shown.Add(Texts);
        }
        // While the button is held the emission rate multiplier is 10, and one frame after release
        // it is 0.
        Assert.Equal(10, Particles.emission.rateOverTimeMultiplier);
        // One ammo each 17 frames held: the text shows it a frame later.
        Assert.Equal(new[] { 17, 34 }, Enumerable.Range(1, 34).Where(i => shown[i] != shown[i - 1]));
        Assert.Equal("Weapon: MG, Ammo: 48", shown.Last());
        Program.Frame("");
        Assert.Equal(0, Particles.emission.rateOverTimeMultiplier);
        // Only one "shooting" trigger is recorded, even though the button was held for 35 frames.
        Assert.Equal(new[] { "shooting" }, Play.Get<Animator>("Gun").triggers);
    }

    [Fact]
    public void ShotgunTapsOneBurstAndFlameThree()
    {
        Program.Build(1);
        Press("Joystick1Button5");
        // A Shotgun tap sets one burst of 15 at time 0.5 and costs 5 ammo, taking it from 100 to
        // 95.
        Program.Frame("Joystick1Button0");
        Assert.Equal(new[] { (0.5f, 15f) }, Particles.emission.bursts.Select(b => (b.time, b.count)));
        Program.Frame("");
        Assert.Equal("Weapon: Shotgun, Ammo: 95", Texts);
        // A quick tap keeps its burst until the system's time has passed it.
        Assert.Single(Particles.emission.bursts);
        // After 25 more frames the system's time has passed the burst, so it is removed.
        Play.Frames(25);
        Assert.Empty(Particles.emission.bursts);
        // Two more presses select Flame. A tap then sets three bursts of 20 spaced 0.05 apart,
        // with duration 0.2 and start lifetime 1.
        Press("Joystick1Button5");
        Press("Joystick1Button5");
        Program.Frame("Joystick1Button0");
        Assert.Equal(new[] { (0f, 20f), (0.05f, 20f), (0.1f, 20f) }, Particles.emission.bursts.Select(b => (b.time, b.count)));
        Assert.Equal((0.2f, 1f), (Particles.main.duration, Particles.main.startLifetime));
        Assert.True(Particles.isPlaying);
    }

    [Fact]
    public void NoShotWithoutAmmo()
    {
        Program.Build(1);
        // The ammo is zeroed before the first frame, so pressing fire gives no emission and no
        // trigger.
        Play.Get<Gun>("Gun").startAmmo = 0;
        Program.Frame("Joystick1Button0");
        Assert.Equal(0, Particles.emission.rateOverTimeMultiplier);
        Assert.Empty(Play.Get<Animator>("Gun").triggers);
    }

    [Fact]
    public void GiveAmmoFillsTheCurrentOrTheGivenWeapon()
    {
        Program.Build(1);
        Program.Frame("");
        // The first call adds 7 to the current MG (50 to 57). The second call's 2 picks the
        // Shotgun, which the switch below shows at 105.
        Play.Get<Gun>("Gun").giveAmmo(7);
        Play.Get<Gun>("Gun").giveAmmo(5, 2);
        Program.Frame("");
        Assert.Equal("Weapon: MG, Ammo: 57", Texts);
        Press("Joystick1Button5");
        Assert.Equal("Weapon: Shotgun, Ammo: 105", Texts);
    }

    [Fact]
    public void RocketLeavesThePlayerAndHomesFasterEachFrame()
    {
        Program.Build(1);
        var player = GameObject.Find("CubePlayer").transform;
        Press("Joystick1Button5");
        Press("Joystick1Button5");
        // Firing spawns Rocket(Clone) at the player's position with Euler angles (0, 90, 270).
        Program.Frame("Joystick1Button0");
        var rocket = GameObject.Find("Rocket(Clone)").transform;
        Play.Near(player.position, rocket.position);
        Play.Near(new Vector3(0, 90, 270), rocket.eulerAngles);
        var target = GameObject.Find("CubeTest").transform.position;
        var steps = new List<string>();
        // The distance closed per frame grows by 0.002: 0.100, 0.102, 0.104, 0.106. Formatting to
        // three decimals in the invariant culture makes the comparison exact. One shot costs 10
        // ammo.
        for (int i = 0; i < 4; i++)
        {
            float before = Vector3.Distance(target, rocket.position);
            Program.Frame("");
            steps.Add((before - Vector3.Distance(target, rocket.position)).ToString("F3", CultureInfo.InvariantCulture));
        }
        Assert.Equal(new[] { "0.100", "0.102", "0.104", "0.106" }, steps);
        Play.Near(Play.Direction(rocket.position, target), rocket.forward);
        Assert.Equal("Weapon: Rocket, Ammo: 90", Texts);
    }

    [Fact]
    public void BulletHitsCostHealthAndExplodeTwice()
    {
        Program.Build(1);
        var prefab = Scene.objects.First(o => o.name == "WeaponRocket").GetComponent<ShootRocket>().rocketPrefab;
        var target = GameObject.Find("CubeTest");
        // The rocket is placed 1.2 units along -x from the target. After one frame it is gone and
        // two ExplBuilding clones exist: one 15 units above the target and one where the rocket
        // was.
        var rocket = (Transform)Object.Instantiate(prefab, target.transform.position + new Vector3(-1.2f, 0, 0), Quaternion.Euler(0, 0, 0));
        Program.Frame("");
        Assert.False(rocket);
        var explosions = Scene.objects.Where(o => o.name == "ExplBuilding(Clone)").Select(o => o.transform.position).ToList();
        Assert.Equal(2, explosions.Count);
        Play.Near(target.transform.position + new Vector3(0, 15, 0), explosions[0]);
        Play.Near(rocket.position, explosions[1]);
        // 7 of 10 health: the second bullet destroys the target.
        Assert.True(target);
        // A second rocket is placed at the target's own position, and the 3 health left cannot
        // survive it.
        Object.Instantiate(prefab, target.transform.position, Quaternion.Euler(0, 0, 0));
        Program.Frame("");
        Assert.False(target);
    }
}
