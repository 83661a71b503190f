/*
 * Registers the mod's spell prefabs in a shared object pool, then rewires the pooled prefabs so
 * they reference one another. InitAssets runs InitManager's steps in a fixed order. Each step
 * loads prefabs by name from an asset bundle and adds them to SLMA.UPool.MyPool under that same
 * name. The Set* hooks each receive a game object and patch it only when it is the exact instance
 * the pool holds for a given name, swapping in pooled effects, explosions or beam projectiles and
 * attaching custom behaviours. The result is chains such as move to projectile to explosion to
 * damage-over-time effect, all resolved through pool lookups by name, so every name a hook uses
 * must match one registered here.
 */
namespace RunicSpells.Legacy
{
    /// <summary>
    /// Static container for the registration routine and the per-object hooks; nothing in it is
    /// instantiated, and the only field it keeps is comment.
    /// </summary>
    public static class UManager
    {
        /// <summary>
        /// Holds the label of the registration step InitAssets last started. It is overwritten
        /// before every step and never cleared, so if a step throws, it still names that step.
        /// </summary>
        public static string comment;

        /// <summary>
        /// Runs the registration steps in order, with one shared icon and one category.
        /// Eff_BlueFire is added first. SetEffects, SetExplosion and SetProjectile all fetch it by
        /// name, so it must be in the pool before any of those hooks runs.
        /// </summary>
        public static void InitAssets(DM.LandfallContentDatabase db)
        {
            // Loaded once and passed as the icon of every entry the steps below add to the pool.
            UnityEngine.Sprite mySprite = RunicSpellsUtilities.UTISeal.Uti.LoBuTex2Sprite("itemicon");
            // Category text for every step that takes one; the InitManager defaults use the same
            // text.
            string Category = "Runic Spells";

            // Each label is set just before its step, so comment always names the step currently
            // running or the last one reached.
            comment = "Custom Effects";
            UManager.InitManager.InitEffects(mySprite);
            comment = "Custom Explosions";
            UManager.InitManager.InitExplosions(mySprite);
            comment = "Custom Custom Prefabs";
            UManager.InitManager.InitCustomPrefabs(mySprite);
            comment = "Custom Clothing";
            // The clothing, weapon, projectile, ability and unit-base steps also get an AssetType.
            // The filled-in steps pass it to IDScn together with their own fixed number.
            UManager.InitManager.InitClothings(mySprite, Category, RunicSpellsUtilities.UTISeal.AssetType.Prop);
            comment = "Custom Weapons";
            UManager.InitManager.InitWeapons(mySprite, Category, RunicSpellsUtilities.UTISeal.AssetType.Weapon);
            comment = "Custom Projectiles";
            UManager.InitManager.InitProjectiles(mySprite, Category, RunicSpellsUtilities.UTISeal.AssetType.Projectile);
            comment = "Custom Abilities";
            UManager.InitManager.InitAbilities(mySprite, Category, RunicSpellsUtilities.UTISeal.AssetType.Ability);
            comment = "Custom Unit Bases";
            UManager.InitManager.InitUnitBases(mySprite, Category, RunicSpellsUtilities.UTISeal.AssetType.UnitBase);
        }

        public static void SetBlueprints(Landfall.TABS.UnitBlueprint unit, DM.LandfallContentDatabase db)
        {
        }

        /// <summary>
        /// Attaches the ice effect component to the pooled Eff_BlueFire prefab and leaves any other
        /// object as it is. The match uses UnityEngine.Object equality against the instance the
        /// pool returns, so a clone of that prefab is a different instance and does not match.
        /// </summary>
        public static void SetEffects(UnityEngine.GameObject effect)
        {
            // The object is fetched on every call and compared by instance rather than by name, so
            // only the pooled prefab itself is patched.
            if (effect == SLMA.UPool.MyPool.GetObject("Eff_BlueFire"))
            {
                // The ice material is loaded from the bundle by name on this call and handed
                // straight to the newly added component.
                effect.AddComponent<RunicSpellsScripts.CustomIceEffectBase>().iceMaterial = RunicSpellsUtilities.UTISeal.Uti.LoBuMat("BlueFireIceMaterial");
                return;
            }
        }

