/*
 * Runs spells and weapons in a staged fight between a caster and an enemy, then checks their
 * effects. Stage.Hits records each hit on a unit, with heals as negative damage, and Stage.Clones
 * finds spawned copies by name. Each test builds its own fight, so no state carries between tests.
 */
using System.Linq;
using Landfall.TABS;
using RunicSpellsScripts;
using SLMA.UPool;
using UnityEngine;
using Xunit;

public class SpellPartsTests
{
    [Fact]
    public void BarrierRecoveryHealsFortyPercentOnceTheCasterIsHurt()
    {
        // The enemy's laser hurts the caster, and that damage is what lets the recovery fire.
        var fight = Stage.Fight("enemy:Move_FocusedBarrierLaserSpawn", "Move_BarrierRecovery");
        var hits = Stage.Hits(fight.Caster);
        fight.Run(4.1f);
        // The single heal of 800 is forty percent of the 2000 health the caster tops out at in the
        // next test.
        Assert.Equal(new[] { -800f }, hits.Where(h => h.damage < 0).Select(h => h.damage));
    }

    [Fact]
    public void DelayedHealsLandWhenTheDelayEventFiresAndStopAtMaxHealth()
    {
        var fight = Stage.Fight("Move_Bloodfaith", "Move_FractureRecovery");
        // 500 + 1000 + 700 would give 2200, so the final 2000 shows the second heal is recorded in
        // full but health is capped at the maximum.
        fight.Caster.data.health = 500f;
        var hits = Stage.Hits(fight.Caster);
        float start = Time.time;
        fight.Run(0.6f);
        Assert.Equal(new[] { -1000f, -700f }, hits.Select(h => h.damage));
        // The first heal lands about half a second after the start, when the delay event fires.
        Assert.InRange(hits[0].time - start, 0.5f, 0.53f);
        Assert.Equal(2000f, fight.Caster.data.health);
    }

    [Fact]
    public void LightDodgesMoveEveryRigByOneHorizontalOffsetWithinTheirRange()
    {
        foreach (var (move, range) in new[] { ("Move_LightProjectileDodge", 6f), ("Move_LightMeleeDodge", 10f) })
        {
            var fight = Stage.Fight(move);
            var rigs = fight.Caster.data.allRigs.AllRigs;
            // A non-zero velocity is set so the test can check that the dodge clears it.
            foreach (var rb in rigs) rb.velocity = Vector3.one;
            var before = rigs.Select(r => r.position).ToArray();
            fight.Run(1f / 60f);
            var delta = rigs[0].position - before[0];
            Assert.InRange(delta.magnitude, 0f, range);
            Assert.Equal(0f, delta.y);
            // Every rig moves by the same offset, so the body keeps its shape.
            Assert.All(rigs.Select((r, i) => r.position - before[i]), d => Assert.Equal(delta, d));
            Assert.All(rigs, r => Assert.Equal(Vector3.zero, r.velocity));
            // Indicators mark both ends of the jump, at the old and the new position of the first
            // rig.
            Assert.Equal(new[] { before[0], before[0] + delta }, Stage.Clones("LightTeleportIndicationObject").Select(g => g.transform.position));
        }
    }

    [Fact]
    public void LightCrossFallsFromTenMetresAboveTheEnemyOnTheCastersTeam()
    {
        var fight = Stage.Fight("Move_LightCross");
        fight.Run(1f / 60f);
        var cross = Assert.Single(Stage.Clones("P_LightCross"));
        Assert.Equal(fight.Enemy.data.mainRig.position + new Vector3(0f, 10f, 0f), cross.transform.position);
        Assert.Same(fight.Caster.gameObject, cross.GetComponent<TeamHolder>().spawner);
    }

    [Fact]
    public void SpawnOnHeadNeedsALivingSpawnerWithATarget()
    {
        var fight = Stage.Fight("Move_LightCross");
        // The spell's trigger is fired by hand, so no timing decides the outcome.
        var fire = fight.Caster.GetComponentInChildren<ConditionalEvent>().events[0].turnOnEvent;
        fight.Caster.data.targetData = null;
        // The first attempt has no target, and the second has a target but a dead caster. Neither
        // may spawn the cross.
        fire.Invoke();
        fight.Caster.data.targetData = fight.Enemy.data;
        fight.Caster.data.healthHandler.Die();
        fire.Invoke();
        Assert.Empty(Stage.Clones("P_LightCross"));
    }

    [Fact]
    public void AdaptiveLaunchFiresTheProjectileOfTheCastersRangedWeapon()
    {
        var fight = Stage.Fight("RandomPosAttack", "Move_AdaptiveProjLaunch");
        fight.Run(1f / 60f);
        // Two clones: the weapon's own beam, which the barrage tests count as the forty-first,
        // plus the one the launch copies from it.
        Assert.Equal(2, Stage.Clones("P_InstaBeamblastLaserSingular").Length);
    }

    [Fact]
    public void AdaptiveSpawnersFollowTheWeaponsTheUnitGains()
    {
        var fight = Stage.Fight("Move_AdaptiveProjLaunch");
        var spawners = fight.Caster.GetComponentsInChildren<SpawnObject>();
        Host.Step();
        // With no ranged weapon yet, the spawners have nothing to fire.
        Assert.All(spawners, s => Assert.Null(s.objectToSpawn));
        Object.Instantiate(MyPool.GetObject("RandomPosAttack"), fight.Caster.transform);
        Host.Step();
        // After one step they point at the pooled prefab of the new weapon's projectile.
        Assert.All(spawners, s => Assert.Same(MyPool.GetObject("P_InstaBeamblastLaserSingular"), s.objectToSpawn));
    }

