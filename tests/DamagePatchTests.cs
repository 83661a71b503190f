/*
 * Tests the damage patch: once a hit lands, a window opens from the next frame in which one
 * further hit is ignored, while heals still apply. Each test spawns a target on team 1 and lets it
 * age a second before hitting it. Stage.Loaded and Stage.Fresh pick whether the plugin is in, and
 * the static TakeDamagePatch.enablePatch switch is shared by all tests.
 */
using System;
using Landfall.TABS;
using RunicSpellsHarmonyPatch;
using UnityEngine;
using Xunit;

public class DamagePatchTests
{
    /// <summary>
    /// Deals damage at the origin with no source and the default type.
    /// </summary>
    static HealthHandler Hit(Unit unit, float damage)
    {
        unit.data.healthHandler.TakeDamage(damage, Vector3.zero, null, DamageType.Default);
        return unit.data.healthHandler;
    }

    [Fact]
    public void AHitOpensAWindowOneFrameLaterThatIgnoresTheNextHitButNotAHeal()
    {
        Stage.Loaded();
        var unit = Game.SpawnUnit("Target", 1, Vector3.zero);
        Host.Run(1f);
        Hit(unit, 100f);
        // The window is not open in the frame of the hit itself; it shows only after one
        // Host.Step.
        Assert.Equal(0f, unit.data.immunityForSeconds);
        Host.Step();
        Hit(unit, 100f);
        // Two hits of 100 leave 1900 here, against the 1800 of the test without the plugin, so the
        // second hit was ignored. The -50 heal still lands and gives 1950.
        Assert.Equal(1900f, unit.data.health);
        Hit(unit, -50f);
        Assert.Equal(1950f, unit.data.health);
    }

    [Fact]
    public void WithoutThePluginBothHitsLand()
    {
        Stage.Fresh();
        var unit = Game.SpawnUnit("Target", 1, Vector3.zero);
        Host.Run(1f);
        Hit(unit, 100f);
        Host.Step();
        Hit(unit, 100f);
        Assert.Equal(1800f, unit.data.health);
    }

    [Fact]
    public void NoWindowForBadDamageADisabledPatchOrADeadInvulnerableOrYoungUnit()
    {
        Stage.Loaded();
        void NoWindow(float damage, Action<Unit> setUp, float age = 1f)
        {
            var unit = Game.SpawnUnit("Target", 1, Vector3.zero);
            Host.Run(age);
            setUp(unit);
            Hit(unit, damage);
            Host.Step();
            // immunityForSeconds still being 0 one step after the hit means no window opened.
            Assert.Equal(0f, unit.data.immunityForSeconds);
        }
        NoWindow(float.NaN, u => { });
        NoWindow(float.PositiveInfinity, u => { });
        NoWindow(0f, u => { });
        NoWindow(-10f, u => { });
        NoWindow(100f, u => u.data.healthHandler.Die());
        NoWindow(100f, u => u.data.healthHandler.isInvulnerable = true);
        // Only 0.2 s old at the hit, so this case checks that a unit that young gets no window.
        NoWindow(100f, u => { }, age: 0.2f);
        TakeDamagePatch.enablePatch = false;
        // The finally puts the shared static flag back, so a failed assertion cannot leave later
        // tests running unpatched.
        try { NoWindow(100f, u => { }); }
        finally { TakeDamagePatch.enablePatch = true; }
    }

    [Fact]
    public void AHitWhileTheWindowIsOpenOpensNoSecondOne()
    {
        Stage.Loaded();
        var unit = Game.SpawnUnit("Target", 1, Vector3.zero);
        Host.Run(1f);
        Hit(unit, 100f);
        Host.Step();
        Hit(unit, 100f);
        Host.Step();
        // The second hit was swallowed by the first window and opened none of its own, so the step
        // leaves immunity at 0.
        Assert.Equal(0f, unit.data.immunityForSeconds);
    }
}
