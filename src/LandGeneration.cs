/*
 * Builds endless terrain ahead of the main camera in columns of five tiles. When the camera's x
 * plus eight column widths passes pointer.x, FixedUpdate places five tiles along z. Landmass picks
 * each tile from the previous tile's list of allowed neighbours, and Build sometimes tops a tile
 * with a building. Pointer then moves one column along x. The land chain carries over between
 * columns, and pointer is public state that other code reads to follow the terrain's progress.
 */
using UnityEngine;

public class LandGeneration : MonoBehaviour
{
    /// <summary>
    /// Position of the next tile; z starts at -16.4, so a column of five tiles spaced 8.2 apart
    /// spans z -16.4 to 16.4.
    /// </summary>
    public Vector3 pointer = new Vector3(0, 0, -16.4f);
    /// <summary>
    /// Spacing between tiles within a column, along z.
    /// </summary>
    public Vector3 offZ = new Vector3(0, 0, 8.2f);
    /// <summary>
    /// Width of one column; the spawn check keeps eight of these, 46.4 units, between the camera
    /// and the newest column.
    /// </summary>
    public Vector3 offX = new Vector3(5.8f, 0, 0);
    /// <summary>
    /// Name of the tile to place next, which is also the resource name its prefab is loaded by.
    /// </summary>
    string land;
    /// <summary>
    /// Each terrain array lists the tile names allowed to follow a tile of that name, and each name
    /// must match a prefab under Resources.
    /// </summary>
    string[] Flatlands = { "SmoothHill", "SteepHill", "SingleTree", "Trees", "Valley" };
    string[] SmoothHill = { "Flatlands", "Valley", "SingleTree", "Trees", "SteepHill", "MountainLow", "MountainMid"};
    string[] SteepHill = { "Flatlands", "SmoothHill", "MountainLow", "MountainMid", "MountainFat", "Valley", "SingleTree", "Trees"};
    string[] MountainLow = { "SmoothHill", "SteepHill", "MountainMid", "MountainFat", "SingleTree", "Trees", "Valley" };
    string[] MountainMid = { "SmoothHill", "SteepHill", "MountainLow","MountainTop", "MountainFat", "Valley" };
    string[] MountainTop = { "SteepHill", "MountainLow", "MountainMid", "MountainFat", "Woods" };
    string[] MountainFat = { "SteepHill", "SmoothHill", "MountainLow", "MountainMid", "MountainTop", "Valley" };
    string[] SingleTree = { "Trees", "Woods", "Valley", "Flatlands", "SmoothHill", "SteepHill", "MountainLow" };
    string[] Trees = { "SingleTree", "Woods", "Valley", "Flatlands", "SmoothHill", "SteepHill", "MountainLow" };
    string[] Woods = { "Flatlands", "Valley", "SmoothHill", "SteepHill", "MountainLow", "MountainMid", "MountainFat", "SingleTree", "Trees" };
    string[] Valley = { "Flatlands", "SingleTree", "MountainLow", "MountainMid", "MountainFat", "Trees", "SmoothHill", "SteepHill" };
    /// <summary>
    /// Each array ending in Bau lists the building prefabs Build may place on that terrain type;
    /// Build finds the array by appending Bau to the tile name.
    /// </summary>
    string[] FlatlandsBau = { "Minen", "Fabrik", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] SmoothHillBau = {  "Minen", "Fabrik", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] SteepHillBau = {"Minen", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] MountainLowBau = { "Minen", "Turm1", "Turm2", "Schwebeturm1", "Zeppelin" };
    string[] MountainMidBau = { "Minen", "Turm1", "Turm2", "Schwebeturm1", "Zeppelin" };
    string[] MountainTopBau = { "Minen", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] MountainFatBau = { "Minen", "Turm1", "Turm2", "Schwebeturm1" ,"Schwebeturm2", "Zeppelin" };
    string[] ValleyBau = { "Fabrik", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] SingleTreeBau = { "Minen", "Fabrik", "Festungsmauer", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] TreesBau = { "Minen", "Turm1", "Turm2", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    string[] WoodsBau = { "Minen", "Schwebeturm1", "Schwebeturm2", "Zeppelin" };
    // Use this for initialization
    void Start()
    {
        // The first tile is always SmoothHill.
        land = "SmoothHill";
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // At most one column is made per physics step, so if the camera jumps far ahead the
        // terrain catches up one column per step.
        if (Camera.main.transform.position.x + 8f * offX.x > pointer.x)
        {
            // Tiles are rotated -90 about x, while buildings are placed unrotated.
            Object.Instantiate(Resources.Load(land), pointer, Quaternion.Euler(-90, 0, 0));
            // Build reads pointer, so it must run before pointer advances, or the building would
            // sit on the next tile.
            if (Random.value < 0.1)
            {
                Build(land);
            }
            pointer += offZ;

            // The next tile is drawn from the neighbours of the tile just placed.
            land = Landmass(land);
            Object.Instantiate(Resources.Load(land), pointer, Quaternion.Euler(-90, 0, 0));
            if (Random.value < 0.1)
            {
                Build(land);
            }
            pointer += offZ;

            land = Landmass(land);
            Object.Instantiate(Resources.Load(land), pointer, Quaternion.Euler(-90, 0, 0));
            // The middle tile of each column gets a building a quarter of the time; the other four
            // get one a tenth of the time.
            if (Random.value < 0.25)
            {
                Build(land);
            }
            pointer += offZ;

            land = Landmass(land);
            Object.Instantiate(Resources.Load(land), pointer, Quaternion.Euler(-90, 0, 0));
            if (Random.value < 0.1)
            {
                Build(land);
            }
            pointer += offZ;

            land = Landmass(land);
            Object.Instantiate(Resources.Load(land), pointer, Quaternion.Euler(-90, 0, 0));
            if (Random.value < 0.1)
            {
                Build(land);
            }
            // Only four steps of offZ were added, since the fifth tile needs none after it, so
            // subtracting 4 offZ returns z to the column start, -16.4 by default.
            pointer -= 4 * offZ;
            pointer += offX;
            // The choice is made here so the next column starts from a neighbour of this column's
            // last tile.
            land = Landmass(land);
        }

    }

    /// <summary>
    /// Places one random building from the list for the given tile type at pointer, raised by a
    /// height that suits that tile; names with no list add nothing.
    /// </summary>
    private void Build(string platte)
    {
        string build = platte + "Bau";
        switch (build) {
            case "FlatlandsBau":
                {
                    // Each case differs only in its list and height offset, such as 1.4 here
                    // against 11 for MountainTop.
                    Vector3 offBuild2 = new Vector3(0, 1.4f, 0);
                    // Integer Random.Range excludes its upper bound, so any index of the list can
                    // be drawn and none past its end.
                    string buildIt0 = FlatlandsBau[Random.Range(0, FlatlandsBau.Length)];
                    Vector3 posBuild0 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt0), posBuild0, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "SmoothHillBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 2.4f, 0);
                    string buildIt1 = SmoothHillBau[Random.Range(0, SmoothHillBau.Length)];
                    Vector3 posBuild1 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt1), posBuild1, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "SteepHillBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 3, 0);
                    string buildIt2 = SteepHillBau[Random.Range(0, SteepHillBau.Length)];
                    Vector3 posBuild2 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt2), posBuild2, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "MountainLowBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 5, 0);
                    string buildIt3 = MountainLowBau[Random.Range(0, MountainLowBau.Length)];
                    Vector3 posBuild3 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt3), posBuild3, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "MountainMidBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 8.2f, 0);
                    string buildIt4 = MountainMidBau[Random.Range(0, MountainMidBau.Length)];
                    Vector3 posBuild4 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt4), posBuild4, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "MountainTopBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 11, 0);
                    string buildIt5 = MountainTopBau[Random.Range(0, MountainTopBau.Length)];
                    Vector3 posBuild5 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt5), posBuild5, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "MountainFatBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 9, 0);
                    string buildIt6 = MountainFatBau[Random.Range(0, MountainFatBau.Length)];
                    Vector3 posBuild6 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt6), posBuild6, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "SingleTreeBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 1.3f, 0);
                    string buildIt7 = SingleTreeBau[Random.Range(0, SingleTreeBau.Length)];
                    Vector3 posBuild7 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt7), posBuild7, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "TreesBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 1.5f, 0);
                    string buildIt8 = TreesBau[Random.Range(0, TreesBau.Length)];
                    Vector3 posBuild8 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt8), posBuild8, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "WoodsBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 2, 0);
                    string buildIt9 = WoodsBau[Random.Range(0, WoodsBau.Length)];
                    Vector3 posBuild9 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt9), posBuild9, Quaternion.Euler(0, 0, 0));
                    break;
                }
            case "ValleyBau":
                {
                    Vector3 offBuild2 = new Vector3(0, 1.5f, 0);
                    string buildIt10 = ValleyBau[Random.Range(0, ValleyBau.Length)];
                    Vector3 posBuild10 = pointer + offBuild2;
                    Object.Instantiate(Resources.Load(buildIt10), posBuild10, Quaternion.Euler(0, 0, 0));
                    break;
                }
            // Reached only by a name outside the eleven terrain types, since each of them has a
            // case.
            default:
                break;
        }
    }

    /// <summary>
    /// Returns a uniformly random neighbour of the given tile name from its table.
    /// </summary>
    private string Landmass(string platte) {
        switch (platte)
        {
            case "Flatlands":
                // Example: from Flatlands, each of its five neighbours has a one-in-five chance.
                return Flatlands[Random.Range(0, Flatlands.Length)];
            case "SmoothHill":
                return SmoothHill[Random.Range(0, SmoothHill.Length)];
            case "SteepHill":
                return SteepHill[Random.Range(0, SteepHill.Length)];
            case "MountainLow":
                return MountainLow[Random.Range(0, MountainLow.Length)];
            case "MountainMid":
                return MountainMid[Random.Range(0, MountainMid.Length)];
            case "MountainTop":
                return MountainTop[Random.Range(0, MountainTop.Length)];
            case "MountainFat":
                return MountainFat[Random.Range(0, MountainFat.Length)];
            case "SingleTree":
                return SingleTree[Random.Range(0, SingleTree.Length)];
            case "Trees":
                return Trees[Random.Range(0, Trees.Length)];
            case "Woods":
                return Woods[Random.Range(0, Woods.Length)];
            case "Valley":
                return Valley[Random.Range(0, Valley.Length)];
            // An unknown name yields Valley, so the chain continues with a known tile.
            default:
                return "Valley";
        }
    }
}
