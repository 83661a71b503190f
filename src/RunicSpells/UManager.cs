/*
 * Registers the mod's bundled effects, explosions, weapons, projectiles and abilities in MyPool,
 * then patches those pooled prefabs as they are handed, one at a time, to the Set methods.
 * InitAssets drives registration in a fixed order through InitManager, loading each object from
 * the bundle with Uti.LoBuGaOb and storing it under that same name. Each Set method compares its
 * argument by reference against MyPool.GetObject for a list of names. On a match it adds behaviour
 * components or points spawn fields at other pooled objects. This builds chains such as ability to
 * projectile to explosion to the Eff_BlueFire damage-over-time effect, so every name a Set method
 * looks up must already be registered when that method runs.
 */
using System;
using RunicSpellsUtilities;
using UnityEngine;
using SLMA.UPool;
using DM;
using Landfall.TABS;
using RunicSpellsScripts;
using HarmonyLib;
using static UnityEngine.ParticleSystem;
using BepInEx;
using static RunicSpellsUtilities.UTISeal;

namespace RunicSpells
{
    /// <summary>
    /// All state here is static: the comment field, plus the prefabs held in MyPool, which the Init
    /// methods fill and the Set methods read back by name.
    /// </summary>
    public static class UManager
    {
        /// <summary>
        /// Set to a label just before each InitManager step, so after a normal run it reads "Custom
        /// Unit Bases", and if a step throws it still holds the label of the step that was running.
        /// </summary>
        public static String comment;

        /// <summary>
        /// Loads one category icon and passes it to every InitManager step, then registers in
        /// dependency order: effects, then explosions, then weapons, projectiles and abilities.
        /// Later objects refer to earlier ones only through name lookups made in the Set methods,
        /// not during registration.
        /// </summary>
        public static void InitAssets(LandfallContentDatabase db)
        {
            // This single sprite becomes the icon of every object registered in this run, since
            // every AddObject call below receives it.
            Sprite myassetcategoryicon = Uti.LoBuTex2Sprite("itemicon");
            // Passed as catNm to the four steps that tag entries. It equals those methods' default
            // value, so the category only changes if this string changes.
            String assetcategoryname = "Runic Spells";
            comment = "Custom Effects";
            // Runs first so that Eff_BlueFire is in the pool before SetExplosion or SetProjectile
            // resolve it to retarget blue-fire explosions and projectiles.
            InitManager.InitEffects(myassetcategoryicon);
            comment = "Custom Explosions";
            // Explosions are registered without a modular ID or tag, unlike the weapon, projectile
            // and ability steps below.
            InitManager.InitExplosions(myassetcategoryicon);
            comment = "Custom Custom Prefabs";
            // InitCustomPrefabs has an empty body, so this step only updates the comment label.
            InitManager.InitCustomPrefabs(myassetcategoryicon);
            comment = "Custom Clothing";
            // InitClothings has an empty body, so the icon, category and AssetType.Prop passed
            // here are not used by any registration.
            InitManager.InitClothings(myassetcategoryicon, assetcategoryname, AssetType.Prop);
            comment = "Custom Weapons";
            // Registers the one weapon, RandomPosAttack, which SetWeapon later points at a laser
            // projectile.
            InitManager.InitWeapons(myassetcategoryicon, assetcategoryname, AssetType.Weapon);
            comment = "Custom Projectiles";
            // Projectiles come after effects and explosions, matching the direction in which
            // SetProjectile later links them to those objects.
            InitManager.InitProjectiles(myassetcategoryicon, assetcategoryname, AssetType.Projectile);
            comment = "Custom Abilities";
            // Abilities are registered last among the populated steps; SetCombatMove wires most of
            // them to the projectiles and explosions registered above.
            InitManager.InitAbilities(myassetcategoryicon, assetcategoryname, AssetType.Ability);
            comment = "Custom Unit Bases";
            // InitUnitBases has an empty body, so no unit base is registered and
            // AssetType.UnitBase is not used.
            InitManager.InitUnitBases(myassetcategoryicon, assetcategoryname, AssetType.UnitBase);
        }
        /// <summary>
        /// Empty body: the blueprint passed in is returned to the caller unchanged.
        /// </summary>
        public static void SetBlueprints(UnitBlueprint unit, LandfallContentDatabase db)
        {
        }
        /// <summary>
        /// Only Eff_BlueFire is handled; any other effect passes through untouched.
        /// </summary>
        public static void SetEffects(GameObject effect)
        {
            // MyPool.GetObject runs on every call, and Unity's == compares object identity, so
            // this matches the pooled prefab itself and not a clone made from it.
            if (effect == MyPool.GetObject("Eff_BlueFire"))
            {
                // AddComponent adds a new instance each time, so calling this twice on the same
                // prefab would leave two CustomIceEffectBase components on it.
                CustomIceEffectBase ice = effect.AddComponent<CustomIceEffectBase>();
                // The material is loaded from the bundle by name rather than taken from the pool.
                ice.iceMaterial = Uti.LoBuMat("BlueFireIceMaterial");
            }
        }
        /// <summary>
        /// Three blue-fire explosions have every AddObjectEffect in their hierarchy pointed at the
        /// DamageOverTimeEffect found under the pooled Eff_BlueFire, and Exp_WaterPrison gains a
        /// trigger-zone behaviour. The checks are separate ifs, so each call performs all four
        /// lookups even after one has matched.
        /// </summary>
        public static void SetExplosion(GameObject explosion)
        {
            // Every AddObjectEffect found is overwritten, not just the first.
            // GetComponentInChildren on Eff_BlueFire returns a single DamageOverTimeEffect, so if
            // that effect held several, only the first found would be used.
            if (explosion == MyPool.GetObject("Exp_BlueFlameVulcanic")) foreach (var orig in explosion.GetComponentsInChildren<AddObjectEffect>()) orig.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            // Exp_BlueFireWave is what Move_BlueFireWave spawns, so this retargeting is what makes
            // that ability apply blue fire.
            if (explosion == MyPool.GetObject("Exp_BlueFireWave")) foreach (var orig in explosion.GetComponentsInChildren<AddObjectEffect>()) orig.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            // Reached from Move_BlueFlameDragonCharge through P_BlueFlameDragon, whose hit entries
            // SetProjectile points at this explosion.
            if (explosion == MyPool.GetObject("Exp_BlueFlameDragon")) foreach (var orig in explosion.GetComponentsInChildren<AddObjectEffect>()) orig.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            // Spawned by Move_WaterPrison. AddComponent runs on every matching call, so the prefab
            // should pass through here once.
            if (explosion == MyPool.GetObject("Exp_WaterPrison")) explosion.AddComponent<WaterPrisonTriggerZoneBehaviour>();
        }
        /// <summary>
        /// Empty body: the unit passed in is left unchanged.
        /// </summary>
        public static void SetUnits(Unit unit, LandfallContentDatabase db)
        {
        }
        