        /// <summary>
        /// Rewires pooled explosion prefabs. In the three blue-fire explosions, every
        /// AddObjectEffect is pointed at Eff_BlueFire's DamageOverTimeEffect; the water-prison
        /// explosion gets a trigger-zone behaviour instead. The checks are separate ifs, so every
        /// pool lookup runs even after an earlier one has matched.
        /// </summary>
        public static void SetExplosion(UnityEngine.GameObject explosion)
        {
            if (explosion == SLMA.UPool.MyPool.GetObject("Exp_BlueFlameVulcanic"))
            {
                // GetComponentsInChildren searches the root and its active children. An explosion
                // with no AddObjectEffect yields an empty array, and the loop then does nothing.
                AddObjectEffect[] componentsInChildren = explosion.GetComponentsInChildren<AddObjectEffect>();
                for (int j = 0; j < componentsInChildren.Length; j++)
                {
                    // The effect reference is the DamageOverTimeEffect found under the pooled
                    // Eff_BlueFire prefab, fetched again on each pass. Eff_BlueFire must already
                    // be in the pool for this to resolve.
                    componentsInChildren[j].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            // Same rewiring for the wave explosion, which Move_BlueFireWave spawns once
            // SetCombatMove has run on that move.
            if (explosion == SLMA.UPool.MyPool.GetObject("Exp_BlueFireWave"))
            {
                AddObjectEffect[] componentsInChildren2 = explosion.GetComponentsInChildren<AddObjectEffect>();
                for (int k = 0; k < componentsInChildren2.Length; k++)
                {
                    componentsInChildren2[k].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            // Same rewiring for the dragon explosion, which P_BlueFlameDragon spawns on hit once
            // SetProjectile has patched it.
            if (explosion == SLMA.UPool.MyPool.GetObject("Exp_BlueFlameDragon"))
            {
                AddObjectEffect[] componentsInChildren3 = explosion.GetComponentsInChildren<AddObjectEffect>();
                for (int l = 0; l < componentsInChildren3.Length; l++)
                {
                    componentsInChildren3[l].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            // This is the only explosion that gets a new behaviour rather than a re-pointed
            // reference; Move_WaterPrison spawns it.
            if (explosion == SLMA.UPool.MyPool.GetObject("Exp_WaterPrison"))
            {
                explosion.AddComponent<RunicSpellsScripts.WaterPrisonTriggerZoneBehaviour>();
            }
        }

        public static void SetUnits(Landfall.TABS.Unit unit, DM.LandfallContentDatabase db)
        {
        }

        /// <summary>
        /// Points the RandomPosAttack weapon's ranged spawner at the single insta-beam projectile.
        /// Of the arguments, only weapon and range are read, and range must be non-null whenever
        /// weapon is that pooled prefab.
        /// </summary>
        public static void SetWeapon(UnityEngine.GameObject weapon, HoldingHandler.HandType hand, Landfall.TABS.Team team, Landfall.TABS.Unit unit, MeleeWeapon melee, RangeWeapon range, DM.LandfallContentDatabase db)
        {
            // Same instance test as the other hooks; any other weapon passes through unchanged.
            if (weapon == SLMA.UPool.MyPool.GetObject("RandomPosAttack"))
            {
                // Only a reference is stored. SetProjectile patches that same pooled projectile
                // with InstaBeamBehaviour and a damage zone, so this weapon fires the patched beam
                // once both hooks have run, in either order.
                range.ObjectToSpawn = SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserSingular");
            }
        }

        /// <summary>
        /// Patches pooled projectile prefabs in place. Blue-fire projectiles are pointed at the
        /// pooled blue-fire effect or dragon explosion. The beam projectiles get InstaBeam or
        /// multi-curve beam components with width curves, and every beam except the focused barrier
        /// laser also gets a DamageTriggerZoneBehaviour. Matching is by instance against pool
        /// lookups, and every check runs regardless of earlier matches.
        /// </summary>
        public static void SetProjectile(UnityEngine.GameObject proj, ProjectileHit projhit, DM.LandfallContentDatabase db)
        {
            // This branch edits the projhit argument rather than searching proj, so the entries
            // changed are those of whatever ProjectileHit the caller passes, and projhit must be
            // non-null when proj matches. Every entry in objectsToSpawn is replaced, whatever it
            // spawned before.
            if (proj == SLMA.UPool.MyPool.GetObject("P_BlueFlameDragon"))
            {
                foreach (ObjectToSpawn objectToSpawn in projhit.objectsToSpawn)
                {
                    objectToSpawn.objectToSpawn = SLMA.UPool.MyPool.GetObject("Exp_BlueFlameDragon");
                }
            }
            // This fireball has only its AddObjectEffect components re-pointed. The two fireballs
            // below also carry ProjectileHitAddEffectWithSize, and both kinds are set.
            if (proj == SLMA.UPool.MyPool.GetObject("P_BlueSwirlFireball"))
            {
                AddObjectEffect[] componentsInChildren = proj.GetComponentsInChildren<AddObjectEffect>();
                for (int j = 0; j < componentsInChildren.Length; j++)
                {
                    componentsInChildren[j].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            if (proj == SLMA.UPool.MyPool.GetObject("P_GiantBlueFireBall"))
            {
                // Both component kinds expose EffectPrefab, and both are set to the same
                // DamageOverTimeEffect, so either path ends at blue fire.
                foreach (ProjectileHitAddEffectWithSize projectileHitAddEffectWithSize in proj.GetComponentsInChildren<ProjectileHitAddEffectWithSize>())
                {
                    projectileHitAddEffectWithSize.EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
                // AddObjectEffect is searched separately from ProjectileHitAddEffectWithSize, so a
                // child carrying both kinds has both re-pointed.
                AddObjectEffect[] componentsInChildren3 = proj.GetComponentsInChildren<AddObjectEffect>();
                for (int l = 0; l < componentsInChildren3.Length; l++)
                {
                    componentsInChildren3[l].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            // Same double re-pointing as the giant fireball, applied to the smaller blue fireball.
            if (proj == SLMA.UPool.MyPool.GetObject("P_BlueFireBall"))
            {
                foreach (ProjectileHitAddEffectWithSize projectileHitAddEffectWithSize2 in proj.GetComponentsInChildren<ProjectileHitAddEffectWithSize>())
                {
                    projectileHitAddEffectWithSize2.EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
                AddObjectEffect[] componentsInChildren5 = proj.GetComponentsInChildren<AddObjectEffect>();
                for (int l = 0; l < componentsInChildren5.Length; l++)
                {
                    componentsInChildren5[l].EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_BlueFire").GetComponentInChildren<DamageOverTimeEffect>();
                }
            }
            // The three insta-beam variants get identical setup: an InstaBeamBehaviour with the
            // same width curve, and a DamageTriggerZoneBehaviour left at its own default damage.
            // Each variant builds its own AnimationCurve, so editing one curve does not change the
            // others.
            if (proj == SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserSingular"))
            {
                RunicSpellsScripts.InstaBeamBehaviour instaBeamBehaviour = proj.AddComponent<RunicSpellsScripts.InstaBeamBehaviour>();
                // Width over curve time. It starts at 0, bursts to 0.75 at 0.25, dips to 0.18,
                // rises to 0.55, dips to 0.23, holds full width 1 from 0.94 to 0.98, then returns
                // to 0 at 1.5. Keyframe(time, value) gives flat tangents, so halfway between two
                // keys the value is their average; at time 0.125 it is 0.375.
                instaBeamBehaviour.widthCurve = new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                {
                    new UnityEngine.Keyframe(0f, 0f),
                    new UnityEngine.Keyframe(0.25f, 0.75f),
                    new UnityEngine.Keyframe(0.5f, 0.18f),
                    new UnityEngine.Keyframe(0.7f, 0.55f),
                    new UnityEngine.Keyframe(0.85f, 0.23f),
                    new UnityEngine.Keyframe(0.94f, 1f),
                    new UnityEngine.Keyframe(0.98f, 1f),
                    new UnityEngine.Keyframe(1.5f, 0f)
                });
                // The damage zone is added after the beam behaviour and its damage is not set
                // here, so the component's default applies. The barrier and water-ball beams below
                // set their damage explicitly.
                proj.AddComponent<RunicSpellsScripts.DamageTriggerZoneBehaviour>();
            }
            // Double variant: same curve and components as the single beam.
            if (proj == SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserDouble"))
            {
                RunicSpellsScripts.InstaBeamBehaviour instaBeamBehaviour2 = proj.AddComponent<RunicSpellsScripts.InstaBeamBehaviour>();
                instaBeamBehaviour2.widthCurve = new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                {
                    new UnityEngine.Keyframe(0f, 0f),
                    new UnityEngine.Keyframe(0.25f, 0.75f),
                    new UnityEngine.Keyframe(0.5f, 0.18f),
                    new UnityEngine.Keyframe(0.7f, 0.55f),
                    new UnityEngine.Keyframe(0.85f, 0.23f),
                    new UnityEngine.Keyframe(0.94f, 1f),
                    new UnityEngine.Keyframe(0.98f, 1f),
                    new UnityEngine.Keyframe(1.5f, 0f)
                });
                proj.AddComponent<RunicSpellsScripts.DamageTriggerZoneBehaviour>();
            }
            // Triangular variant, again identical to the single beam.
            if (proj == SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserTringular"))
            {
                RunicSpellsScripts.InstaBeamBehaviour instaBeamBehaviour3 = proj.AddComponent<RunicSpellsScripts.InstaBeamBehaviour>();
                instaBeamBehaviour3.widthCurve = new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                {
                    new UnityEngine.Keyframe(0f, 0f),
                    new UnityEngine.Keyframe(0.25f, 0.75f),
                    new UnityEngine.Keyframe(0.5f, 0.18f),
                    new UnityEngine.Keyframe(0.7f, 0.55f),
                    new UnityEngine.Keyframe(0.85f, 0.23f),
                    new UnityEngine.Keyframe(0.94f, 1f),
                    new UnityEngine.Keyframe(0.98f, 1f),
                    new UnityEngine.Keyframe(1.5f, 0f)
                });
                proj.AddComponent<RunicSpellsScripts.DamageTriggerZoneBehaviour>();
            }
            // The barrier laser uses a multi-curve beam: two width curves instead of one, and a
            // fixed damage value on its zone.
            if (proj == SLMA.UPool.MyPool.GetObject("P_BarrierLaser"))
            {
                RunicSpellsScripts.InstaBeamMultiCurveBehaviour instaBeamMultiCurveBehaviour = proj.AddComponent<RunicSpellsScripts.InstaBeamMultiCurveBehaviour>();
                // Both curves stay at 0 until time 2, rise by 2.1, peak by 2.4, hold to 2.5 and
                // close at 3. The first peaks at 2 and the second at 1.5, and since both share key
                // times and have flat tangents, the second is never wider than the first. At time
                // 2.05 the first is halfway from 0 to 1, so 0.5.
                instaBeamMultiCurveBehaviour.widthCurves = new UnityEngine.AnimationCurve[]
                {
                    new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                    {
                        new UnityEngine.Keyframe(0f, 0f),
                        new UnityEngine.Keyframe(2f, 0f),
                        new UnityEngine.Keyframe(2.1f, 1f),
                        new UnityEngine.Keyframe(2.4f, 2f),
                        new UnityEngine.Keyframe(2.5f, 2f),
                        new UnityEngine.Keyframe(3f, 0f)
                    }),
                    new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                    {
                        new UnityEngine.Keyframe(0f, 0f),
                        new UnityEngine.Keyframe(2f, 0f),
                        new UnityEngine.Keyframe(2.1f, 0.5f),
                        new UnityEngine.Keyframe(2.4f, 1.5f),
                        new UnityEngine.Keyframe(2.5f, 1.5f),
                        new UnityEngine.Keyframe(3f, 0f)
                    })
                };
                // Damage is set directly on the new zone: 2300 here, 900 for the water-ball beam,
                // and the component default for the insta-beams.
                proj.AddComponent<RunicSpellsScripts.DamageTriggerZoneBehaviour>().damage = 2300f;
            }
            // Single-curve beam with a long closed lead-in: zero until 2.4, then 0.1 at 2.5, 0.4
            // held from 2.6 to 2.8, and shut at 3.
            if (proj == SLMA.UPool.MyPool.GetObject("P_WaterBallBeam"))
            {
                RunicSpellsScripts.InstaBeamBehaviour instaBeamBehaviour4 = proj.AddComponent<RunicSpellsScripts.InstaBeamBehaviour>();
                instaBeamBehaviour4.widthCurve = new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                {
                    new UnityEngine.Keyframe(0f, 0f),
                    new UnityEngine.Keyframe(2.4f, 0f),
                    new UnityEngine.Keyframe(2.5f, 0.1f),
                    new UnityEngine.Keyframe(2.6f, 0.4f),
                    new UnityEngine.Keyframe(2.8f, 0.4f),
                    new UnityEngine.Keyframe(3f, 0f)
                });
                // 900 damage. Move_WaterBallBeams points every one of its spawners at this
                // projectile.
                proj.AddComponent<RunicSpellsScripts.DamageTriggerZoneBehaviour>().damage = 900f;
            }
            // The focused barrier laser uses TargetedBeamMultiCurveBehaviour, set up entirely
            // through its fields. Unlike the other beams, it gets no DamageTriggerZoneBehaviour;
            // its damage and push values sit on the beam component itself.
            if (proj == SLMA.UPool.MyPool.GetObject("P_FocusedBarrierLaser"))
            {
                RunicSpellsScripts.TargetedBeamMultiCurveBehaviour targetedBeamMultiCurveBehaviour = proj.AddComponent<RunicSpellsScripts.TargetedBeamMultiCurveBehaviour>();
                targetedBeamMultiCurveBehaviour.lerpAmount = 1f;
                targetedBeamMultiCurveBehaviour.damageTimer = 1f;
                targetedBeamMultiCurveBehaviour.pushForce = 1700f;
                // peakDuration 4 equals the span of the curves' flat top below, from time 2 to 6.
                targetedBeamMultiCurveBehaviour.peakDuration = 4f;
                targetedBeamMultiCurveBehaviour.damageAmount = 625f;
                targetedBeamMultiCurveBehaviour.widthMultiplier = 0.6f;
                // Both curves are closed until 1.8, fully open by 2, held from 2 to 6 and closed
                // at 6.2; they peak at 2 and 1.5. At time 1.9 the first is halfway up, at 1.
                targetedBeamMultiCurveBehaviour.widthCurves = new UnityEngine.AnimationCurve[]
                {
                    new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                    {
                        new UnityEngine.Keyframe(0f, 0f),
                        new UnityEngine.Keyframe(1.8f, 0f),
                        new UnityEngine.Keyframe(2f, 2f),
                        new UnityEngine.Keyframe(6f, 2f),
                        new UnityEngine.Keyframe(6.2f, 0f)
                    }),
                    new UnityEngine.AnimationCurve(new UnityEngine.Keyframe[]
                    {
                        new UnityEngine.Keyframe(0f, 0f),
                        new UnityEngine.Keyframe(1.8f, 0f),
                        new UnityEngine.Keyframe(2f, 1.5f),
                        new UnityEngine.Keyframe(6f, 1.5f),
                        new UnityEngine.Keyframe(6.2f, 0f)
                    })
                };
            }
        }

        /// <summary>
        /// Connects pooled ability prefabs to what they launch. Most matched moves have their first
        /// SpawnObject pointed at a pooled projectile or explosion. Two moves get heal components
        /// instead, and Move_WaterBallBeams has all of its spawners re-pointed. A pooled move with
        /// no branch here, such as Move_WaterSpew, keeps its bundle setup.
        /// </summary>
        public static void SetCombatMove(UnityEngine.GameObject move, DodgeMove dodge, DM.LandfallContentDatabase db)
        {
            // GetComponentInChildren returns the first active SpawnObject on the move or its
            // children, or null if there is none, in which case this assignment throws. Only that
            // first spawner changes.
            if (move == SLMA.UPool.MyPool.GetObject("Move_BarrierLaserSpawn"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_BarrierLaser");
            }
            // Each of the three laser-shot moves maps to its own insta-beam variant, and
            // SetProjectile patches all three the same way.
            if (move == SLMA.UPool.MyPool.GetObject("Move_SingularLaserShot"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserSingular");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_DoubleLaserShot"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserDouble");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_TringularLaserShot"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_InstaBeamblastLaserTringular");
            }
            // Blue-fire moves: the wave and volcanic moves spawn explosions directly, the swirl
            // and dragon moves spawn projectiles, and the charged move spawns the giant blue
            // fireball.
            if (move == SLMA.UPool.MyPool.GetObject("Move_BlueFireWave"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("Exp_BlueFireWave");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_BlueSwirlFireball"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_BlueSwirlFireball");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_BlueFlameDragonCharge"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_BlueFlameDragon");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_BlueFlameVulcanicSpawn"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("Exp_BlueFlameVulcanic");
            }
            if (move == SLMA.UPool.MyPool.GetObject("Move_ChargedBlueGiantFireball"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_GiantBlueFireBall");
            }
            // Adds a heal component with fraction 0.4 instead of re-pointing a spawner.
            if (move == SLMA.UPool.MyPool.GetObject("Move_BarrierRecovery"))
            {
                move.AddComponent<RunicSpellsScripts.ConditionalEventHealBehaviour>().healPercentage = 0.4f;
            }
            // Same pattern, with a delayed heal component and fraction 0.5.
            if (move == SLMA.UPool.MyPool.GetObject("Move_Bloodfaith"))
            {
                move.AddComponent<RunicSpellsScripts.DelayEventHealBehaviour>().healPercentage = 0.5f;
            }
            // Spawns the water-prison explosion, which SetExplosion gives a trigger-zone
            // behaviour.
            if (move == SLMA.UPool.MyPool.GetObject("Move_WaterPrison"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("Exp_WaterPrison");
            }
            // Spawns the black-hole explosion as it was loaded from the bundle.
            if (move == SLMA.UPool.MyPool.GetObject("Move_BlackHole"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("Exp_BlackHole");
            }
            // Unlike the other moves, every SpawnObject under this move is re-pointed, so a move
            // with several spawners fires a water-ball beam from each. If there are none, the loop
            // does nothing.
            if (move == SLMA.UPool.MyPool.GetObject("Move_WaterBallBeams"))
            {
                foreach (SpawnObject spawnObject in move.GetComponentsInChildren<SpawnObject>())
                {
                    spawnObject.objectToSpawn = SLMA.UPool.MyPool.GetObject("P_WaterBallBeam");
                }
            }
            // Spawns the focused barrier laser, which SetProjectile configures through
            // TargetedBeamMultiCurveBehaviour.
            if (move == SLMA.UPool.MyPool.GetObject("Move_FocusedBarrierLaserSpawn"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("P_FocusedBarrierLaser");
            }
        }

        public static void SetClothes(UnityEngine.GameObject cloth, Landfall.TABS.CharacterItem ci, UnityEngine.Renderer render, UnityEngine.MeshRenderer mesh, UnityEngine.SkinnedMeshRenderer skinnedMesh, DM.LandfallContentDatabase db)
        {
        }

        public static void SetAllGameObject(UnityEngine.GameObject gameObject, DM.LandfallContentDatabase db)
        {
        }

        public static void InitUnitsAndFactions(DM.LandfallContentDatabase db)
        {
        }

        
        /// <summary>
        /// Registration steps used by InitAssets. Each step that has a body loads prefabs by name
        /// with LoBuGaOb and adds them to the pool under that same name, with HideFlags.DontSave
        /// and the shared icon. Weapons, projectiles and abilities also get an ID from IDScn, and
        /// ICat.SetTag tags whatever AddObject returns with the category. All members used are
        /// static.
        /// </summary>
        public class InitManager
        {
            
            public InitManager()
            {
            }

            
            /// <summary>
            /// Pools eight explosion prefabs, each under its bundle name. They pass 0 as the ID
            /// argument and get no category tag, unlike the weapon, projectile and ability steps.
            /// </summary>
            public static void InitExplosions(UnityEngine.Sprite icon)
            {
                SLMA.UPool.MyPool.AddObject("Exp_BlueFireWave", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_BlueFireWave"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_TornadoSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_TornadoSpawn"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_FlameDragon", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_FlameDragon"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_BlueFlameDragon", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_BlueFlameDragon"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_FlameVulcanic", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_FlameVulcanic"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_BlueFlameVulcanic", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_BlueFlameVulcanic"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_WaterPrison", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_WaterPrison"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
                SLMA.UPool.MyPool.AddObject("Exp_BlackHole", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Exp_BlackHole"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
            }
            
            /// <summary>
            /// Pools Eff_BlueFire on its own. SetEffects, SetExplosion and SetProjectile all look
            /// it up by this name.
            /// </summary>
            public static void InitEffects(UnityEngine.Sprite icon)
            {
                SLMA.UPool.MyPool.AddObject("Eff_BlueFire", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Eff_BlueFire"), true, UnityEngine.HideFlags.DontSave, icon, 0, true);
            }
            
            public static void InitCustomPrefabs(UnityEngine.Sprite icon)
            {
            }
            
            public static void InitClothings(UnityEngine.Sprite icon, string catNm = "Runic Spells", RunicSpellsUtilities.UTISeal.AssetType assetType = RunicSpellsUtilities.UTISeal.AssetType.Prop, Landfall.TABS.CharacterItem.TagType archType = Landfall.TABS.CharacterItem.TagType.None)
            {
            }
            
            /// <summary>
            /// Pools the RandomPosAttack weapon and tags it with the category and archetype.
            /// SetWeapon later points its ranged spawner at the single beam.
            /// </summary>
            public static void InitWeapons(UnityEngine.Sprite icon, string catNm = "Runic Spells", RunicSpellsUtilities.UTISeal.AssetType assetType = RunicSpellsUtilities.UTISeal.AssetType.Weapon, Landfall.TABS.CharacterItem.TagType archType = Landfall.TABS.CharacterItem.TagType.None)
            {
                // Fixed number passed to IDScn together with assetType; each step uses its own.
                int idscn = 563545351;
                // AddObject's result goes straight into ICat.SetTag, so the tag is applied to
                // whatever AddObject returns for this entry.
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("RandomPosAttack", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("RandomPosAttack"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
            }
            
            /// <summary>
            /// Pools the projectile prefabs with the same call shape as InitWeapons. Every entry
            /// passes the same assetType and idscn to IDScn. The names SetProjectile matches get
            /// patched there; the rest keep their bundle setup.
            /// </summary>
            public static void InitProjectiles(UnityEngine.Sprite icon, string catNm = "Runic Spells", RunicSpellsUtilities.UTISeal.AssetType assetType = RunicSpellsUtilities.UTISeal.AssetType.Projectile, Landfall.TABS.CharacterItem.TagType archType = Landfall.TABS.CharacterItem.TagType.None)
            {
                // Shared by every entry in this method.
                int idscn = 632894532;
                // RandomPosAttack fires this projectile after SetWeapon, and
                // Move_SingularLaserShot spawns it after SetCombatMove.
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_InstaBeamblastLaserSingular", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_InstaBeamblastLaserSingular"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_InstaBeamblastLaserDouble", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_InstaBeamblastLaserDouble"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_InstaBeamblastLaserTringular", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_InstaBeamblastLaserTringular"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_WaterSpew", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_WaterSpew"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_LightSword", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_LightSword"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_WindDagger", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_WindDagger"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_SlashProjectile", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_SlashProjectile"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BlueFireBall", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BlueFireBall"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_GiantFireBall", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_GiantFireBall"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_GiantBlueFireBall", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_GiantBlueFireBall"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_SwirlFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_SwirlFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BlueSwirlFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BlueSwirlFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_FlameDragon", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_FlameDragon"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BlueFlameDragon", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BlueFlameDragon"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BarrierSword", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BarrierSword"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BloodDagger", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BloodDagger"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BarrierPunch", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BarrierPunch"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BloodSlash", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BloodSlash"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BloodSpike", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BloodSpike"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_SeaWaterShark", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_SeaWaterShark"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_DeepBloodShark", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_DeepBloodShark"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_HolyWaterBullet", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_HolyWaterBullet"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BloodBullet", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BloodBullet"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_BarrierLaser", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_BarrierLaser"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_WaterBallBeam", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_WaterBallBeam"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("P_FocusedBarrierLaser", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("P_FocusedBarrierLaser"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
            }

            
            /// <summary>
            /// Pools the ability prefabs the same way. SetCombatMove matches a subset of these
            /// names to wire in projectiles, explosions or heal components.
            /// </summary>
            public static void InitAbilities(UnityEngine.Sprite icon, string catNm = "Runic Spells", RunicSpellsUtilities.UTISeal.AssetType assetType = RunicSpellsUtilities.UTISeal.AssetType.Ability, Landfall.TABS.CharacterItem.TagType archType = Landfall.TABS.CharacterItem.TagType.None)
            {
                int idscn = 83941214;
                // These names must match the strings in SetCombatMove exactly, because the
                // matching there goes through pool lookups by name.
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_WaterSpew", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_WaterSpew"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_SingularLaserShot", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_SingularLaserShot"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_DoubleLaserShot", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_DoubleLaserShot"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_TringularLaserShot", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_TringularLaserShot"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BlueFireWave", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BlueFireWave"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_TornadoSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_TornadoSpawn"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_ChargedGiantFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_ChargedGiantFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_ChargedBlueGiantFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_ChargedBlueGiantFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_SwirlFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_SwirlFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BlueSwirlFireball", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BlueSwirlFireball"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_FlameDragonCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_FlameDragonCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BlueFlameDragonCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BlueFlameDragonCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_FlameVulcanicSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_FlameVulcanicSpawn"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BlueFlameVulcanicSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BlueFlameVulcanicSpawn"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_DarkPeasantBlockOnly", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_DarkPeasantBlockOnly"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_DarkPeasantBlockOnlyInvisible", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_DarkPeasantBlockOnlyInvisible"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BarrierDeflect", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BarrierDeflect"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BarrierWalls", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BarrierWalls"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BarrierPunchCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BarrierPunchCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BarrierRecovery", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BarrierRecovery"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BloodSlashes", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BloodSlashes"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BloodSpikes", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BloodSpikes"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_Bloodfaith", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_Bloodfaith"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_SeaWaterSharkCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_SeaWaterSharkCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_DeepBloodSharkCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_DeepBloodSharkCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_HolyWaterBulletCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_HolyWaterBulletCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BloodBulletCharge", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BloodBulletCharge"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BarrierLaserSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BarrierLaserSpawn"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_WaterNest", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_WaterNest"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_WaterPrison", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_WaterPrison"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_BlackHole", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_BlackHole"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_WaterBallBeams", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_WaterBallBeams"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
                RunicSpellsUtilities.UTISeal.Uti.ICat.SetTag(SLMA.UPool.MyPool.AddObject("Move_FocusedBarrierLaserSpawn", RunicSpellsUtilities.UTISeal.Uti.LoBuGaOb("Move_FocusedBarrierLaserSpawn"), true, UnityEngine.HideFlags.DontSave, icon, RunicSpellsUtilities.UTISeal.Uti.IDScn(assetType, idscn), true), catNm, archType);
            }
            
            public static void InitUnitBases(UnityEngine.Sprite icon, string catNm = "Runic Spells", RunicSpellsUtilities.UTISeal.AssetType assetType = RunicSpellsUtilities.UTISeal.AssetType.UnitBase, Landfall.TABS.CharacterItem.TagType archType = Landfall.TABS.CharacterItem.TagType.None)
            {
            }
        }
    }
}
