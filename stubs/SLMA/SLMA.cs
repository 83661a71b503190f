// Stand-in for the SLMA core plug-in: its loader (itself a BepInEx plug-in), its unit dictionary
// and its object pool. Written from the plug-in's callers; not SLMA's code.
using System.Collections.Generic;
using BepInEx;
using DM;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using TFBGames;
using UnityEngine;

[BepInPlugin("org.bepinex.plugins.SLMAcore", "SLMA", "1.0.0")]
public class SLMALoader : BaseUnityPlugin
{
    static SLMALoader instance;
    /// <summary>The game's content by kind, then by name; "blueprints" holds the unit blueprints.</summary>
    public static readonly Dictionary<string, Dictionary<string, Object>> SDic = new Dictionary<string, Dictionary<string, Object>>();

    void Awake() => instance = this;

    /// <summary>The loaded SLMA, with SDic["blueprints"] filled from the game's database.</summary>
    public static SLMALoader GetInstance()
    {
        var blueprints = SDic["blueprints"] = new Dictionary<string, Object>();
        foreach (var unit in ContentDatabase.Instance().LandfallContentDatabase.m_unitBlueprints.Values)
            blueprints[unit.Entity.Name] = unit;
        return instance;
    }
}

public static class SLMATool
{
    /// <summary>Units made by mods, by name.</summary>
    public static readonly Dictionary<string, UnitBlueprint> SLMADic = new Dictionary<string, UnitBlueprint>();
}

namespace SLMA.UPool
{
    public static class MyPool
    {
        static readonly Dictionary<string, GameObject> pool = new Dictionary<string, GameObject>();
        public static IEnumerable<string> Names => pool.Keys;

        public static GameObject GetObject(string name) => pool.TryGetValue(name, out var obj) ? obj : null;

        /// <summary>Keeps obj under name and, given a modularId, adds it to the game's database for its kind.</summary>
        public static GameObject AddObject(string name, GameObject obj, HideFlags hideFlags = HideFlags.None, Sprite icon = null, int? modularId = null, bool saveObject = false)
        {
            pool[name] = obj;
            obj.hideFlags = hideFlags;
            if (modularId is int id)
            {
                var db = ContentDatabase.Instance().LandfallContentDatabase;
                var kind = obj.GetComponent<WeaponItem>() ? db.m_weapons : obj.GetComponent<Projectile>() ? db.m_projectiles
                    : obj.GetComponent<SpecialAbility>() ? db.m_combatMoves : obj.GetComponent<PropItem>() ? db.m_characterProps : null;
                kind?.Add(new DatabaseID(id), obj);
            }
            return obj;
        }

        public static void Clear() => pool.Clear();
    }
}
