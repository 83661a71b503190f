/*
 * Loads the mod as a BepInEx plugin: on Awake it applies every Harmony patch in this assembly and
 * then starts a coroutine. The coroutine waits for the game's ServiceLocator and save loader
 * service, then runs LoadMod. LoadMod loads an embedded asset bundle and initialises assets, units
 * and factions through UManager. It then passes every loaded GameObject and UnitBlueprint to
 * matching UManager handlers and refreshes workshop mod content. The Log helpers prefix messages
 * with the mod name and print only when enableDebug is true.
 */
using BepInEx;
using System.Reflection;
using Landfall.TABS;
using DM;
using UnityEngine;
using Landfall.TABS.Workshop;
using System.IO;
using System;
using System.Collections.Generic;

namespace RunicSpells.Legacy
{
    /// <summary>
    /// The hard dependency means BepInEx loads this plugin only when the SLMAcore plugin is
    /// present.
    /// </summary>
    [BepInPlugin("SamRivers.RunicSpells", "RunicSpells", "1.0.5")]
    [BepInDependency("org.bepinex.plugins.SLMAcore", BepInDependency.DependencyFlags.HardDependency)]
    class Loader : BaseUnityPlugin
    {
        /// <summary>
        /// Set only after LoadMod finishes; a later run of Call then skips the wait for a
        /// ServiceLocator object but still waits for the save loader service.
        /// </summary>
        bool initialized;
        /// <summary>
        /// While false, all three log methods print nothing, including the error and warning text
        /// from the catch blocks.
        /// </summary>
        public static bool enableDebug = false;
        /// <summary>
        /// Holds the same bundle that LoadMod assigns to UTISeal.bundle; it is null if the embedded
        /// resource is missing or unreadable.
        /// </summary>
        public AssetBundle assetBundle;
        private static string modName = "Runic Spells";

        public Loader()
        {
            
        }

        private void ApplyHarmony()
        {
            try
            {
                // The mod name is the Harmony id, and PatchAll applies every patch class found in
                // this assembly.
                var harmony = new HarmonyLib.Harmony(modName);
                harmony.PatchAll(Assembly.GetExecutingAssembly());

                Log("Harmony patched successfully!");
            }
            catch(Exception e)
            {
                // The exception is caught here, so Awake still goes on to start the loading
                // coroutine.
                LogError("Harmony patch failed: " + e);
                LogWarning("Please contact Sam Rivers or try reloading the game for proper installation...");
            }
        }

