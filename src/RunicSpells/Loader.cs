/*
 * Registers a BepInEx plugin that applies this assembly's Harmony patches on start, then waits in
 * a coroutine until the game's ServiceLocator and save loader service exist before loading the
 * mod. Loading pulls an embedded asset bundle, hands it to UManager to build assets, units and
 * factions, and then passes every loaded GameObject and UnitBlueprint through UManager setters,
 * validating weapons, sound effects and blueprints afterwards. It finishes by asking the workshop
 * loader to refresh mods and factions. All logging goes through three static helpers that print
 * only while enableDebug is true.
 */
using BepInEx;
using System.Collections;
using UnityEngine;
using HarmonyLib;
using System.Reflection;
using System.IO;
using TFBGames;
using DM;
using Landfall.TABS.UnitEditor;
using System.Collections.Generic;
using System;
using Landfall.TABS;
using Landfall.TABS.Workshop;
using RunicSpellsUtilities;

namespace RunicSpells
{
    [BepInPlugin("CaltaRia.RunicSpells", "RunicSpells", "1.0.9")]
    [BepInDependency("org.bepinex.plugins.SLMAcore", BepInDependency.DependencyFlags.HardDependency)]
    class Loader : BaseUnityPlugin
    {
        private bool initialized = false;
        /// <summary>
        /// Defaults to false, so every Log, LogWarning and LogError call, including the failure
        /// messages below, prints nothing unless this is switched on.
        /// </summary>
        public static bool enableDebug = false;
        public AssetBundle assetBundle;
        private static string modName = "Runic Spells"; //name used in the console for this mod
        void ApplyHarmony()
        {
            try
            {
                // modName doubles as the Harmony instance id.
                var harmony = new Harmony(modName);
                // Applies every Harmony patch class found in this assembly; a failure is caught
                // and loading continues without patches.
                harmony.PatchAll(Assembly.GetExecutingAssembly());
                Log("Harmony patched successfully!");
            }
            catch (Exception ex)
            {
                LogError($"Harmony patch failed: {ex}");
                LogWarning($"Please contact CaltaRia or try reloading the game for proper installation...");
            }
        }
        public AssetBundle LoadBundle(string assetBundleName)
        {
            // The name must match the manifest resource name of the embedded bundle exactly, or
            // the stream is null and null is returned.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetBundleName);
            if (stream != null && stream.CanRead)
            {
                return AssetBundle.LoadFromStream(stream);
            }
            else return null;
        }
        public void LoadMod()
        {
            SLMALoader.GetInstance();
            LandfallContentDatabase ldb = ContentDatabase.Instance().LandfallContentDatabase;
            // The same bundle reference, or null if the resource was missing, is stored both in
            // UTISeal.bundle and in this class's field before UManager reads assets.
            UTISeal.bundle = assetBundle = LoadBundle("runicspellsassetbundle");
            UManager.InitAssets(ldb);
            UManager.InitUnitsAndFactions(ldb);

            // Prevents the same GameObject from being logged / patched twice
            HashSet<int> processed = new HashSet<int>();

            // This is the monolith here, this is referenced as most things we make are either fixed prefabs or copied game items that need to be fixed
            foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                if (go == null)
                    continue;

                int id = go.GetInstanceID();
                if (processed.Contains(id))
                    continue;

                processed.Add(id);

                // The checks below are independent ifs rather than else-ifs, so one GameObject
                // holding several matching components goes through every matching setter in this
                // order.
                if (go.GetComponent<Explosion>())
                {
                    Log("Currently editing Explosion : " + go.name);
                    UManager.SetExplosion(go);
                }

                if (go.GetComponent<WeaponItem>())
                {
                    Log("Currently editing Weapon : " + go.name);
                    UManager.SetWeapon(
                        go,
                        go.GetComponent<HoldingHandler.HandType>(),
                        go.GetComponent<Team>(),
                        go.GetComponent<Unit>(),
                        go.GetComponent<MeleeWeapon>(),
                        go.GetComponent<RangeWeapon>(),
                        ldb
                    );
                    if (go.GetComponent<MeleeWeapon>())
                    {
                        // GetComponentInChildren also searches the root, so this finds at least
                        // the root's MeleeWeapon when the check above passed.
                        MeleeWeapon set = go.GetComponentInChildren<MeleeWeapon>();
                        if (set != null)
                            set.Validate();
                    }
                    if (go.GetComponent<RangeWeapon>())
                    {
                        RangeWeapon set = go.GetComponentInChildren<RangeWeapon>();
                        if (set != null)
                            set.Validate();
                    }
                }

                if (go.GetComponent<ProjectileHit>() || go.GetComponent<Projectile>())
                {
                    Log("Currently editing Projectile : " + go.name);
                    // ProjectileHit may be null here when the object only has a Projectile
                    // component.
                    UManager.SetProjectile(go, go.GetComponent<ProjectileHit>(), ldb);
                }

                if (go.GetComponent<PlaySoundEffect>())
                {
                    Log("Currently editing Effect : " + go.name);
                    UManager.SetEffects(go);
                }

                if (go.GetComponent<Unit>())
                {
                    Log("Currently editing Unit : " + go.name);
                    UManager.SetUnits(go.GetComponent<Unit>(), ldb);
                }

                if (go.GetComponent<SpecialAbility>())
                {
                    Log("Currently editing Movement : " + go.name);
                    // The DodgeMove argument is null when the ability object has no DodgeMove.
                    UManager.SetCombatMove(go, go.GetComponent<DodgeMove>(), ldb);
                }

                if (go.GetComponent<PropItem>())
                {
                    Log("Currently editing Clothing : " + go.name);
                    UManager.SetClothes(
                        go,
                        go.GetComponent<CharacterItem>(),
                        go.GetComponent<Renderer>(),
                        go.GetComponent<MeshRenderer>(),
                        go.GetComponent<SkinnedMeshRenderer>(),
                        ldb
                    );
                }

                // Searches the root as well as its children, so a root PlaySoundEffect already
                // passed to SetEffects is validated here too.
                if (go.GetComponentInChildren<PlaySoundEffect>())
                {
                    Log("Current Validated Sound Effect : " + go.name);
                    foreach (PlaySoundEffect pse in go.GetComponentsInChildren<PlaySoundEffect>())
                    {
                        pse.Validate();
                    }
                }

                // Runs for every non-null GameObject seen for the first time, whichever branches
                // matched above.
                UManager.SetAllGameObject(go, ldb);
                Log("Current Debugged Game Object : " + go.name);
            }

