using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, a new save folder and new singletons.
public static class TestUtil
{
    public static readonly List<string> Reports = new List<string>();

    public static void Fresh()
    {
        Engine.Reset();
        Reports.Clear();
        Engine.Report = Reports.Add;
        Engine.SceneLoader = null;
        string dir = Path.Combine(Path.GetTempPath(), "sling-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        foreach (Type t in new[] { typeof(Global), typeof(AudioManager), typeof(AdMobManager) })
        {
            t.GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        // The CPU's choices repeat: RandomManager keeps its first clock seed no more.
        typeof(RandomManager).GetField("mSeedResetFlg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(RandomManager.Instance, false);
        UnityEngine.Random.InitState(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }
}
