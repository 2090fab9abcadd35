/*
 * Main runs Build once with the seed, then feeds each input line to Frame. Frame turns the words
 * into held keys and axis values for Input.Set, advances Scene.Step by one frame and returns Show.
 * Show reads objects back by name through GameObject.Find. Build must come first: Show expects
 * CubePlayer, Wheel, WeaponText, AmmoText and Tower to be findable, while At prints gone for any
 * other missing object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

// Does the engine's part of starting: builds the scene that the scripts expect, then runs one frame
// for each line of standard input (held keys by KeyCode name, axes as Name=value) and prints what it shows.
public static class Program
{
    static readonly string[] tiles = { "Flatlands", "SmoothHill", "SteepHill", "MountainLow", "MountainMid", "MountainTop", "MountainFat", "SingleTree", "Trees", "Woods", "Valley" };
    static readonly string[] buildings = { "Minen", "Fabrik", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };

    public static void Main(string[] args)
    {
        // Without an argument the seed is 0; a non-numeric argument makes int.Parse throw before
        // anything is built.
        Build(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Frame(line));
    }

    public static void Build(int seed)
    {
        // Clear empties the live objects, pending destroys, contact pairs and input, so a second
        // Build starts fresh instead of adding to an old scene.
        Scene.Clear();
        UnityEngine.Random.InitState(seed);

        var player = Make("CubePlayer", 0, 20, 0, "Player");
        // A 90 degree turn about y maps forward (0 0 1) to (1 0 0), so the player faces +x, toward
        // the target at x 25.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        var body = player.AddComponent<Rigidbody>();
        body.useGravity = false;
        // Drag 10 at a 0.02 frame keeps 1 - 10 × 0.02 = 0.8 of the velocity each frame.
        body.drag = 10;
        player.AddComponent<Animator>();
        player.AddComponent<playerController>();

        // Templates stay out of the live list, so this rocket itself gets no Start, Update or
        // collisions; only its copies, named Rocket(Clone), join the scene.
        var rocket = Scene.Template("Rocket");
        rocket.tag = "Bullet";
        rocket.AddComponent<Collider>();
        rocket.AddComponent<RocketTrack>();
        rocket.AddComponent<RocketCollision>();
        var gunObject = Make("Gun", 0, 20, 0);
        gunObject.AddComponent<ParticleSystem>();
        gunObject.AddComponent<Animator>();
        var gun = gunObject.AddComponent<Gun>();
        gun.currentWeaponText = Make("WeaponText", 0, 0, 0).AddComponent<Text>();
        gun.currentAmmo = Make("AmmoText", 0, 0, 0).AddComponent<Text>();
        gun.startAmmo = 50;
        gun.startWaffe = 1;
        gun.anzahlWaffen = 5;
        // Weapons start inactive, so Scene skips their components, ShootRocket included, and Find
        // does not see them until something activates them.
        gun.weaponWithout = Weapon("WeaponWithout");
        gun.weaponMG = Weapon("WeaponMG");
        gun.weaponShot = Weapon("WeaponShot");
        gun.weaponRocket = Weapon("WeaponRocket");
        gun.weaponFlame = Weapon("WeaponFlame");
        gun.weaponRocket.gameObject.AddComponent<ShootRocket>().rocketPrefab = rocket.transform;

        var target = Make("CubeTest", 25, 20, 10);
        // Colliders meet when their centres are closer than the sum of their radii, so this one
        // meets a default 0.5 collider within 1.5.
        target.AddComponent<Collider>().radius = 1;
        var targetHealth = target.AddComponent<EnemyHealth>();
        targetHealth.maxHealth = 10;
        targetHealth.dmgPerPartModifier = 0.33f;

        var camera = Make("Camera", -10, 21, 0, "MainCamera");
        camera.transform.rotation = player.transform.rotation;
        var follow = camera.AddComponent<CamBack>();
        follow.player = player;
        follow.cam = camera.AddComponent<Camera>();
        camera.AddComponent<LandGeneration>();
        Make("Clouds", 0, 0, 0).AddComponent<clouds>();

        var enemy = Make("Enemy", 25, 20, 30, "Enemy");
        enemy.AddComponent<Rigidbody>().useGravity = false;
        enemy.AddComponent<Collider>();
        enemy.AddComponent<Enemy>();
        var enemyHealth = enemy.AddComponent<EnemyHealth>();
        enemyHealth.maxHealth = 10;
        enemyHealth.dmgPerPartModifier = 0.5f;

        // Enemy and EnemyPlane share the Enemy tag. FindWithTag returns the first active one in
        // creation order, which is Enemy while it exists and is active.
        var plane = Make("EnemyPlane", 0, 30, -20, "Enemy");
        plane.AddComponent<Rigidbody>().useGravity = false;
        var pilot = plane.AddComponent<PlaneController>();
        pilot.horiSpeed = 5;
        pilot.vertSpeed = 1;

        Make("Tower", 10, 0, -10).AddComponent<TowerGunChasingPlayer>();

        var crate = Make("LootCrate", 10, 0, -5);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Collider>();
        var loot = crate.AddComponent<Movement>();
        loot.speed = 5;
        loot.ammoAmount = 20;
        loot.LootCrateRising = Scene.Template("LootCrateRising").transform;
        loot.LootCrateFalling = Scene.Template("LootCrateFalling").transform;
        // This trigger sits 8 above the crate. Once their centres are within 1.5 (0.5 + 1), it
        // makes both sides receive OnTriggerEnter rather than OnCollisionEnter.
        var border = Make("Border", 10, 8, -5, "Border").AddComponent<Collider>();
        border.radius = 1;
        border.isTrigger = true;

        var wheel = Make("Wheel", -20, 0, 0);
        wheel.AddComponent<Rigidbody>().useGravity = false;
        var renderer = wheel.AddComponent<Renderer>();
        renderer.material = new MaterialFactory().Get("Custom/Wheel");
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 10;
        wheelController.motionVectorRenderer = renderer;
    }

    public static string Frame(string line)
    {
        var keys = new List<KeyCode>();
        var axes = new Dictionary<string, float>();
        // Words with exactly one = are axes, read with the invariant culture; any other word must
        // be an exact KeyCode name or Enum.Parse throws. A repeated axis keeps its last value, and
        // an empty line still runs a frame.
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var pair = word.Split('=');
            if (pair.Length == 2)
                axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else
                keys.Add(Enum.Parse<KeyCode>(word));
        }
        // Set keeps the previous line's keys, so a key is down only on the first of consecutive
        // lines that list it: UpArrow on two lines in a row gives GetKeyDown true, then false.
        Input.Set(keys, axes);
        Scene.Step();
        return Show();
    }

    static string Show()
    {
        // Removing (Clone) counts copies under their template's name.
        var names = Scene.objects.Select(o => o.name.Replace("(Clone)", "")).ToList();
        var player = GameObject.Find("CubePlayer").transform;
        // GetFloat gives 0 until something sets _MotionAmount.
        var wheel = GameObject.Find("Wheel").GetComponent<Renderer>().material;
        return string.Join(" | ",
            GameObject.Find("WeaponText").GetComponent<Text>().text + ", " + GameObject.Find("AmmoText").GetComponent<Text>().text,
            "player " + Show(player.position) + " heading " + Show(player.eulerAngles),
            "camera " + At("Camera"),
            $"tiles {names.Count(tiles.Contains)} buildings {names.Count(buildings.Contains)} clouds {names.Count(n => n == "Cloud1")} explosions {names.Count(n => n == "ExplBuilding")}",
            "enemy " + At("Enemy"),
            "plane " + At("EnemyPlane"),
            "rockets " + string.Join(" ", Scene.objects.Where(o => o.name == "Rocket(Clone)").Select(o => Show(o.transform.position))),
            "crate " + At("LootCrate"),
            "tower faces " + Show(GameObject.Find("Tower").transform.forward),
            "wheel " + wheel.GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("F3", CultureInfo.InvariantCulture),
            "target " + At("CubeTest"));
    }

    static string At(string name)
    {
        var found = GameObject.Find(name);
        // Find sees only active objects still in the scene, so destroyed or deactivated ones print
        // as gone.
        return found ? Show(found.transform.position) : "gone";
    }

    /// <summary>
    /// (0,20,0) prints as (0.0 20.0 0.0).
    /// </summary>
    static string Show(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:F1} {1:F1} {2:F1})", v.x, v.y, v.z);

    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static Transform Weapon(string name)
    {
        var weapon = Make(name, 0, 20, 0);
        weapon.SetActive(false);
        return weapon.transform;
    }
}
