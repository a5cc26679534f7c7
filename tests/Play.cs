/*
 * Builds a scene through Scenes, feeds it input lines one at a time, and then queries the controls
 * Host recorded or the objects that exist. Scene comes first in each test because it replaces the
 * log that Host writes to.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene of the start with typed input lines, as the start does.</summary>
public static class Play
{
    /// <summary>
    /// Static and handed to Host, so tests share it, which is why test parallelization is disabled
    /// for the assembly.
    /// </summary>
    public static StringWriter Log;

    public static void Scene(string scene, params string[] lines)
    {
        Log = new StringWriter();
        Host.Log = Log;
        Scenes.Build(scene);
        Lines(lines);
    }

    public static void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            Scenes.Feed(line);
        }
    }

    public static void Frames(int count)
    {
        Lines(Enumerable.Repeat("", count).ToArray());
    }

    public static Vector3 CameraPosition
    {
        get { return Camera.main.transform.position; }
    }

    public static bool Drawn(string control)
    {
        // Prefix match, so a control with trailing text after the given one still counts.
        return Host.Controls.Any(c => c.StartsWith(control));
    }

    public static int Count(string name)
    {
        return ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).Count(o => o.name == name);
    }

    /// <summary>The gyroscope line that turns the upright phone by yaw degrees.</summary>
    public static string Gyro(float yaw)
    {
        Quaternion q = Quaternion.Inverse(Quaternion.Euler(90, 180, 0)) * Quaternion.Euler(0, yaw, 0) * Quaternion.Inverse(new Quaternion(0, 0, 1, 0));
        // Invariant culture and the R format keep a period as the decimal mark and keep each
        // component exact in any locale.
        return string.Format(CultureInfo.InvariantCulture, "gyro {0:R} {1:R} {2:R} {3:R}", q.x, q.y, q.z, q.w);
    }

    public static void Near(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
    }
}
