// Stand-in for FhpSLib: HelpLibrary's views of the game's content database, the very dictionaries
// the database holds. Written from the plug-in's callers; not FhpSLib's code.
using System.Collections.Generic;
using DM;
using Landfall.TABS;
using UnityEngine;

namespace FhpSLib
{
    public static class HelpLibrary
    {
        static LandfallContentDatabase Db => ContentDatabase.Instance().LandfallContentDatabase;
        public static Dictionary<DatabaseID, GameObject> m_combatMoves { get => Db.m_combatMoves; set => Db.m_combatMoves = value; }
        public static Dictionary<DatabaseID, GameObject> m_characterProps { get => Db.m_characterProps; set => Db.m_characterProps = value; }
        public static Dictionary<DatabaseID, GameObject> m_unitBases { get => Db.m_unitBases; set => Db.m_unitBases = value; }
        public static Dictionary<DatabaseID, GameObject> m_weapons { get => Db.m_weapons; set => Db.m_weapons = value; }
        public static Dictionary<DatabaseID, GameObject> m_projectiles { get => Db.m_projectiles; set => Db.m_projectiles = value; }
        public static Dictionary<DatabaseID, Faction> m_factions { get => Db.m_factions; set => Db.m_factions = value; }
        public static Dictionary<DatabaseID, UnitBlueprint> m_unitBlueprints { get => Db.m_unitBlueprints; set => Db.m_unitBlueprints = value; }
    }
}
