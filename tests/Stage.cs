// Test helper: a fresh host each test, then the plug-in loaded as the example loads it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using HarmonyLib;
using Landfall.TABS;
using RunicSpellsUtilities;
using SLMA.UPool;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Stage
{
    /// <summary>What the engine logged since the last fresh start.</summary>
    public static readonly System.Collections.Generic.List<(string text, LogType type)> Logs = new System.Collections.Generic.List<(string, LogType)>();

    static Stage() => Application.logMessageReceived += (text, stack, type) => Logs.Add((text, type));

    /// <summary>Each hit or heal the unit takes: the damage, who dealt it and when.</summary>
    public static System.Collections.Generic.List<(float damage, Unit by, float time)> Hits(Unit unit)
    {
        var hits = new System.Collections.Generic.List<(float, Unit, float)>();
        unit.data.healthHandler.Damaged += (damage, by) => hits.Add((damage, by, Time.time));
        return hits;
    }

    /// <summary>The live copies of the named prefab.</summary>
    public static GameObject[] Clones(string name) => Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.name == name + "(Clone)").ToArray();

    /// <summary>A fresh host, the plug-in loaded, and a fight staged by the example with these names.</summary>
    public static Fight Fight(params string[] names)
    {
        Loaded();
        return new Fight(names);
    }

    /// <summary>Forgets every object, service, pooled name, patch and saved unit ID of earlier tests.</summary>
    public static void Fresh()
    {
        Host.Reset();
        Logs.Clear();
        ServiceLocator.ClearServices();
        MyPool.Clear();
        SLMATool.SLMADic.Clear();
        new Harmony("Runic Spells").UnpatchAll("Runic Spells");
        var uti = typeof(UTISeal.Uti);
        ((System.Collections.IDictionary)uti.GetField("PersistentUnitIDs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        uti.GetField("unitIDsLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>A fresh host with the plug-in loaded as the example loads it, its config in a new folder.</summary>
    public static CustomContentLoaderModIO Loaded()
    {
        Fresh();
        var modIO = Game.Start();
        Paths.ConfigPath = Path.Combine(Path.GetTempPath(), "runicspells-" + Guid.NewGuid().ToString("N"));
        return modIO;
    }
}
