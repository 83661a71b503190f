/*
 * Checks the plugin's loader end to end: it waits for the game's services, then pools the bundle's
 * prefabs, registers their content, and wires the references between them. The test first runs the
 * host without services, then creates them, and from then on reads everything through MyPool and
 * HelpLibrary.
 */
using System.Linq;
using FhpSLib;
using Landfall.TABS;
using Landfall.TABS.Workshop;
using RunicSpellsScripts;
using SLMA.UPool;
using UnityEngine;
using Xunit;

public class LoadTests
{
    [Fact]
    public void LoaderWaitsForTheServicesThenPoolsAndWiresTheBundle()
    {
        Stage.Fresh();
        Game.LoadPlugins(typeof(SLMALoader).Assembly, Game.Plugin);
        Host.Run(0.5f);
        // Without services, half a second passes with nothing pooled, so the loader must be
        // waiting.
        Assert.Empty(MyPool.Names);

        Game.CreateServices();
        Host.Run(0.1f);

        // A tenth of a second after the services appear, all 112 prefabs are pooled.
        Assert.Equal(112, MyPool.Names.Count());
        // The content loader is refreshed exactly once, with mods and factions together.
        Assert.Equal(new[] { WorkshopContentType.Mods | WorkshopContentType.Factions }, ServiceLocator.GetService<CustomContentLoaderModIO>().refreshed);
        // Projectile and combat move IDs must each form one unbroken run: 42 starting at 632894532
        // and 56 starting at 83941214. Only one weapon is registered.
        Assert.Equal(Enumerable.Range(632894532, 42), HelpLibrary.m_projectiles.Keys.Select(k => k.id).OrderBy(i => i));
        Assert.Equal(Enumerable.Range(83941214, 56), HelpLibrary.m_combatMoves.Keys.Select(k => k.id).OrderBy(i => i));
        Assert.Equal(563545351, HelpLibrary.m_weapons.Keys.Single().id);
        // Every pooled object whose name does not start with "E" carries exactly one tag, "Runic
        // Spells", on its CharacterItem.
        Assert.All(MyPool.Names.Where(n => !n.StartsWith("E")), n =>
            Assert.Equal("Runic Spells", MyPool.GetObject(n).GetComponentInChildren<CharacterItem>().tags.Single().value));

        // Assert.Same checks that each reference points at the pooled object itself rather than at
        // a copy.
        Assert.Same(MyPool.GetObject("P_BarrierLaser"), MyPool.GetObject("Move_BarrierLaserSpawn").GetComponent<SpawnObject>().objectToSpawn);
        var singular = MyPool.GetObject("P_InstaBeamblastLaserSingular");
        // The singular beam's width curve keeps all 8 keys through loading.
        Assert.Equal(8, singular.GetComponent<InstaBeamBehaviour>().widthCurve.length);
        Assert.NotNull(singular.GetComponent<DamageTriggerZoneBehaviour>());
        Assert.Same(MyPool.GetObject("RandomPosAttack").GetComponent<RangeWeapon>().ObjectToSpawn, singular);
        Assert.Equal(2300f, MyPool.GetObject("P_BarrierLaser").GetComponent<DamageTriggerZoneBehaviour>().damage);
        var ice = MyPool.GetObject("Eff_BlueFire").GetComponent<CustomIceEffectBase>();
        Assert.Equal("BlueFireIceMaterial", ice.iceMaterial.name);
        Assert.Same(MyPool.GetObject("Eff_BlueFire").GetComponent<DamageOverTimeEffect>(),
            MyPool.GetObject("Exp_BlueFlameDragon").GetComponent<AddObjectEffect>().EffectPrefab);
        Assert.Same(MyPool.GetObject("Exp_BlueFlameDragon"), MyPool.GetObject("P_BlueFlameDragon").GetComponent<ProjectileHit>().objectsToSpawn.Single().objectToSpawn);
        // Every spawner inside the water ball move points at the one pooled beam.
        Assert.All(MyPool.GetObject("Move_WaterBallBeams").GetComponentsInChildren<SpawnObject>(), s => Assert.Same(MyPool.GetObject("P_WaterBallBeam"), s.objectToSpawn));
    }
}
