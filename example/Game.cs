// The host's part, as BepInEx and the game do it: load the plug-ins, then create the game's
// services and content database over a few frames, as the game does at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using DM;
using FhpSLib;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using SLMA.UPool;
using TFBGames;
using UnityEngine;

public static class Game
{
    public static readonly Assembly Plugin = Assembly.Load("RunicSpells");

    /// <summary>As BepInEx: adds each [BepInPlugin] class to a manager object once its hard dependencies are loaded.</summary>
    public static List<string> LoadPlugins(params Assembly[] assemblies)
    {
        var manager = new GameObject("BepInEx_Manager");
        var waiting = assemblies.SelectMany(a => a.GetTypes())
            .Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && t.GetCustomAttribute<BepInPlugin>() != null).ToList();
        var loaded = new List<string>();
        for (bool progress = true; progress;)
        {
            progress = false;
            foreach (var type in waiting.ToArray())
            {
                var needs = type.GetCustomAttributes<BepInDependency>().Where(d => d.Flags.HasFlag(BepInDependency.DependencyFlags.HardDependency));
                if (!needs.All(d => loaded.Contains(d.DependencyGUID))) continue;
                manager.AddComponent(type);
                loaded.Add(type.GetCustomAttribute<BepInPlugin>().GUID);
                waiting.Remove(type);
                progress = true;
            }
        }
        foreach (var type in waiting) Console.WriteLine($"not loaded, a hard dependency is missing: {type.GetCustomAttribute<BepInPlugin>().Name}");
        return loaded;
    }

    /// <summary>As the game at start: the service locator, the services and the content database, a frame apart.</summary>
    public static void CreateServices()
    {
        Paths.ConfigPath = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
        Host.Step();
        new GameObject("ServiceLocator").AddComponent<ServiceLocator>();
        Host.Step();
        ServiceLocator.AddService(new SoundPlayer());
        ServiceLocator.AddService(new ParticlePlayer());
        ServiceLocator.AddService(new ProjectilesSpawnManager());
        ServiceLocator.AddService(new CustomContentLoaderModIO());
        new ContentDatabase(BaseUnit());
        Host.Step();
        ServiceLocator.AddService<ISaveLoaderService>(new SaveLoader());
    }

    class SaveLoader : ISaveLoaderService { }

    /// <summary>The game's tribal club unit: a blueprint with a prop and a weapon.</summary>
    static UnitBlueprint BaseUnit()
    {
        var unit = ScriptableObject.CreateInstance<UnitBlueprint>();
        unit.name = unit.Entity.Name = "UNIT_TRIBAL_CLUB";
        unit.Entity.GUID = new DatabaseID(0, 1);
        unit.m_props = new[] { new GameObject("TribalHat", typeof(PropItem)) };
        unit.RightWeapon = new GameObject("Club", typeof(WeaponItem), typeof(MeleeWeapon));
        return unit;
    }

    /// <summary>Loads the plug-ins and starts the game, stepping frames until the mod has loaded.</summary>
    public static CustomContentLoaderModIO Start()
    {
        LoadPlugins(typeof(SLMALoader).Assembly, Plugin);
        CreateServices();
        var modIO = ServiceLocator.GetService<CustomContentLoaderModIO>();
        for (int i = 0; i < 300 && modIO.refreshed.Count == 0; i++) Host.Step();
        return modIO;
    }

    /// <summary>A unit as the game builds one: its handlers on the root and a few rigs, each with a collider and a renderer.</summary>
    public static Unit SpawnUnit(string name, int team, Vector3 position, float health = 2000f)
    {
        var root = new GameObject(name);
        root.transform.position = position;
        var data = root.AddComponent<DataHandler>();
        data.health = data.maxHealth = health;
        var unit = root.AddComponent<Unit>();
        unit.data = data;
        unit.Team = team;
        data.healthHandler = root.AddComponent<HealthHandler>();
        var rigs = new[] { "Hip", "Torso", "Head" }.Select((rigName, i) =>
        {
            var rig = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            rig.name = rigName;
            rig.transform.SetParent(root.transform, false);
            rig.transform.localPosition = new Vector3(0f, 1f + 0.5f * i, 0f);
            var body = rig.AddComponent<Rigidbody>();
            body.mass = 10f;
            body.drag = 1f;
            return body;
        }).ToArray();
        for (int i = 1; i < rigs.Length; i++) rigs[i].gameObject.AddComponent<Joint>().connectedBody = rigs[i - 1];
        var holder = root.AddComponent<RigidbodyHolder>();
        holder.AllRigs = rigs;
        holder.AllDrags = rigs.Select(r => new Vector2(r.drag, r.angularDrag)).ToArray();
        holder.defaultDrags = (Vector2[])holder.AllDrags.Clone();
        data.allRigs = holder;
        data.mainRig = rigs[0];
        root.AddComponent<DragHandler>();
        root.AddComponent<WeaponHandler>();
        root.AddComponent<UnitColorHandler>();
        root.AddComponent<SkinnedMeshRenderer>();
        return unit;
    }

    /// <summary>As the game spawns for a unit: the copy carries a TeamHolder naming the unit and,
    /// where it holds a SpellTarget, is aimed at the other unit's main rig.</summary>
    public static GameObject Spawn(GameObject prefab, Unit unit, Unit other, Vector3 position)
    {
        var to = other.data.mainRig.position;
        var copy = UnityEngine.Object.Instantiate(prefab, position, Quaternion.LookRotation(to - position));
        TeamHolder.AddTeamHolder(copy, unit, null);
        var target = copy.GetComponent<SpellTarget>();
        if (target) target.DoEffect(position, to, other.data.mainRig);
        return copy;
    }

    public static string Kind(GameObject obj)
        => obj.GetComponent<WeaponItem>() ? "weapon" : obj.GetComponent<Projectile>() ? "projectile" : obj.GetComponent<SpecialAbility>() ? "ability"
         : obj.GetComponent<Explosion>() ? "explosion" : obj.GetComponent<UnitEffectBase>() ? "effect" : "object";

    /// <summary>The modular ID the game's database holds the object under, if any.</summary>
    public static int? ModularId(GameObject obj)
        => new[] { HelpLibrary.m_weapons, HelpLibrary.m_projectiles, HelpLibrary.m_combatMoves, HelpLibrary.m_characterProps }
            .SelectMany(d => d).Where(p => p.Value == obj).Select(p => (int?)p.Key.id).FirstOrDefault();

    /// <summary>What the game lists for the mod: each pooled name with its kind, modular ID and category tag.</summary>
    public static void PrintMod(CustomContentLoaderModIO modIO)
    {
        foreach (var name in MyPool.Names)
        {
            var obj = MyPool.GetObject(name);
            var tag = obj.GetComponentInChildren<CharacterItem>()?.tags.FirstOrDefault()?.value;
            Console.WriteLine($"{name,-36} {Kind(obj),-10} {ModularId(obj)?.ToString() ?? "-",-10} {tag ?? "-"}");
        }
        Console.WriteLine($"{MyPool.Names.Count()} pooled; refreshed: {string.Join("; ", modIO.refreshed)}");
    }
}
