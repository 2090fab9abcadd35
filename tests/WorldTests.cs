/*
 * Tests camera follow, tile and building generation, clouds, loot crates, the wheel's shader
 * motion and a material cache. Each test builds the scene, steps frames and scans Scene.objects
 * for clones by name. The heights keys also serve as the set of tile names. Name strips the
 * "(Clone)" suffix so placed objects match those keys and LandGeneration's private lists, which
 * are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
    // Each tile and the height its buildings stand above it.
    static readonly Dictionary<string, float> heights = new Dictionary<string, float>
    {
        ["Flatlands"] = 1.4f, ["SmoothHill"] = 2.4f, ["SteepHill"] = 3, ["MountainLow"] = 5, ["MountainMid"] = 8.2f, ["MountainTop"] = 11,
        ["MountainFat"] = 9, ["SingleTree"] = 1.3f, ["Trees"] = 1.5f, ["Woods"] = 2, ["Valley"] = 1.5f,
    };

    static string Name(GameObject clone) => clone.name.Replace("(Clone)", "");

    static List<GameObject> Clones(string name) => Scene.objects.Where(o => o.name == name + "(Clone)").ToList();

    [Fact]
    public void CameraSitsBehindThePlayerAlongItsOwnForward()
    {
        Program.Build(1);
        var camera = GameObject.Find("Camera").transform;
        var player = GameObject.Find("CubePlayer").transform;
        Play.Frames(5, "Throttle=1 Horizontal=0.5");
        Assert.True(Vector3.Distance(player.forward, camera.forward) > 0.05f);
        // The first check proves the camera's forward differs from the player's. The second then
        // shows the camera sits 10 units back along its own forward from a point 1 above the
        // player.
        Play.Near(player.position + new Vector3(0, 1, 0) - camera.forward * 10, camera.position);
    }

    [Fact]
    public void ColumnsOfFiveTilesFillEightColumnsAheadOfTheCamera()
    {
        Program.Build(1);
        Play.Frames(12);
        // Tiles are expected in scene order. Tile i sits in column i/5, spaced 5.8 along x, and
        // row i%5, spaced 8.2 along z from -16.4. For example, tile 7 is at (5.8, 0, 0). The last
        // column must lie within 5.8 of the camera's x plus 46.4.
        var tiles = Scene.objects.Where(o => heights.ContainsKey(Name(o))).ToList();
        Assert.Equal(35, tiles.Count);
        for (int i = 0; i < tiles.Count; i++)
            Play.Near(new Vector3(5.8f * (i / 5), 0, -16.4f + 8.2f * (i % 5)), tiles[i].transform.position);
        Assert.InRange(GameObject.Find("Camera").transform.position.x + 46.4f - tiles.Last().transform.position.x, 0, 5.8f);
    }

    [Fact]
    public void TilesFollowTheirNeighbourListsAndCarryBuildingsFromTheirOwn()
    {
        Program.Build(1);
        // Far ahead, the camera keeps a column coming every step.
        GameObject.Find("CubePlayer").transform.position = new Vector3(100000, 20, 0);
        Play.Frames(600);
        var land = Play.Get<LandGeneration>("Camera");
        // Reads a private string[] field by name. A tile's own field lists the tiles allowed to
        // follow it, and its name plus "Bau" lists its buildings.
        string[] List(string name) => (string[])typeof(LandGeneration).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(land);
        var followers = heights.Keys.ToDictionary(name => name, name => new SortedSet<string>());
        GameObject tile = null;
        // Walks the objects in scene order and treats a building as one listed in FlatlandsBau. A
        // building belongs to the last tile seen: it must appear in that tile's Bau list and stand
        // heights[tile] above it. Each tile is recorded as a follower of the tile before it.
        foreach (var placed in Scene.objects.Where(o => heights.ContainsKey(Name(o)) || List("FlatlandsBau").Contains(Name(o))))
        {
            if (!heights.ContainsKey(Name(placed)))
            {
                Assert.Contains(Name(placed), List(Name(tile) + "Bau"));
                Play.Near(tile.transform.position + new Vector3(0, heights[Name(tile)], 0), placed.transform.position);
                continue;
            }
            if (tile != null)
                followers[Name(tile)].Add(Name(placed));
            tile = placed;
        }
        foreach (var pair in followers)
            Assert.Equal(List(pair.Key).OrderBy(name => name, StringComparer.Ordinal), pair.Value.OrderBy(name => name, StringComparer.Ordinal));
    }

    [Fact]
    public void CloudForEachFiveUnitsThePointerMoves()
    {
        Program.Build(1);
        Play.Frames(12);
        var clouds = Clones("Cloud1");
        // Seven clouds, with cloud i at x = 5.8·(i+1), so the first sits at 5.8. Their y must lie
        // within 7 to 24 and z within -6 to 19.
        Assert.Equal(7, clouds.Count);
        for (int i = 0; i < clouds.Count; i++)
        {
            var position = clouds[i].transform.position;
            Assert.Equal(5.8f * (i + 1), position.x, 3);
            Assert.InRange(position.y, 7, 24);
            Assert.InRange(position.z, -6, 19);
        }
    }

    [Fact]
    public void RisingCrateCarriesItsMeshAndOnlyTheBorderTakesIt()
    {
        Program.Build(1);
        var crate = GameObject.Find("LootCrate");
        var zone = Scene.Template("Zone");
        zone.AddComponent<Collider>().isTrigger = true;
        // Places a trigger zone at the crate. After it rises, the LootCrateRising clone must match
        // its position. After 100 more frames the crate is destroyed while still above 6.
        Object.Instantiate(zone, crate.transform.position, Quaternion.Euler(0, 0, 0));
        Play.Frames(20);
        Assert.True(crate.transform.position.y > 0);
        Play.Near(crate.transform.position, GameObject.Find("LootCrateRising(Clone)").transform.position);
        Play.Frames(100);
        Assert.False(crate);
        Assert.True(crate.transform.position.y > 6);
    }

    [Fact]
    public void FallingCrateCarriesTheFallingMesh()
    {
        Program.Build(1);
        var crate = GameObject.Find("LootCrate");
        // Setting falling sinks the crate below 0, and the LootCrateFalling clone must follow it.
        crate.GetComponent<Movement>().falling = true;
        Play.Frames(20);
        Assert.True(crate.transform.position.y < 0);
        Play.Near(crate.transform.position, GameObject.Find("LootCrateFalling(Clone)").transform.position);
    }

    [Fact]
    public void ArrowsSpinTheWheelAndItsMotionAmountIsClamped()
    {
        Program.Build(1);
        var material = Play.Get<Renderer>("Wheel").material;
        int motion = Shader.PropertyToID("_MotionAmount");
        // One UpArrow frame gives 0.002 and 200 frames stop at 0.25. From 0.25, 350 steps of 0.002
        // would reach -0.45, so ending at -0.25 shows the lower clamp.
        Program.Frame("UpArrow");
        Assert.Equal(0.002f, material.GetFloat(motion), 4);
        Play.Frames(200, "UpArrow");
        Assert.Equal(0.25f, material.GetFloat(motion));
        Play.Frames(350, "DownArrow");
        Assert.Equal(-0.25f, material.GetFloat(motion));
    }

    [Fact]
    public void FactoryKeepsOneMaterialPerShaderAndDisposesThem()
    {
        Program.Build(1);
        var factory = new MaterialFactory();
        // Get returns one cached material per shader name, named "PostFX - Wheel", and throws
        // ArgumentException for an unknown shader. After Dispose and a frame the old material is
        // destroyed and Get builds a new one.
        var material = factory.Get("Custom/Wheel");
        Assert.Same(material, factory.Get("Custom/Wheel"));
        Assert.Equal("PostFX - Wheel", material.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Custom/Missing"));
        factory.Dispose();
        Program.Frame("");
        Assert.False(material);
        Assert.NotSame(material, factory.Get("Custom/Wheel"));
    }
}
