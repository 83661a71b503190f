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
    /// <summary>Forgets every object, service, pooled name, patch and saved unit ID of earlier tests.</summary>
    public static void Fresh()
    {
        Host.Reset();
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