    [Fact]
    public void BarrageShowsFortyInertPreviewsThenFiresFortyAimedProjectiles()
    {
        var fight = Stage.Fight("RandomPosAttack", "Move_AdaptiveProjSummon");
        fight.Enemy.data.health = 1e6f; // outlives the beam, so only the barrage decides
        fight.Run(0.7f);
        // Previews carry no SpellTarget, which sets them apart from real projectiles.
        var previews = Stage.Clones("P_InstaBeamblastLaserSingular").Where(g => !g.GetComponent<SpellTarget>()).ToArray();
        Assert.Equal(40, previews.Length);
        Assert.All(previews, p =>
        {
            Assert.Empty(p.GetComponentsInChildren<Rigidbody>());
            Assert.All(p.GetComponentsInChildren<Collider>(true), c => Assert.False(c.enabled));
            // Only animation and team components remain, so previews cannot hit or move by
            // physics.
            Assert.Equal(new[] { typeof(CodeAnimation), typeof(TeamHolder) }, p.GetComponentsInChildren<MonoBehaviour>().Select(m => m.GetType()));
            Assert.Equal((2f, true), (p.GetComponent<CodeAnimation>().animationSpeed, p.GetComponent<CodeAnimation>().playing));
            Assert.InRange(Vector3.Distance(p.transform.position, fight.Caster.transform.position), 0f, 5f);
        });
        fight.Run(0.3f);
        // Destroyed previews compare as false under Unity's object check.
        Assert.All(previews, p => Assert.False(p));
        var real = Stage.Clones("P_InstaBeamblastLaserSingular").Select(g => g.GetComponent<SpellTarget>()).Where(t => t.rig).ToArray();
        // 40 from the barrage plus the weapon's own beam.
        Assert.Equal(41, real.Length);
        Assert.All(real, t => Assert.Same(fight.Enemy.data.mainRig, t.rig));
    }

    [Fact]
    public void ABarrageAtATargetThatDiesDuringTheChargeIsDropped()
    {
        var fight = Stage.Fight("RandomPosAttack", "Move_AdaptiveProjSummon");
        fight.Enemy.data.health = 1e6f; // outlives the beam, to die once the previews are out
        fight.Run(0.7f);
        fight.Enemy.data.healthHandler.Die(null);
        fight.Run(0.3f);
        // Only the weapon's beam is aimed, so the barrage whose target died fires nothing.
        Assert.Single(Stage.Clones("P_InstaBeamblastLaserSingular"), g => g.GetComponent<SpellTarget>().rig);
    }

    [Fact]
    public void ASecondFiringDuringABarrageIsIgnored()
    {
        var fight = Stage.Fight("RandomPosAttack", "Move_AdaptiveProjSummon");
        fight.Enemy.data.health = 1e6f; // outlives the beam, so only the barrage decides
        fight.Run(0.1f);
        // A second Go while the barrage charges would add previews or projectiles if it were not
        // ignored.
        fight.Caster.GetComponentInChildren<SynchronizedProjectileBarrageBehaviour>().Go();
        fight.Run(1f);
        // The count is the same as for a single barrage.
        Assert.Equal(41, Stage.Clones("P_InstaBeamblastLaserSingular").Length);
    }

    [Fact]
    public void DisasterPunchHurtsAndKnocksTheTargetAndMarksIt()
    {
        var fight = Stage.Fight("Move_DisasterPunch");
        var hits = Stage.Hits(fight.Enemy);
        fight.Run(0.6f);
        Assert.Equal((1000f, fight.Caster), (Assert.Single(hits).damage, hits[0].by));
        // Every rig is pushed forward, not only the main one.
        Assert.All(fight.Enemy.data.allRigs.AllRigs, rb => Assert.True(rb.velocity.z > 1f));
        Assert.Equal(new Vector3(0f, 1f, 10f), Assert.Single(Stage.Clones("DisasterPunchIndicationObject")).transform.position);
    }

    [Fact]
    public void DisasterPunchDoesNothingWithADeadOrMissingTarget()
    {
        var fight = Stage.Fight("Move_DisasterPunch");
        fight.Enemy.data.healthHandler.Die();
        fight.Run(0.6f);
        fight.Caster.data.targetData = null;
        fight.Run(2f);
        // Full health, still rigs and no indicator show the punch did nothing in either case.
        Assert.Equal(fight.Enemy.data.maxHealth, fight.Enemy.data.health);
        Assert.All(fight.Enemy.data.allRigs.AllRigs, rb => Assert.Equal(Vector3.zero, rb.velocity));
        Assert.Empty(Stage.Clones("DisasterPunchIndicationObject"));
    }

    [Fact]
    public void BloodSpikeSummonsItsObjectAboveItselfOnTheSpawnersTeam()
    {
        var fight = Stage.Fight("Move_BloodSpikes");
        fight.Run(1f / 60f);
        var spike = Assert.Single(Stage.Clones("P_BloodSpike"));
        var summoned = Assert.Single(Stage.Clones("BloodSpikeObject"));
        // The summoned object appears one unit above the spike.
        Assert.Equal(spike.transform.position + Vector3.up, summoned.transform.position);
        Assert.Same(fight.Caster.gameObject, summoned.GetComponent<TeamHolder>().spawner);
    }
}
