/*
 * Runs single moves from the loaded bundle against an enemy through Stage.Fight and checks when
 * and how hard they hit and what else they do. Stage.Hits gives a list that fills while the fight
 * runs, each entry holding damage, source and time. Stage.Logs collects the sound, particle and
 * exception lines that the asserts search. Times are measured from Time.time taken before the run.
 */
using System.Linq;
using Landfall.TABS;
using RunicSpellsScripts;
using SLMA.UPool;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void BarrierLaserWidensAndHitsOnceAtItsPeak()
    {
        var fight = Stage.Fight("Move_BarrierLaserSpawn");
        var hits = Stage.Hits(fight.Enemy);
        fight.Run(1.1f);
        var beam = Stage.Clones("P_BarrierLaser").First();
        var lines = beam.GetComponentsInChildren<LineRenderer>(true);
        var box = beam.GetComponentInChildren<BoxCollider>(true).gameObject;
        // Just before its peak the beam's first line must be wider than the second, and both must
        // still be visible.
        Assert.True(lines[0].widthMultiplier > lines[1].widthMultiplier && lines[1].widthMultiplier > 0f);
        // The damage box is off at 1.1 s, on by 1.3 s and off again by 1.5 s, so it is live only
        // around the peak. This is why exactly one hit is expected.
        Assert.False(box.activeSelf);
        fight.Run(0.2f);
        Assert.True(box.activeSelf);
        fight.Run(0.2f);
        Assert.False(box.activeSelf);
        var hit = Assert.Single(hits);
        Assert.Equal((2300f, fight.Caster), (hit.damage, hit.by));
        Assert.Single(Stage.Logs, l => l.text.StartsWith("sound Effects/MagicMissileSmite"));
        Assert.Equal(3, Stage.Logs.Count(l => l.text.StartsWith("particle")));
    }

    [Fact]
    public void InstaBeamsHitOnceNearTheirPeak()
    {
        var fight = Stage.Fight("Move_SingularLaserShot");
        var hits = Stage.Hits(fight.Enemy);
        float start = Time.time;
        fight.Run(1f);
        var hit = Assert.Single(hits);
        Assert.Equal(2000f, hit.damage);
        // The one hit of 2000 must land between 0.45 and 0.52 s after the move starts, that is,
        // near the beam's peak.
        Assert.InRange(hit.time - start, 0.45f, 0.52f);

        fight = Stage.Fight("Move_WaterBallBeams");
        hits = Stage.Hits(fight.Enemy);
        fight.Run(1.5f);
        // Three beams, each landing one 450 hit in 1.5 s.
        Assert.Equal(new[] { 450f, 450f, 450f }, hits.Select(h => h.damage));
    }

    [Fact]
    public void FocusedLaserHurtsEveryQuarterSecondFromTwoSecondsAndPushes()
    {
        var fight = Stage.Fight("Move_FocusedBarrierLaserSpawn");
        var hits = Stage.Hits(fight.Enemy);
        float start = Time.time;
        fight.Run(2.9f);
        // The first hit comes at about 2.0 s and then one every 0.25 s: 2.0, 2.25, 2.5 and 2.75. A
        // fifth at 3.0 falls past the 2.9 s run. Three gaps of 0.25 give the 0.74 to 0.77 window
        // between the first and fourth hits.
        Assert.Equal(4, hits.Count);
        Assert.All(hits, h => Assert.Equal((125f, fight.Caster), (h.damage, h.by)));
        Assert.InRange(hits[0].time - start, 2f, 2.05f);
        Assert.InRange(hits[3].time - hits[0].time, 0.74f, 0.77f);
        // Every rig of the enemy is pushed along +z.
        Assert.All(fight.Enemy.data.allRigs.AllRigs, rb => Assert.True(rb.velocity.z > 0f));
    }

    [Fact]
    public void WaterPrisonSlowsAndStopsTheEnemyButNotTheCastersTeam()
    {
        var fight = Stage.Fight("Move_WaterPrison");
        var ally = Game.SpawnUnit("Ally", 0, new Vector3(0f, 0f, 10f));
        // Enemy and ally both start at 6 on x, so after one 1/60 s frame the prison's slowing
        // shows as a ratio of 0.5 to three decimals.
        foreach (var rb in fight.Enemy.data.allRigs.AllRigs.Concat(ally.data.allRigs.AllRigs)) rb.velocity = new Vector3(6f, 0f, 0f);
        fight.Run(1f / 60f);
        Assert.Equal(0.5f, fight.Enemy.data.mainRig.velocity.x / ally.data.mainRig.velocity.x, 3);
        // The enemy's attacks stay stopped at least about half a second past now, while the ally
        // on the caster's team is left at 0.
        Assert.True(fight.Enemy.GetComponent<WeaponHandler>().attacksStoppedUntil >= Time.time + 0.49f);
        Assert.Equal(0f, ally.GetComponent<WeaponHandler>().attacksStoppedUntil);
        Assert.Contains(Stage.Logs, l => l.text.StartsWith("sound Effects/Poof"));
    }

    [Fact]
    public void BlueFireIceLetsDragsFallBackThenFreezesTheDeadUnit()
    {
        var fight = Stage.Fight("Eff_BlueFire", "Move_BarrierLaserSpawn");
        var holder = fight.Enemy.data.allRigs;
        int deaths = 0;
        fight.Enemy.data.healthHandler.Died += by => deaths++;
        // Each drag is raised by 1 above its default. After a second each must be back to within
        // 0.04 below its default.
        for (int i = 0; i < holder.AllDrags.Length; i++) holder.AllDrags[i].x += 1f;
        fight.Run(1f);
        Assert.All(holder.AllDrags.Zip(holder.defaultDrags), p => Assert.InRange(p.First.x - p.Second.x, -0.04f, 0f));
        // The rig's drag follows the first entry of AllDrags.
        Assert.Equal(holder.AllDrags[0].x, holder.AllRigs[0].drag);

        fight.Run(0.5f);
        // Once dead and frozen, the enemy has one rigidbody on its root with mass 90, no joints,
        // and the ice material on every renderer slot.
        var body = Assert.Single(fight.Enemy.GetComponentsInChildren<Rigidbody>());
        Assert.Same(fight.Enemy.gameObject, body.gameObject);
        Assert.Equal(90f, body.mass);
        Assert.Empty(fight.Enemy.GetComponentsInChildren<Joint>());
        Assert.All(fight.Enemy.GetComponentsInChildren<Renderer>().SelectMany(r => r.sharedMaterials), m => Assert.Equal("BlueFireIceMaterial", m.name));
        // The Died event fires twice in this run.
        Assert.Equal(2, deaths);
        float y = body.position.y;
        fight.Run(0.5f);
        // The frozen body keeps falling afterwards.
        Assert.True(body.position.y < y);
    }

    [Fact]
    public void ZonesLeaveTheCastersTeamAndTheDeadAlone()
    {
        var fight = Stage.Fight("Move_SingularLaserShot");
        // The ally shares team 0 with the caster, and the corpse is on the enemy's team but dead,
        // so only the enemy may be hit. One smite sound shows the beam fired once.
        var ally = Game.SpawnUnit("Ally", 0, new Vector3(0f, 0f, 5f));
        var corpse = Game.SpawnUnit("Corpse", 1, new Vector3(0f, 0f, 7f));
        corpse.data.healthHandler.Die();
        var allyHits = Stage.Hits(ally);
        var enemyHits = Stage.Hits(fight.Enemy);
        fight.Run(1f);
        Assert.Empty(allyHits);
        Assert.Single(enemyHits);
        Assert.Single(Stage.Logs, l => l.text.StartsWith("sound Effects/MagicMissileSmite"));
    }

    [Fact]
    public void FocusedLaserOnlyPushesADeadTargetAndSkipsAMissingOne()
    {
        var fight = Stage.Fight("Move_FocusedBarrierLaserSpawn");
        fight.Enemy.data.healthHandler.Die();
        fight.Run(2.1f);
        // The dead target keeps its 2000 health but is still pushed along +z.
        Assert.Equal(2000f, fight.Enemy.data.health);
        Assert.True(fight.Enemy.data.mainRig.velocity.z > 0f);
        // Destroying the target mid-beam must not log an exception.
        Object.Destroy(fight.Enemy.gameObject);
        fight.Run(1f);
        Assert.DoesNotContain(Stage.Logs, l => l.type == LogType.Exception);
    }

    [Fact]
    public void AUnitLeavingAndReenteringAZoneIsHitAgain()
    {
        var fight = Stage.Fight();
        fight.Enemy.data.health = fight.Enemy.data.maxHealth = 10000f;
        var beam = Game.Spawn(MyPool.GetObject("P_BarrierLaser"), fight.Caster, fight.Enemy, Vector3.zero);
        Host.Step();
        // Turning off the beam's curve and forcing its box on keeps the zone live all the time.
        // Any second hit can then come only from the enemy leaving the zone and coming back.
        beam.GetComponent<InstaBeamMultiCurveBehaviour>().enabled = false;
        beam.GetComponentInChildren<BoxCollider>(true).gameObject.SetActive(true);
        var hits = Stage.Hits(fight.Enemy);
        void Shift(float x) { foreach (var rb in fight.Enemy.data.allRigs.AllRigs) rb.position += new Vector3(x, 0f, 0f); }
        Host.Run(0.1f);
        // Moving every rig 20 away takes the unit out of the zone, and moving it back re-enters
        // it, giving the second hit.
        Shift(20f);
        Host.Run(0.1f);
        Shift(-20f);
        Host.Run(0.1f);
        Assert.Equal(2, hits.Count);
    }
}