        /// <summary>
        /// Only RandomPosAttack is patched: its RangeWeapon is set to fire
        /// P_InstaBeamblastLaserSingular, which SetProjectile gives a beam behaviour and a damage
        /// zone. The range argument is dereferenced only after the name matches, so other weapons
        /// never touch it.
        /// </summary>
        public static void SetWeapon(GameObject weapon, HoldingHandler.HandType hand, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, LandfallContentDatabase db)
        {
            // Precondition: range must be the RangeWeapon of this weapon and non-null here, or the
            // assignment throws.
            if (weapon == MyPool.GetObject("RandomPosAttack")) range.ObjectToSpawn = MyPool.GetObject("P_InstaBeamblastLaserSingular");
        }
        /// <summary>
        /// Patches projectiles in three ways: pointing spawned objects or effects at blue-fire
        /// variants, attaching beam behaviours with width curves and a damage zone, and adding
        /// spike summoners. projhit is read only in the P_BlueFlameDragon branch; every other
        /// branch works on proj directly.
        /// </summary>
        public static void SetProjectile(GameObject proj, ProjectileHit projhit, LandfallContentDatabase db)
        {
            // Each entry in objectsToSpawn is overwritten with the same explosion, whatever it
            // held before, so a projectile with two entries would have both naming
            // Exp_BlueFlameDragon.
            if (proj == MyPool.GetObject("P_BlueFlameDragon")) foreach (var new_item in projhit.objectsToSpawn) new_item.objectToSpawn = MyPool.GetObject("Exp_BlueFlameDragon");
            // P_BlueSwirlFireball is what Move_BlueSwirlFireball spawns; its AddObjectEffect
            // components receive the blue-fire damage-over-time effect.
            if (proj == MyPool.GetObject("P_BlueSwirlFireball")) foreach (var orig in proj.GetComponentsInChildren<AddObjectEffect>()) orig.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            // Both the size-scaled hit effect and any AddObjectEffect are retargeted, so whichever
            // of the two the prefab carries applies blue fire. This prefab is spawned by
            // Move_ChargedBlueGiantFireball.
            if (proj == MyPool.GetObject("P_GiantBlueFireBall")) 
            { 
                foreach (var orig1 in proj.GetComponentsInChildren<ProjectileHitAddEffectWithSize>()) orig1.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                foreach (var orig2 in proj.GetComponentsInChildren<AddObjectEffect>()) orig2.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            }
            // Same two retargets as P_GiantBlueFireBall, applied to the smaller fireball prefab.
            if (proj == MyPool.GetObject("P_BlueFireBall"))
            {
                foreach (var orig1 in proj.GetComponentsInChildren<ProjectileHitAddEffectWithSize>()) orig1.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                foreach (var orig2 in proj.GetComponentsInChildren<AddObjectEffect>()) orig2.EffectPrefab = MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
            }
            // The three laser variants get identical setup: an InstaBeamBehaviour with the same
            // width curve and a DamageTriggerZoneBehaviour left at that component's own default
            // damage.
            if (proj == MyPool.GetObject("P_InstaBeamblastLaserSingular"))
            {
                var ib = proj.AddComponent<InstaBeamBehaviour>();
                // Keyframe takes (time, value): width is 0 at time 0, reaches 0.75 at 0.25, dips
                // to 0.18 at 0.5, rises to 0.55 at 0.7, falls to 0.23 at 0.85, holds 1 from 0.94
                // to 0.98 and returns to 0 at 1.5. Keyframes built this way have zero tangents, so
                // Evaluate(0.96f) gives exactly 1 and values between keys stay within the
                // neighbouring key values.
                ib.widthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 0.75f), new Keyframe(0.5f, 0.18f), new Keyframe(0.7f, 0.55f), new Keyframe(0.85f, 0.23f), new Keyframe(0.94f, 1f), new Keyframe(0.98f, 1f), new Keyframe(1.5f, 0f));
                // Damage is not set here, unlike P_BarrierLaser (2300) and P_WaterBallBeam (450)
                // below.
                proj.AddComponent<DamageTriggerZoneBehaviour>();
            }
            // Spawned by Move_DoubleLaserShot; same curve and damage zone as the singular laser.
            if (proj == MyPool.GetObject("P_InstaBeamblastLaserDouble"))
            {
                var ib = proj.AddComponent<InstaBeamBehaviour>();
                ib.widthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 0.75f), new Keyframe(0.5f, 0.18f), new Keyframe(0.7f, 0.55f), new Keyframe(0.85f, 0.23f), new Keyframe(0.94f, 1f), new Keyframe(0.98f, 1f), new Keyframe(1.5f, 0f));
                proj.AddComponent<DamageTriggerZoneBehaviour>();
            }
            // Spawned by Move_TringularLaserShot; same curve and damage zone as the singular
            // laser.
            if (proj == MyPool.GetObject("P_InstaBeamblastLaserTringular"))
            {
                var ib = proj.AddComponent<InstaBeamBehaviour>();
                ib.widthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 0.75f), new Keyframe(0.5f, 0.18f), new Keyframe(0.7f, 0.55f), new Keyframe(0.85f, 0.23f), new Keyframe(0.94f, 1f), new Keyframe(0.98f, 1f), new Keyframe(1.5f, 0f));
                proj.AddComponent<DamageTriggerZoneBehaviour>();
            }
            // Spawned by Move_BarrierLaserSpawn. It uses a multi-curve beam instead of a single
            // curve.
            if (proj == MyPool.GetObject("P_BarrierLaser"))
            {
                // InstaBeamMultiCurveBehaviour takes an array of curves in widthCurves rather than
                // the single widthCurve used by the lasers above.
                var ib = proj.AddComponent<InstaBeamMultiCurveBehaviour>();
                // Both curves stay at 0 until time 2, then climb between 2.1 and 2.4 and fall back
                // to 0 at 3. The first reaches 2 and the second 1.5, held from 2.4 to 2.5, so the
                // second always sits 0.5 below the first on that plateau.
                ib.widthCurves = new AnimationCurve[] {new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 0), new Keyframe(2.1f, 1), new Keyframe(2.4f, 2), new Keyframe(2.5f, 2), new Keyframe(3, 0)),
                new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 0), new Keyframe(2.1f, 0.5f), new Keyframe(2.4f, 1.5f), new Keyframe(2.5f, 1.5f), new Keyframe(3, 0))};
                // The damage zone's damage is set to 2300, the highest value set in this file. It
                // is written through the AddComponent return value, so there is no separate
                // reference to the component.
                proj.AddComponent<DamageTriggerZoneBehaviour>().damage = 2300f;
            }
            // Spawned from every SpawnObject on Move_WaterBallBeams.
            if (proj == MyPool.GetObject("P_WaterBallBeam"))
            {
                var ib = proj.AddComponent<InstaBeamBehaviour>();
                // Width is 0 until 2.4, rises to 0.1 at 2.5 and 0.4 at 2.6, holds 0.4 until 2.8,
                // and returns to 0 at 3, so the nonzero window spans 0.6 of key time.
                ib.widthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2.4f, 0), new Keyframe(2.5f, 0.1f), new Keyframe(2.6f, 0.4f), new Keyframe(2.8f, 0.4f), new Keyframe(3, 0));
                // The damage zone is given 450, below P_BarrierLaser's 2300.
                proj.AddComponent<DamageTriggerZoneBehaviour>().damage = 450f;
            }
            // Spawned by Move_FocusedBarrierLaserSpawn. Unlike the other beams, no
            // DamageTriggerZoneBehaviour is added; damage settings go on the
            // TargetedBeamMultiCurveBehaviour itself.
            if (proj == MyPool.GetObject("P_FocusedBarrierLaser"))
            {
                var ib = proj.AddComponent<TargetedBeamMultiCurveBehaviour>();
                // The fields below set the behaviour's lerp, push force, damage interval, peak
                // duration, damage amount and width scale to fixed values for this prefab.
                ib.lerpAmount = 1;
                ib.pushForce = 700;
                ib.damageTimer= 0.25f;
                ib.peakDuration = 3;
                // damageAmount 125 with damageTimer 0.25 set above.
                ib.damageAmount = 125;
                ib.widthMultiplier = 0.6f;
                // Both curves are 0 until 1.8, reach 2 and 1.5 at time 2, hold until 6 and fall to
                // 0 at 6.2, giving a 4-unit plateau in key time; peakDuration is set separately to
                // 3.
                ib.widthCurves = new AnimationCurve[] {new AnimationCurve(new Keyframe(0, 0), new Keyframe(1.8f, 0), new Keyframe(2, 2), new Keyframe(6, 2), new Keyframe(6.2f, 0)),
                new AnimationCurve(new Keyframe(0, 0), new Keyframe(1.8f, 0), new Keyframe(2, 1.5f), new Keyframe(6, 1.5f), new Keyframe(6.2f, 0))};
            }
            // BloodSpikeObject is loaded straight from the bundle and is not one of the names
            // InitManager registers, so no Set method here patches it. P_BloodSpike itself is
            // spawned by Move_BloodSpikes.
            if (proj == MyPool.GetObject("P_BloodSpike")) proj.AddComponent<SummonWithYOffsetBehaviour>().objectToSpawn = Uti.LoBuGaOb("BloodSpikeObject");
            // Same pattern for light spikes, spawned by Move_LightSpikes.
            if (proj == MyPool.GetObject("P_LightSpike")) proj.AddComponent<SummonWithYOffsetBehaviour>().objectToSpawn = Uti.LoBuGaOb("LightSpikeObject");
            // Same pattern for bone spikes, spawned by Move_BoneSpikes.
            if (proj == MyPool.GetObject("P_BoneSpike")) proj.AddComponent<SummonWithYOffsetBehaviour>().objectToSpawn = Uti.LoBuGaOb("BoneSpikeObject");


        }
        /// <summary>
        /// Mostly points each ability's SpawnObject at the pooled projectile or explosion of the
        /// same spell. Other abilities get heal, teleport, delayed-hit or adaptive-spawn behaviours
        /// added instead. GetComponentInChildren returns only the first SpawnObject it finds, so an
        /// ability with several spawners has only that one rewired, except Move_WaterBallBeams,
        /// which loops over all of them.
        /// </summary>
        public static void SetCombatMove(GameObject move, DodgeMove dodge, LandfallContentDatabase db)
        {
            // Precondition for every line of this form: the move prefab must carry a SpawnObject
            // on itself or a child. If it does not, GetComponentInChildren returns null and the
            // assignment throws.
            if (move == MyPool.GetObject("Move_BarrierLaserSpawn")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_BarrierLaser"); }
            if (move == MyPool.GetObject("Move_SingularLaserShot")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_InstaBeamblastLaserSingular"); }
            if (move == MyPool.GetObject("Move_DoubleLaserShot")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_InstaBeamblastLaserDouble"); }
            if (move == MyPool.GetObject("Move_TringularLaserShot")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_InstaBeamblastLaserTringular"); }
            // This ability spawns an explosion directly rather than a projectile, which
            // SetExplosion gives blue fire.
            if (move == MyPool.GetObject("Move_BlueFireWave")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("Exp_BlueFireWave"); }
            if (move == MyPool.GetObject("Move_BlueSwirlFireball")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_BlueSwirlFireball"); }
            // First link of the chain ability to P_BlueFlameDragon to Exp_BlueFlameDragon to
            // Eff_BlueFire.
            if (move == MyPool.GetObject("Move_BlueFlameDragonCharge")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_BlueFlameDragon"); }
            // Also spawns an explosion directly; SetExplosion retargets Exp_BlueFlameVulcanic to
            // blue fire.
            if (move == MyPool.GetObject("Move_BlueFlameVulcanicSpawn")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("Exp_BlueFlameVulcanic"); }
            if (move == MyPool.GetObject("Move_ChargedBlueGiantFireball")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_GiantBlueFireBall"); }


            // Adds a heal behaviour instead of rewiring a spawner. healPercentage is 0.4 here,
            // against 0.5 for Move_Bloodfaith and 0.35 for Move_FractureRecovery; how it is
            // applied is left to ConditionalEventHealBehaviour.
            if (move == MyPool.GetObject("Move_BarrierRecovery")) { move.AddComponent<ConditionalEventHealBehaviour>().healPercentage = 0.4f; }

            // Same heal field, but on DelayEventHealBehaviour rather than the conditional one.
            if (move == MyPool.GetObject("Move_Bloodfaith")) { move.AddComponent<DelayEventHealBehaviour>().healPercentage = 0.5f; }

            // Exp_WaterPrison gets its trigger-zone behaviour in SetExplosion.
            if (move == MyPool.GetObject("Move_WaterPrison")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("Exp_WaterPrison"); }

            // Exp_BlackHole is registered in InitExplosions, but SetExplosion has no branch for
            // it, so it spawns as loaded from the bundle.
            if (move == MyPool.GetObject("Move_BlackHole")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("Exp_BlackHole"); }

            // Every SpawnObject under this move is pointed at P_WaterBallBeam, so each spawner
            // fires the same beam.
            if (move == MyPool.GetObject("Move_WaterBallBeams")) { foreach (var so in move.GetComponentsInChildren<SpawnObject>()) so.objectToSpawn = MyPool.GetObject("P_WaterBallBeam"); }

            if (move == MyPool.GetObject("Move_FocusedBarrierLaserSpawn")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_FocusedBarrierLaser"); }

            // The indication object is loaded from the bundle by name, not from the pool.
            if (move == MyPool.GetObject("Move_DisasterPunch")) { move.AddComponent<DelayEventDamageAndKnockBehaviour>().indicationObject = Uti.LoBuGaOb("DisasterPunchIndicationObject"); }

            // P_HurricaneFist has no branch in SetProjectile, so it spawns as loaded.
            if (move == MyPool.GetObject("Move_HurricaneBarrage")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_HurricaneFist"); }

            // P_BloodSpike then gets its SummonWithYOffsetBehaviour in SetProjectile.
            if (move == MyPool.GetObject("Move_BloodSpikes")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_BloodSpike"); }

            // Adds a new SpawnObjectOnHead rather than editing an existing SpawnObject, so this
            // move needs no SpawnObject of its own.
            if (move == MyPool.GetObject("Move_LightCross")) { move.AddComponent<SpawnObjectOnHead>().objectToSpawn = MyPool.GetObject("P_LightCross"); }

            // No fields are set, so AdaptiveSpawnObjectBehaviour runs on its defaults.
            if (move == MyPool.GetObject("Move_AdaptiveProjLaunch")) { move.AddComponent<AdaptiveSpawnObjectBehaviour>();}
            if (move == MyPool.GetObject("Move_AdaptiveProjSummon")) 
            { 
                // Same adaptive spawner as Move_AdaptiveProjLaunch, added before the barrage
                // behaviour; both run on their defaults.
                move.AddComponent<AdaptiveSpawnObjectBehaviour>();
                move.AddComponent<SynchronizedProjectileBarrageBehaviour>();
            }

            // Projectile dodge: teleportRange 6, against 10 for the melee dodge below; both load
            // the same indication object name.
            if (move == MyPool.GetObject("Move_LightProjectileDodge"))
            {
                var ltb = move.AddComponent<LightTeleportBehaviour>();
                ltb.teleportRange = 6;
                ltb.indicationObject = Uti.LoBuGaOb("LightTeleportIndicationObject");
            }
            // Melee dodge: same behaviour and indication object as the projectile dodge, with the
            // longer range of 10.
            if (move == MyPool.GetObject("Move_LightMeleeDodge"))
            {
                var ltb = move.AddComponent<LightTeleportBehaviour>();
                ltb.teleportRange = 10f;
                ltb.indicationObject = Uti.LoBuGaOb("LightTeleportIndicationObject");
            }
            // P_LightSpike gets its SummonWithYOffsetBehaviour in SetProjectile.
            if (move == MyPool.GetObject("Move_LightSpikes")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_LightSpike"); }

            // P_BoneSpike gets its SummonWithYOffsetBehaviour in SetProjectile.
            if (move == MyPool.GetObject("Move_BoneSpikes")) { move.GetComponentInChildren<SpawnObject>().objectToSpawn = MyPool.GetObject("P_BoneSpike"); }

            // Delay heal as on Move_Bloodfaith, with the lower value of 0.35.
            if (move == MyPool.GetObject("Move_FractureRecovery")) { move.AddComponent<DelayEventHealBehaviour>().healPercentage = 0.35f; }

            // Spawns P_Bonefall through an added SpawnObjectOnHead, the same way as
            // Move_LightCross.
            if (move == MyPool.GetObject("Move_Bonefall")) { move.AddComponent<SpawnObjectOnHead>().objectToSpawn = MyPool.GetObject("P_Bonefall"); }

        }
        /// <summary>
        /// Empty body: clothing and its renderers are left unchanged.
        /// </summary>
        public static void SetClothes(GameObject cloth, CharacterItem ci, Renderer render, MeshRenderer mesh, SkinnedMeshRenderer skinnedMesh, LandfallContentDatabase db)
        {
        }
        /// <summary>
        /// Empty body: the game object passed in is left unchanged.
        /// </summary>
        public static void SetAllGameObject(GameObject gameObject, LandfallContentDatabase db)
        {
        }
        /// <summary>
        /// Empty body: no units or factions are created.
        /// </summary>
        public static void InitUnitsAndFactions(LandfallContentDatabase db)
        {
        }


        /// <summary>
        /// Each Init method loads bundle objects by name and registers them in MyPool under that
        /// same name with HideFlags.DontSave and saveObject true. Weapons, projectiles and
        /// abilities also get a modular ID from Uti.IDScn and are tagged through Uti.ICat.SetTag
        /// with catNm and archType; effects and explosions get neither. archType defaults to
        /// default(CharacterItem.TagType), the enum's zero value, and InitAssets never passes one.
        /// </summary>
        public class InitManager
        {
            #region Explosions

            /// <summary>
            /// The names registered here are what SetExplosion and SetCombatMove look up. Adding a
            /// name here does not patch it unless a Set method also checks that name.
            /// </summary>
            public static void InitExplosions(Sprite icon)
            {
                // HideFlags.DontSave is the Unity flag that keeps an object out of saved scenes
                // and stops it being unloaded when a new scene loads.
                MyPool.AddObject("Exp_BlueFireWave", Uti.LoBuGaOb("Exp_BlueFireWave"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_TornadoSpawn", Uti.LoBuGaOb("Exp_TornadoSpawn"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_FlameDragon", Uti.LoBuGaOb("Exp_FlameDragon"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_BlueFlameDragon", Uti.LoBuGaOb("Exp_BlueFlameDragon"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_FlameVulcanic", Uti.LoBuGaOb("Exp_FlameVulcanic"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_BlueFlameVulcanic", Uti.LoBuGaOb("Exp_BlueFlameVulcanic"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_WaterPrison", Uti.LoBuGaOb("Exp_WaterPrison"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_BlackHole", Uti.LoBuGaOb("Exp_BlackHole"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Exp_BoneEmission", Uti.LoBuGaOb("Exp_BoneEmission"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
            }

            #endregion

            #region Effects
            /// <summary>
            /// Must run before anything resolves Eff_BlueFire, which is why InitAssets calls it
            /// first.
            /// </summary>
            public static void InitEffects(Sprite icon)
            {
                // The only effect that SetEffects patches; SetExplosion and SetProjectile also
                // reuse its DamageOverTimeEffect.
                MyPool.AddObject("Eff_BlueFire", Uti.LoBuGaOb("Eff_BlueFire"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Eff_CloudClutch", Uti.LoBuGaOb("Eff_CloudClutch"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Eff_BoneImpale", Uti.LoBuGaOb("Eff_BoneImpale"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
                MyPool.AddObject("Eff_FractureRecovery", Uti.LoBuGaOb("Eff_FractureRecovery"), hideFlags: HideFlags.DontSave, icon: icon, saveObject: true);
            }

            #endregion

            #region Custom Prefabs

            /// <summary>
            /// Empty body: no custom prefabs are registered.
            /// </summary>
            public static void InitCustomPrefabs(Sprite icon)
            { }
            #endregion

            #region Clothings

            /// <summary>
            /// Empty body: no clothing is registered, so none of its parameters are used.
            /// </summary>
            public static void InitClothings(Sprite icon, String catNm = "Runic Spells", AssetType assetType = AssetType.Prop, CharacterItem.TagType archType = default(CharacterItem.TagType))
            {
            }

            #endregion

            #region Weapons

            /// <summary>
            /// Registers one weapon, RandomPosAttack, which SetWeapon later points at the singular
            /// insta-beam.
            /// </summary>
            public static void InitWeapons(Sprite icon, String catNm = "Runic Spells", AssetType assetType = AssetType.Weapon, CharacterItem.TagType archType = default(CharacterItem.TagType))
            {
                // The literal is passed to Uti.IDScn together with assetType and is not changed in
                // this method.
                int id = 563545351;
                // The return value of MyPool.AddObject goes straight into SetTag, so tagging
                // applies to whatever AddObject returns for this entry.
                Uti.ICat.SetTag(MyPool.AddObject("RandomPosAttack", Uti.LoBuGaOb("RandomPosAttack"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
            }

            #endregion

            #region Projectiles

            /// <summary>
            /// Every projectile is registered with the same id and assetType. id is never changed
            /// between calls, so any difference between the resulting modular IDs is left to
            /// Uti.IDScn.
            /// </summary>
            public static void InitProjectiles(Sprite icon, String catNm = "Runic Spells", AssetType assetType = AssetType.Projectile, CharacterItem.TagType archType = default(CharacterItem.TagType))
            {



                int id = 632894532;
                // Each entry has the same shape: load by name, add to the pool under that name
                // with a modular ID, then tag with catNm and archType.
                Uti.ICat.SetTag(MyPool.AddObject("P_InstaBeamblastLaserSingular", Uti.LoBuGaOb("P_InstaBeamblastLaserSingular"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_InstaBeamblastLaserDouble", Uti.LoBuGaOb("P_InstaBeamblastLaserDouble"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_InstaBeamblastLaserTringular", Uti.LoBuGaOb("P_InstaBeamblastLaserTringular"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_WaterSpew", Uti.LoBuGaOb("P_WaterSpew"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_LightSword", Uti.LoBuGaOb("P_LightSword"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_WindDagger", Uti.LoBuGaOb("P_WindDagger"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_SlashProjectile", Uti.LoBuGaOb("P_SlashProjectile"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BlueFireBall", Uti.LoBuGaOb("P_BlueFireBall"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_GiantFireBall", Uti.LoBuGaOb("P_GiantFireBall"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_GiantBlueFireBall", Uti.LoBuGaOb("P_GiantBlueFireBall"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_SwirlFireball", Uti.LoBuGaOb("P_SwirlFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BlueSwirlFireball", Uti.LoBuGaOb("P_BlueSwirlFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_FlameDragon", Uti.LoBuGaOb("P_FlameDragon"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BlueFlameDragon", Uti.LoBuGaOb("P_BlueFlameDragon"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BarrierSword", Uti.LoBuGaOb("P_BarrierSword"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BloodDagger", Uti.LoBuGaOb("P_BloodDagger"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("P_BarrierPunch", Uti.LoBuGaOb("P_BarrierPunch"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BloodSlash", Uti.LoBuGaOb("P_BloodSlash"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BloodSpike", Uti.LoBuGaOb("P_BloodSpike"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_SeaWaterShark", Uti.LoBuGaOb("P_SeaWaterShark"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_DeepBloodShark", Uti.LoBuGaOb("P_DeepBloodShark"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_HolyWaterBullet", Uti.LoBuGaOb("P_HolyWaterBullet"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BloodBullet", Uti.LoBuGaOb("P_BloodBullet"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BarrierLaser", Uti.LoBuGaOb("P_BarrierLaser"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_WaterBallBeam", Uti.LoBuGaOb("P_WaterBallBeam"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_FocusedBarrierLaser", Uti.LoBuGaOb("P_FocusedBarrierLaser"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_DarkArrow", Uti.LoBuGaOb("P_DarkArrow"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_WindGust", Uti.LoBuGaOb("P_WindGust"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_CloudHand", Uti.LoBuGaOb("P_CloudHand"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_WindSpiral", Uti.LoBuGaOb("P_WindSpiral"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_HurricaneFist", Uti.LoBuGaOb("P_HurricaneFist"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_LightSaber", Uti.LoBuGaOb("P_LightSaber"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_LightCross", Uti.LoBuGaOb("P_LightCross"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_LightSpike", Uti.LoBuGaOb("P_LightSpike"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_LightFist", Uti.LoBuGaOb("P_LightFist"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_LightBarrageFist", Uti.LoBuGaOb("P_LightBarrageFist"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BoneSpike", Uti.LoBuGaOb("P_BoneSpike"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_SkullAnnihilation", Uti.LoBuGaOb("P_SkullAnnihilation"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BoneSMG", Uti.LoBuGaOb("P_BoneSMG"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BonefallLaunch", Uti.LoBuGaOb("P_BonefallLaunch"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_Bonefall", Uti.LoBuGaOb("P_Bonefall"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("P_BonefallLaunchMini", Uti.LoBuGaOb("P_BonefallLaunchMini"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
            }

            #endregion

            #region Abilities

            /// <summary>
            /// As with projectiles, every ability passes the same id and assetType to Uti.IDScn,
            /// and id stays constant for all of them.
            /// </summary>
            public static void InitAbilities(Sprite icon, String catNm = "Runic Spells", AssetType assetType = AssetType.Ability, CharacterItem.TagType archType = default(CharacterItem.TagType))
            {
                


                int id = 83941214;
                // Each ability is registered under the name that SetCombatMove compares against,
                // so a name changed here also has to change there for the patch to apply.
                Uti.ICat.SetTag(MyPool.AddObject("Move_WaterSpew", Uti.LoBuGaOb("Move_WaterSpew"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_SingularLaserShot", Uti.LoBuGaOb("Move_SingularLaserShot"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_DoubleLaserShot", Uti.LoBuGaOb("Move_DoubleLaserShot"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_TringularLaserShot", Uti.LoBuGaOb("Move_TringularLaserShot"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_BlueFireWave", Uti.LoBuGaOb("Move_BlueFireWave"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_TornadoSpawn", Uti.LoBuGaOb("Move_TornadoSpawn"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_ChargedGiantFireball", Uti.LoBuGaOb("Move_ChargedGiantFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_ChargedBlueGiantFireball", Uti.LoBuGaOb("Move_ChargedBlueGiantFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_SwirlFireball", Uti.LoBuGaOb("Move_SwirlFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_BlueSwirlFireball", Uti.LoBuGaOb("Move_BlueSwirlFireball"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_FlameDragonCharge", Uti.LoBuGaOb("Move_FlameDragonCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BlueFlameDragonCharge", Uti.LoBuGaOb("Move_BlueFlameDragonCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_FlameVulcanicSpawn", Uti.LoBuGaOb("Move_FlameVulcanicSpawn"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BlueFlameVulcanicSpawn", Uti.LoBuGaOb("Move_BlueFlameVulcanicSpawn"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_DarkPeasantBlockOnly", Uti.LoBuGaOb("Move_DarkPeasantBlockOnly"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

                Uti.ICat.SetTag(MyPool.AddObject("Move_DarkPeasantBlockOnlyInvisible", Uti.LoBuGaOb("Move_DarkPeasantBlockOnlyInvisible"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BarrierDeflect", Uti.LoBuGaOb("Move_BarrierDeflect"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BarrierWalls", Uti.LoBuGaOb("Move_BarrierWalls"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BarrierPunchCharge", Uti.LoBuGaOb("Move_BarrierPunchCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BarrierRecovery", Uti.LoBuGaOb("Move_BarrierRecovery"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BloodSlashes", Uti.LoBuGaOb("Move_BloodSlashes"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BloodSpikes", Uti.LoBuGaOb("Move_BloodSpikes"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_Bloodfaith", Uti.LoBuGaOb("Move_Bloodfaith"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_SeaWaterSharkCharge", Uti.LoBuGaOb("Move_SeaWaterSharkCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);                
                Uti.ICat.SetTag(MyPool.AddObject("Move_DeepBloodSharkCharge", Uti.LoBuGaOb("Move_DeepBloodSharkCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_HolyWaterBulletCharge", Uti.LoBuGaOb("Move_HolyWaterBulletCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BloodBulletCharge", Uti.LoBuGaOb("Move_BloodBulletCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BarrierLaserSpawn", Uti.LoBuGaOb("Move_BarrierLaserSpawn"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_WaterNest", Uti.LoBuGaOb("Move_WaterNest"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_WaterPrison", Uti.LoBuGaOb("Move_WaterPrison"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BlackHole", Uti.LoBuGaOb("Move_BlackHole"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_WaterBallBeams", Uti.LoBuGaOb("Move_WaterBallBeams"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_FocusedBarrierLaserSpawn", Uti.LoBuGaOb("Move_FocusedBarrierLaserSpawn"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_DarkArrowCharge", Uti.LoBuGaOb("Move_DarkArrowCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_WindGustCharge", Uti.LoBuGaOb("Move_WindGustCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_CloudHandCharge", Uti.LoBuGaOb("Move_CloudHandCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_WindSpiralCharge", Uti.LoBuGaOb("Move_WindSpiralCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_DisasterPunch", Uti.LoBuGaOb("Move_DisasterPunch"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_HurricaneBarrage", Uti.LoBuGaOb("Move_HurricaneBarrage"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightCross", Uti.LoBuGaOb("Move_LightCross"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_AdaptiveProjLaunch", Uti.LoBuGaOb("Move_AdaptiveProjLaunch"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_AdaptiveProjSummon", Uti.LoBuGaOb("Move_AdaptiveProjSummon"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightProjectileDodge", Uti.LoBuGaOb("Move_LightProjectileDodge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightMeleeDodge", Uti.LoBuGaOb("Move_LightMeleeDodge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightSpikes", Uti.LoBuGaOb("Move_LightSpikes"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightFist", Uti.LoBuGaOb("Move_LightFist"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_LightBarrage", Uti.LoBuGaOb("Move_LightBarrage"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BoneSpikes", Uti.LoBuGaOb("Move_BoneSpikes"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BoneImpale", Uti.LoBuGaOb("Move_BoneImpale"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_FractureRecovery", Uti.LoBuGaOb("Move_FractureRecovery"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BoneEmission", Uti.LoBuGaOb("Move_BoneEmission"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_SkullAnnihilation", Uti.LoBuGaOb("Move_SkullAnnihilation"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BoneSMG", Uti.LoBuGaOb("Move_BoneSMG"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BonefallLaunchCharge", Uti.LoBuGaOb("Move_BonefallLaunchCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_Bonefall", Uti.LoBuGaOb("Move_Bonefall"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);
                Uti.ICat.SetTag(MyPool.AddObject("Move_BonefallLaunchMiniCharge", Uti.LoBuGaOb("Move_BonefallLaunchMiniCharge"), hideFlags: HideFlags.DontSave, icon: icon,
                modularId: Uti.IDScn(assetType, id), saveObject: true), catNm, archType);

            }

            #endregion

            #region UnitBase


            /// <summary>
            /// Empty body: no unit bases are registered.
            /// </summary>
            public static void InitUnitBases(Sprite icon, String catNm = "Runic Spells", AssetType assetType = AssetType.UnitBase, CharacterItem.TagType archType = default(CharacterItem.TagType))
            {

            }
            #endregion
        }
    }
}
