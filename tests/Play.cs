/*
 * Helpers shared by the tests for stepping frames, finding components by object name, unit
 * directions and checking that two vectors are close.
 */
using UnityEngine;
using Xunit;

// The scene is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Frames(int count, string line = "")
    {
        for (int i = 0; i < count; i++)
            Program.Frame(line);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Gets a unit vector by scaling the offset by the reciprocal of the distance.
    /// </summary>
    public static Vector3 Direction(Vector3 from, Vector3 to) => (to - from) * (1 / Vector3.Distance(from, to));

    /// <summary>
    /// Passes when the two points are less than the tolerance apart, and prints both vectors if it
    /// fails.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance,
            $"expected ({expected.x} {expected.y} {expected.z}), got ({actual.x} {actual.y} {actual.z})");
}