        /// <summary>
        /// The name must exactly match a manifest resource name in this assembly; a missing or
        /// unreadable stream yields null instead of an exception.
        /// </summary>
        public AssetBundle LoadBundle(string assetBundleName)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleName);
            if (stream == null)
                return null;
            if (!stream.CanRead)
                return null;
            return AssetBundle.LoadFromStream(stream);
        }

        public void LoadMod()
        {
            SLMALoader loader = SLMALoader.GetInstance();

            DM.LandfallContentDatabase lcd = DM.ContentDatabase.Instance().LandfallContentDatabase;

            // The bundle is stored in both fields before the UManager init calls run.
            RunicSpellsUtilities.UTISeal.bundle = assetBundle = LoadBundle("runicspellsassetbundle");
            UManager.InitAssets(lcd);
            UManager.InitUnitsAndFactions(lcd);

            // Instance IDs record which objects are already handled, so an object returned twice
            // is processed once.
            HashSet<int> debuggedObjects = new HashSet<int>();

            // FindObjectsOfTypeAll also returns inactive objects and loaded assets such as
            // prefabs, not just objects in the open scene.
            foreach(GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                if(go != null)
                {
                    int instanceID = go.GetInstanceID();
                    if (!debuggedObjects.Contains(instanceID))
                    {
                        debuggedObjects.Add(instanceID);

                        // The component checks are not exclusive; an object with several matching
                        // components goes through each handler in the order written.
                        if (go.GetComponent<Explosion>())
                        {
                            Log("Currently editing Explosion : " + go.name);
                            UManager.SetExplosion(go);
                        }
                        if (go.GetComponent<WeaponItem>())
                        {
                            Log("Currently editing Weapon : " + go.name);
                            UManager.SetWeapon(go, go.GetComponent<HoldingHandler.HandType>(), go.GetComponent<Team>(), go.GetComponent<Unit>(), go.GetComponent<MeleeWeapon>(), go.GetComponent<RangeWeapon>(), lcd);
                            if(go.GetComponent<MeleeWeapon>())
                            {
                                // GetComponentInChildren also checks the object itself, so this
                                // finds the root MeleeWeapon already detected above.
                                MeleeWeapon melee = go.GetComponentInChildren<MeleeWeapon>();
                                if(melee != null)
                                    melee.Validate();
                            }
                            if(go.GetComponent<RangeWeapon>())
                            {
                                RangeWeapon range = go.GetComponentInChildren<RangeWeapon>();
                                if (range != null)
                                    range.Validate();
                            }
                        }
                        // Either component is enough, so the ProjectileHit passed on can be null
                        // when only a Projectile is present.
                        if (go.GetComponent<ProjectileHit>() || go.GetComponent<TFBGames.Projectile>())
                        {
                            Log("Currently editing Projectile : " + go.name);
                            UManager.SetProjectile(go, go.GetComponent<ProjectileHit>(), lcd);
                        }
                        if (go.GetComponent<PlaySoundEffect>())
                        {
                            Log("Currently editing Effect : " + go.name);
                            UManager.SetEffects(go);
                        }
                        if (go.GetComponent<Unit>())
                        {
                            Log("Currently editing Unit : " + go.name);
                            UManager.SetUnits(go.GetComponent<Unit>(), lcd);
                        }
                        if (go.GetComponent<Landfall.TABS.UnitEditor.SpecialAbility>())
                        {
                            Log("Currently editing Movement : " + go.name);
                            UManager.SetCombatMove(go, go.GetComponent<DodgeMove>(), lcd);
                        }
                        if(go.GetComponent<Landfall.TABS.PropItem>())
                        {
                            Log("Currently editing Clothing : " + go.name);
                            UManager.SetClothes(go, go.GetComponent<CharacterItem>(), go.GetComponent<Renderer>(), go.GetComponent<MeshRenderer>(), go.GetComponent<SkinnedMeshRenderer>(), lcd);
                        }
                        // Unlike the root-only check above, this searches child objects too, and
                        // validates every PlaySoundEffect in the hierarchy.
                        if(go.GetComponentInChildren<PlaySoundEffect>())
                        {
                            Log("Current Validated Sound Effect : " + go.name);

                            foreach (PlaySoundEffect effect in go.GetComponentsInChildren<PlaySoundEffect>())
                                effect.Validate();
                        }

                        // Runs for every non-null object, whether or not any check above matched.
                        UManager.SetAllGameObject(go, lcd);

                        Log("Current Debugged Game Object : " + go.name);
                    }
                }
            }

            // Blueprints are handled only after every GameObject pass, and each one is validated
            // after UManager changes it.
            foreach (UnitBlueprint blueprint in Resources.FindObjectsOfTypeAll<UnitBlueprint>())
            {
                Log("Blueprint currently debugged : " + blueprint.Entity.Name);
                UManager.SetBlueprints(blueprint, lcd);
                blueprint.Validate();
            }

            // Refreshes mod content from the workshop loader once all objects and blueprints have
            // been changed.
            ServiceLocator.GetService<CustomContentLoaderModIO>().QuickRefresh(WorkshopContentType.Mods);
        }

        /// <summary>
        /// StartCoroutine returns at the first yield, so exceptions thrown later inside Call are
        /// not caught by this try block.
        /// </summary>
        void Awake()
        {
            try
            {
                ApplyHarmony();
                StartCoroutine(Call());
            }
            catch (Exception e)
            {
                LogError("Fatal error, mod loading failed: " + e);
                LogWarning("Please contact Sam Rivers or try reloading the game for proper installation...");
            }
        }

        /// <summary>
        /// Waiting for both services delays LoadMod until the game's content database and services
        /// can be queried.
        /// </summary>
        System.Collections.IEnumerator Call()
        {
            if (!initialized)
                yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);

            Log(string.Format("Loading {0}!", modName));

            LoadMod();

            initialized = true;

            Log(string.Format("{0} Successfully loaded!", modName));
        }

        /// <summary>
        /// For example, Log("x") prints "[Runic Spells] [Log] : x" when enableDebug is true.
        /// </summary>
        public static void Log(string message)
        {
            if (enableDebug)
                Debug.Log(string.Format("[{0}] [Log] : {1}", modName, message));
        }

        public static void LogWarning(string message)
        {
            if (enableDebug)
                Debug.LogWarning(string.Format("[{0}] [Warn] : {1}", modName, message));
        }

        public static void LogError(string message)
        {
            if (enableDebug)
                Debug.LogError(string.Format("[{0}] [Error] : {1}", modName, message));
        }
    }
}
