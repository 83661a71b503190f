/*
 * Loads sprites, meshes, materials, sounds and prefabs from an asset bundle, finds free database
 * IDs in the game's registries, and creates unit blueprints keyed by (-2, id). Unit IDs persist
 * through a tab-separated file in the BepInEx config folder. EnsureUnitIDsLoaded reads that file
 * once on first use, GetPersistentUnitID reuses or assigns an ID per unit name, and SaveUnitIDs
 * rewrites the whole file after each new assignment. CreateUnit clones a given or fallback
 * blueprint, adds it to the content database's unit dictionary and appends it to the faction's
 * units. Small helpers build primitives without colliders, empty objects and item tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using BepInEx;
using UnityEngine;
using Landfall.TABS;
using DM;
using FhpSLib;
using RunicSpells;

namespace RunicSpellsUtilities
{ //Main Class
    public sealed class UTISeal
    {
        /// <summary>
        /// The LoBu methods read from this without a null check, so it must be assigned first, for
        /// example with the result of LoadBundle.
        /// </summary>
        public static AssetBundle bundle = null;

        //Spaghetti monster
        public class Uti : MonoBehaviour
        {
            private const string UnitIDFileName = "ExpansionaryUnitIDs.cfg";
            /// <summary>
            /// Maps unit names to saved IDs, and ordinal comparison makes names case-sensitive, so
            /// "Mage" and "mage" get separate IDs.
            /// </summary>
            private static readonly Dictionary<string, int> PersistentUnitIDs =
                new Dictionary<string, int>(StringComparer.Ordinal);

            /// <summary>
            /// Guards the one-time load of the registry file and goes back to false if that load
            /// fails.
            /// </summary>
            private static bool unitIDsLoaded = false;

            private static string UnitIDFilePath
            {
                get
                {
                    return Path.Combine(Paths.ConfigPath, UnitIDFileName);
                }
            }

            //Load local assetbundle
            public AssetBundle LoadBundle(string assetBundleName)
            {
                // The name must be the full manifest resource name of a resource embedded in this
                // assembly.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleName);

                if (stream == null)
                {
                    Loader.LogError("[LoadBundle] Failed to find resource: " + assetBundleName);
                    return null;
                }

                if (!stream.CanRead)
                {
                    Loader.LogError("[LoadBundle] Resource stream is not readable: " + assetBundleName);
                    return null;
                }

                // The stream is left open, as the loaded bundle reads from it.
                return AssetBundle.LoadFromStream(stream);
            }

            public static Sprite LoBuTex2Sprite(string name)
            {
                Loader.Log("Loading the texture named: " + name);
                // The cast throws if the asset is not a Texture2D, and a missing asset gives null,
                // which fails on the next line. Point filtering keeps pixels sharp, and the sprite
                // covers the whole texture with its pivot at the centre.
                Texture2D tex = (Texture2D)UTISeal.bundle.LoadAsset(name);
                tex.filterMode = FilterMode.Point;
                return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }

            public static GameObject LoBuGaOb(string name)
            {
                // An exception, such as bundle still being null, is logged and turned into a null
                // result, while a name absent from the bundle returns null without one.
                try
                {
                    Loader.Log(String.Format("Loading object: {0}", name));
                    return UTISeal.bundle.LoadAsset<GameObject>(name);
                }
                catch (Exception e)
                {
                    Loader.LogError(String.Format("Exception found during loading object: {0}", e.ToString()));
                    return null;
                }
            }

            public static AudioClip LoBuAudioClip(string name)
            {
                return UTISeal.bundle.LoadAsset<AudioClip>(name);
            }

            public static Material LoBuMat(string name)
            {
                return UTISeal.bundle.LoadAsset<Material>(name);
            }

            /// <summary>
            /// Each of these registry properties creates the HelpLibrary dictionary when it is null
            /// and stores it back, so later lookups and additions share one instance.
            /// </summary>
            private static Dictionary<DatabaseID, GameObject> CombatMoves => HelpLibrary.m_combatMoves ?? (HelpLibrary.m_combatMoves = new Dictionary<DatabaseID, GameObject>());

            private static Dictionary<DatabaseID, GameObject> CharacterProps => HelpLibrary.m_characterProps ?? (HelpLibrary.m_characterProps = new Dictionary<DatabaseID, GameObject>());

            private static Dictionary<DatabaseID, GameObject> UnitBases => HelpLibrary.m_unitBases ?? (HelpLibrary.m_unitBases = new Dictionary<DatabaseID, GameObject>());

            /// <summary>
            /// Probes upward from startId, clamped to at least 1, until the dictionary for type
            /// lacks the ID: with startId 0 and IDs 1 and 2 taken, it checks 1 and 2 and returns 3.
            /// </summary>
            public static int IDScn(AssetType type, int startId = 1)
            {
                int id = Math.Max(1, startId);

                while (IsOccupied(type, new DatabaseID(id)))
                {
                    Loader.LogWarning(String.Format("[IDChecker] ID {0} in use for {1}, trying {2}...", id, type, id + 1));
                    ++id;
                }

                Loader.Log(String.Format("[IDChecker] Found free ID for {0}: {1}", type, id));
                return id;
            }

            private static bool IsOccupied(AssetType type, DatabaseID id)
            {
                switch (type)
                {
                    case AssetType.Prop: return CharacterProps.ContainsKey(id);
                    case AssetType.UnitBase: return UnitBases.ContainsKey(id);
                    case AssetType.Faction: return Factions.ContainsKey(id);
                    case AssetType.Ability: return CombatMoves.ContainsKey(id);
                    case AssetType.Weapon: return Weapons.ContainsKey(id);
                    case AssetType.Projectile: return Projectiles.ContainsKey(id);
                    case AssetType.Unit: return Units.ContainsKey(id);
                    // Any AssetType value without a case here throws, which also makes IDScn
                    // throw.
                    default: throw new ArgumentOutOfRangeException("type", type, null);
                }
            }

            private static Dictionary<DatabaseID, Faction> Factions => HelpLibrary.m_factions ?? (HelpLibrary.m_factions = new Dictionary<DatabaseID, Faction>());
            
            private static Dictionary<DatabaseID, GameObject> Weapons => HelpLibrary.m_weapons ?? (HelpLibrary.m_weapons = new Dictionary<DatabaseID, GameObject>());

            private static Dictionary<DatabaseID, GameObject> Projectiles => HelpLibrary.m_projectiles ?? (HelpLibrary.m_projectiles = new Dictionary<DatabaseID, GameObject>());
            
            public static Faction SetFactionHidden(Faction faction)
            {
                // Fields are set by reflection by name, and a name Faction does not declare is
                // skipped without error.
                faction.ForceSetField("m_isSecret", true);
                faction.ForceSetField("m_lockSecrets", true);
                return faction;
            }

            public static Faction SetFaction(Faction faction, bool secret, bool lockSecrets, Color color, int index)
            {
                faction.ForceSetField("m_isSecret", secret);
                faction.ForceSetField("m_lockSecrets", lockSecrets);
                faction.m_FactionColor = color;
                faction.index = index;
                return faction;
            }

            public static Mesh LoBuMesh(string name)
            {
                return UTISeal.bundle.LoadAsset<Mesh>(name);
            }

            private static Dictionary<DatabaseID, UnitBlueprint> Units => HelpLibrary.m_unitBlueprints ?? (HelpLibrary.m_unitBlueprints = new Dictionary<DatabaseID, UnitBlueprint>());

            //Creates a unit and gives it its needed stuff :D
            public static UnitBlueprint CreateUnit(string name, UnitBlueprint unit, Faction faction, Sprite sprite)
            {
                if (unit != null)
                {
                    // The template is cloned, so the blueprint passed in is not registered or
                    // renamed itself.
                    UnitBlueprint u1 = GameObject.Instantiate(unit);

                    DatabaseEntity id = new DatabaseEntity();
                    // This records and saves the name's ID in the registry file before the
                    // collision check below runs.
                    int persistentUnitId = GetPersistentUnitID(name);

                    // Every unit made here shares the -2 first part, so the persistent ID in the
                    // second part tells them apart.
                    id.GUID = new DatabaseID(-2, persistentUnitId);
                    u1.ForceSetField("m_entity", id);

                    // The dictionary is read by reflection and Add mutates it in place, so the
                    // write-back stores the same reference again.
                    var unitBlueprints = (Dictionary<DatabaseID, UnitBlueprint>)DM.ContentDatabase.Instance().LandfallContentDatabase.ForceGetField("m_unitBlueprints");

                    // On a collision nothing is added to the database or the faction, and null is
                    // returned.
                    if (unitBlueprints.ContainsKey(id.GUID))
                    {
                        Loader.LogError("Unit ID collision for '" + name + "'. ID: " + persistentUnitId);
                        return null;
                    }

                    unitBlueprints.Add(id.GUID, u1);
                    DM.ContentDatabase.Instance().LandfallContentDatabase.ForceSetField("m_unitBlueprints", unitBlueprints);

                    u1.Entity.Name = name;
                    u1.name = name;
                    u1.Entity.SpriteIcon = sprite;

                    if (faction != null && u1 != null)
                    {
                        // The units array is rebuilt with the new blueprint last, and a null array
                        // becomes a one-element array.
                        if (faction.Units == null)
                            faction.Units = new UnitBlueprint[] { u1 };
                        else
                        {
                            var unitList = faction.Units.ToList();
                            unitList.Add(u1);
                            faction.Units = unitList.ToArray();
                        }
                    }

                    Loader.Log("Created '" + name + "' with persistent ID " + persistentUnitId);
                    return u1;
                }
                else
                {
                    // Without a template, the blueprint stored under "UNIT_TRIBAL_CLUB" in the
                    // blueprints table is cloned, and a missing key throws.
                    UnitBlueprint u1 = GameObject.Instantiate((UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_TRIBAL_CLUB"]);

                    DatabaseEntity id = new DatabaseEntity();
                    int persistentUnitId = GetPersistentUnitID(name);

                    id.GUID = new DatabaseID(-2, persistentUnitId);
                    u1.ForceSetField("m_entity", id);

                    u1.name = name;
                    // The clone's props and right weapon are cleared, and its movement list is
                    // replaced by a single KeepRangedDistance.
                    u1.m_props = null;
                    u1.RightWeapon = null;
                    u1.MovementComponents = new List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent> { new Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance() };

                    var unitBlueprints = (Dictionary<DatabaseID, UnitBlueprint>)DM.ContentDatabase.Instance().LandfallContentDatabase.ForceGetField("m_unitBlueprints");

                    if (unitBlueprints.ContainsKey(id.GUID))
                    {
                        Loader.LogError("Unit ID collision for '" + name + "'. ID: " + persistentUnitId);
                        return null;
                    }

                    // This branch also registers through AddUserUnitBlueprint, after the collision
                    // check, so a collision leaves nothing registered.
                    DM.ContentDatabase.Instance().AddUserUnitBlueprint(u1);
                    unitBlueprints.Add(id.GUID, u1);
                    DM.ContentDatabase.Instance().LandfallContentDatabase.ForceSetField("m_unitBlueprints", unitBlueprints);

                    u1.Entity.Name = name;
                    u1.name = name;
                    u1.Entity.SpriteIcon = sprite;

                    if (faction != null && u1 != null)
                    {
                        if (faction.Units == null)
                            faction.Units = new UnitBlueprint[] { u1 };
                        else
                        {
                            var unitList = faction.Units.ToList();
                            unitList.Add(u1);
                            faction.Units = unitList.ToArray();
                        }
                    }

                    // Only this branch also registers the unit by its name in SLMATool.SLMADic.
                    SLMATool.SLMADic.Add(name, u1);

                    Loader.Log("Created '" + name + "' with persistent ID " + persistentUnitId);
                    return u1;
                }
            }

            public static int GetPersistentUnitID(string unitName, int startId = 1)
            {
                // The registry is loaded before the name is checked, so even a call with an empty
                // name reads the file.
                EnsureUnitIDsLoaded();

                if (string.IsNullOrEmpty(unitName))
                    throw new ArgumentException("Unit name cannot be null or empty.", "unitName");

                int savedId;

                // A saved ID is reused when no blueprint holds (-2, id) or when the holder's
                // entity name equals unitName. Otherwise a new ID replaces it and the file is
                // saved.
                if (PersistentUnitIDs.TryGetValue(unitName, out savedId))
                {
                    DatabaseID savedDatabaseID = new DatabaseID(-2, savedId);
                    UnitBlueprint existingUnit;

                    if (!Units.TryGetValue(savedDatabaseID, out existingUnit))
                    {
                        Loader.Log(string.Format("[UnitID] Reusing saved ID {0} for unit '{1}'.", savedId, unitName));
                        return savedId;
                    }

                    if (
                        existingUnit != null
                        && existingUnit.Entity != null
                        && existingUnit.Entity.Name == unitName
                    )
                    {
                        Loader.Log(string.Format(
                            "[UnitID] ID {0} already belongs to '{1}'. Reusing it.",
                            savedId,
                            unitName
                        ));
                        return savedId;
                    }

                    Loader.LogWarning(string.Format(
                        "[UnitID] Saved ID {0} for '{1}' is occupied by another unit. Searching for a new ID.",
                        savedId,
                        unitName
                    ));

                    // The old ID is still in the registry during the search, so it is skipped too:
                    // with Mage saved at 5, a Golem at 5 and IDs 1 to 4 reserved, Mage moves to 6.
                    int replacementId = FindFreePersistentUnitID(startId);
                    PersistentUnitIDs[unitName] = replacementId;
                    SaveUnitIDs();

                    Loader.LogWarning(string.Format(
                        "[UnitID] Unit '{0}' was moved from ID {1} to ID {2}.",
                        unitName,
                        savedId,
                        replacementId
                    ));
                    return replacementId;
                }

                // The first time a name is seen, its new ID is added and written to the file at
                // once.
                int newId = FindFreePersistentUnitID(startId);
                PersistentUnitIDs.Add(unitName, newId);
                SaveUnitIDs();

                Loader.Log(string.Format(
                    "[UnitID] Assigned new persistent ID {0} to '{1}'.",
                    newId,
                    unitName
                ));
                return newId;
            }

            /// <summary>
            /// Loops until an ID is neither a (-2, id) blueprint nor held in the registry: with
            /// startId 1, registry IDs 1 and 2 and a blueprint at 3, it returns 4.
            /// </summary>
            private static int FindFreePersistentUnitID(int startId)
            {
                int id = Math.Max(1, startId);

                while (true)
                {
                    DatabaseID databaseID = new DatabaseID(-2, id);
                    bool existsInBlueprints = Units.ContainsKey(databaseID);
                    bool reservedByAnotherUnit = IsPersistentIDReservedByAnotherUnit(id);

                    if (!existsInBlueprints && !reservedByAnotherUnit)
                    {
                        Loader.Log(string.Format("[UnitID] Found free persistent unit ID: {0}", id));
                        return id;
                    }

                    Loader.LogWarning(string.Format(
                        "[UnitID] Unit ID {0} is unavailable. Trying {1}...",
                        id,
                        id + 1
                    ));
                    ++id;
                }
            }

            private static bool IsPersistentIDReservedByAnotherUnit(int id)
            {
                // Every entry is checked regardless of name, so a unit's own saved ID also counts
                // as reserved.
                foreach (KeyValuePair<string, int> entry in PersistentUnitIDs)
                {
                    if (entry.Value == id)
                        return true;
                }

                return false;
            }

            private static void EnsureUnitIDsLoaded()
            {
                if (unitIDsLoaded)
                    return;

                // Set before reading so the SaveUnitIDs call below can write a new file.
                unitIDsLoaded = true;

                try
                {
                    string filePath = UnitIDFilePath;

                    if (!File.Exists(filePath))
                    {
                        Loader.Log("[UnitID] No persistent unit ID file found. Creating a new registry.");
                        // A missing file is created holding only its two header lines.
                        SaveUnitIDs();
                        return;
                    }

                    string[] lines = File.ReadAllLines(filePath);

                    for (int i = 0; i < lines.Length; ++i)
                    {
                        string line = lines[i];

                        // Blank lines and lines starting with # are treated as comments.
                        if (string.IsNullOrWhiteSpace(line) || line.StartsWith("#"))
                            continue;

                        int separatorIndex = line.IndexOf('\t');

                        // The first tab separates name from ID and must have text on both sides.
                        // Saved names have their tabs escaped, so a line written by SaveUnitIDs
                        // holds no other real tab.
                        if (separatorIndex <= 0 || separatorIndex >= line.Length - 1)
                        {
                            Loader.LogWarning("[UnitID] Ignoring malformed registry line: " + line);
                            continue;
                        }

                        string encodedName = line.Substring(0, separatorIndex);
                        string encodedId = line.Substring(separatorIndex + 1);
                        string unitName = UnescapeUnitName(encodedName);
                        int id;

                        if (!int.TryParse(encodedId, out id))
                        {
                            Loader.LogWarning("[UnitID] Invalid ID in registry: " + line);
                            continue;
                        }

                        if (id < 1)
                        {
                            Loader.LogWarning(string.Format(
                                "[UnitID] Ignoring invalid ID {0} for unit '{1}'.",
                                id,
                                unitName
                            ));
                            continue;
                        }

                        // For duplicate names or duplicate IDs the earlier line wins, so two lines
                        // with ID 7 keep only the first name.
                        if (PersistentUnitIDs.ContainsKey(unitName))
                        {
                            Loader.LogWarning("[UnitID] Duplicate unit entry found for '" + unitName + "'. Keeping the first entry.");
                            continue;
                        }

                        if (IsPersistentIDReservedByAnotherUnit(id))
                        {
                            Loader.LogWarning(string.Format(
                                "[UnitID] Duplicate ID {0} found in registry. Ignoring entry for '{1}'.",
                                id,
                                unitName
                            ));
                            continue;
                        }

                        PersistentUnitIDs.Add(unitName, id);
                    }

                    Loader.Log(string.Format("[UnitID] Loaded {0} persistent unit IDs.", PersistentUnitIDs.Count));
                }
                catch (Exception e)
                {
                    // Left unloaded, so the next call reads the file again and no save overwrites
                    // it with a partial registry meanwhile.
                    unitIDsLoaded = false;
                    Loader.LogError("[UnitID] Failed to load persistent unit IDs: " + e);
                }
            }

            private static void SaveUnitIDs()
            {
                if (!unitIDsLoaded)
                    return;

                try
                {
                    string configPath = Paths.ConfigPath;

                    if (!Directory.Exists(configPath))
                        Directory.CreateDirectory(configPath);

                    // The whole file is rewritten from memory each time, as two header lines
                    // followed by one escaped name, a tab and the ID per entry.
                    List<string> lines = new List<string>();
                    lines.Add("# Expansionary persistent unit IDs");
                    lines.Add("# Unit Name<TAB>ID");

                    foreach (KeyValuePair<string, int> entry in PersistentUnitIDs)
                        lines.Add(FormatUnitName(entry.Key) + "\t" + entry.Value.ToString());

                    File.WriteAllLines(UnitIDFilePath, lines.ToArray());
                }
                catch (Exception e)
                {
                    // Write failures are only logged, so the in-memory ID stays in use even when
                    // the file was not updated.
                    Loader.LogError("[UnitID] Failed to save persistent unit IDs: " + e);
                }
            }

            private static string FormatUnitName(string value)
            {
                // Backslashes are doubled first so those added by later replacements are not
                // doubled: a tab becomes backslash t, while a backslash then t becomes two
                // backslashes then t.
                return value
                    .Replace("\\", "\\\\")
                    .Replace("\t", "\\t")
                    .Replace("\r", "\\r")
                    .Replace("\n", "\\n");
            }

            /// <summary>
            /// Undoes FormatUnitName in one pass from the left, so an escaped backslash followed by
            /// n reads back as a backslash and n, not as a newline.
            /// </summary>
            private static string UnescapeUnitName(string value)
            {
                // A backslash at the very end has nothing to pair with and stays, and any escaped
                // character other than n, r or t, including a backslash, is kept literally.
                return System.Text.RegularExpressions.Regex.Replace(value, @"\\(.)", m => m.Groups[1].Value switch
                {
                    "n" => "\n",
                    "r" => "\r",
                    "t" => "\t",
                    var escaped => escaped
                });
            }

            public static bool TryGetPersistentUnitID(string unitName, out int id)
            {
                EnsureUnitIDsLoaded();
                // This only looks the name up and, unlike GetPersistentUnitID, never assigns or
                // saves an ID.
                return PersistentUnitIDs.TryGetValue(unitName, out id);
            }

            public static bool HasPersistentUnitID(string unitName)
            {
                EnsureUnitIDsLoaded();
                return PersistentUnitIDs.ContainsKey(unitName);
            }

            public static class PrimitiveHelper
            {
                /// <summary>
                /// Holds one mesh per primitive type, filled on first request and kept for the rest
                /// of the process.
                /// </summary>
                static Dictionary<PrimitiveType, Mesh> primitiveMeshes = new Dictionary<PrimitiveType, Mesh>();
                public static GameObject CreatePrimitive(PrimitiveType type, bool withCollider)
                {
                    // With a collider, Unity's own primitive is returned. Without one, the object
                    // gets the cached mesh and a renderer, but no collider and no material set
                    // here.
                    if (withCollider)
                        return GameObject.CreatePrimitive(type);

                    GameObject primitive = new GameObject(type.ToString());
                    MeshFilter meshFilter = primitive.AddComponent<MeshFilter>();
                    meshFilter.sharedMesh = GetPrimitiveMesh(type);
                    primitive.AddComponent<MeshRenderer>();

                    return primitive;
                }
                public static Mesh GetPrimitiveMesh(PrimitiveType type)
                {
                    if (!primitiveMeshes.ContainsKey(type))
                        CreatePrimitiveMesh(type);
                    return primitiveMeshes[type];
                }
                private static Mesh CreatePrimitiveMesh(PrimitiveType type)
                {
                    // A throwaway primitive supplies the built-in mesh, and destroying that object
                    // leaves the shared mesh usable from the cache.
                    GameObject primitive = GameObject.CreatePrimitive(type);
                    Mesh mesh = primitive.GetComponent<MeshFilter>().sharedMesh;
                    GameObject.Destroy(primitive);
                    primitiveMeshes[type] = mesh;
                    return mesh;
                }
            }
            public static class GameObjectHelper
            {
                /// <summary>
                /// Position and rotation are set before parent, and assigning Transform.parent
                /// keeps the world pose, so both are world-space values.
                /// </summary>
                public static GameObject InstantiateEmpty(string name, Vector3 position, Quaternion rotation, Transform parent)
                    => new GameObject(name)
                    {
                        transform =
                        {
                            position = position,
                            rotation = rotation,
                            parent = parent
                        }
                    };
            }

            public static class ICat
            {
                public static GameObject SetTag(
                    GameObject item,
                    string categoryName = "Expansionary",
                    CharacterItem.TagType tagType = CharacterItem.TagType.Category
                )
                {
                    // Any exception, including one from a null item, is logged and the item is
                    // returned as given.
                    try
                    {
                        CharacterItem characterItemScript = item.GetComponentInChildren<CharacterItem>();

                        // The check uses Unity's null test, so destroyed components also
                        // count as missing; any existing tags are replaced, not extended.
                        if (characterItemScript)
                            characterItemScript.tags = new List<CharacterItem.Tag>()
                            {
                                new CharacterItem.Tag()
                                {
                                    tagType = tagType,
                                    value = categoryName
                                }
                            };
                    }
                    catch (Exception ex)
                    {
                        Loader.LogError(ex.ToString());
                    }

                    return item;
                }
            }
        }


        //Things
        public enum AssetType
        {
            /// <summary>
            /// Each value picks the registry that IsOccupied checks, and a value added without a
            /// case there makes IsOccupied and IDScn throw.
            /// </summary>
            Prop,
            UnitBase,
            Faction,
            Ability,
            Weapon,
            Projectile,
            Unit
        }
    }
}