            // Blueprints, these are what allow us to define units / heroes / characters classes etc etc in game
            UnityEngine.Object[] blueprint = Resources.FindObjectsOfTypeAll(typeof(UnitBlueprint));
            for (int i = 0; i < blueprint.Length; i++)
            {
                // Entity.Name is read while building the message even when logging is disabled.
                Log("Blueprint currently debugged : " + ((UnitBlueprint)blueprint[i]).Entity.Name);
                // Each blueprint is validated only after UManager has set it up.
                UManager.SetBlueprints((UnitBlueprint)blueprint[i], ldb);
                ((UnitBlueprint)blueprint[i]).Validate();
            }

            // The two content types are combined as flags so one refresh covers both mods and
            // factions.
            ServiceLocator.GetService<CustomContentLoaderModIO>().QuickRefresh(WorkshopContentType.Mods | WorkshopContentType.Factions);
        }

        private IEnumerator Call() // this just runs our mod on load from Landfall
        {
            // ServiceLocator must exist first, since GetService in the next wait and in LoadMod
            // depends on it.
            while (FindObjectOfType<ServiceLocator>() == null)
            {
                yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            }
            while (ServiceLocator.GetService<ISaveLoaderService>() == null)
            {
                yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);
            }
            Log($"Loading {modName}!");
            // Loading runs only once both waits succeed; initialized is set afterwards, so it
            // stays false if LoadMod throws.
            LoadMod();
            initialized = true;
            Log($"{modName} Successfully loaded!");
        }

        void Awake()
        {
            try
            {
                ApplyHarmony();
                // StartCoroutine runs Call up to its first yield straight away, so only exceptions
                // raised before that point reach this catch.
                StartCoroutine(Call());
            }
            catch (Exception ex)
            {
                LogError($"Fatal error, mod loading failed: {ex}");
                LogWarning($"Please contact CaltaRia or try reloading the game for proper installation...");
            }

        }

        public static void Log(string message)
        {
            // Output is prefixed with the mod name and a level tag, for example "[Runic Spells]
            // [Log] : message".
            if(enableDebug == true) Debug.Log($"[{modName}] [Log] : {message}");
        }

        public static void LogWarning(string message)
        {
            if (enableDebug == true) Debug.LogWarning($"[{modName}] [Warn] : {message}");
        }

        public static void LogError(string message)
        {
            if (enableDebug == true) Debug.LogError($"[{modName}] [Error] : {message}");
        }
    }
}
