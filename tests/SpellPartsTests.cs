using System.Linq;
using Landfall.TABS;
using SLMA.UPool;
using UnityEngine;
using Xunit;

public class SpellPartsTests
{
    static (Unit caster, Unit enemy) Pair()
    {
        Stage.Loaded();
        var caster = Game.SpawnUnit("Caster", 0, Vector3.zero);
        var enemy = Game.SpawnUnit("Enemy", 1, new Vector3(0f, 0f, 10f));
        caster.data.targetData = enemy.data;
        enemy.data.targetData = caster.data;
        return (caster, enemy);
    }

    static GameObject[] Named(string name) => Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.name == name).ToArray();

    static void Punch(Unit caster)
    {
        var move = Object.Instantiate(MyPool.GetObject("Move_DisasterPunch"), caster.transform);
        Host.Step();
        move.GetComponent<DelayEvent>().Go();
        Host.Run(0.6f);
    }

    [Fact]
    public void DisasterPunchHurtsAndKnocksTheTargetAndMarksIt()
    {
        var (caster, enemy) = Pair();
        Punch(caster);
        Assert.True(enemy.data.health < enemy.data.maxHealth);
        Assert.All(enemy.data.allRigs.AllRigs, rb => Assert.True(rb.velocity.z > 1f));
        var mark = Assert.Single(Named("DisasterPunchIndicationObject(Clone)"));
        Assert.Equal(new Vector3(0f, 1f, 10f), mark.transform.position);
    }

    [Fact]
    public void DisasterPunchDoesNothingWithADeadOrMissingTarget()
    {
        var (caster, enemy) = Pair();
        enemy.data.healthHandler.Die();
        Punch(caster);
        caster.data.targetData = null;
        Punch(caster);
        Assert.Equal(enemy.data.maxHealth, enemy.data.health);
        Assert.All(enemy.data.allRigs.AllRigs, rb => Assert.Equal(Vector3.zero, rb.velocity));
        Assert.Empty(Named("DisasterPunchIndicationObject(Clone)"));
    }

    [Fact]
    public void BloodSpikeSummonsItsObjectAboveItselfOnTheSpawnersTeam()
    {
        var (caster, enemy) = Pair();
        var spike = Game.Spawn(MyPool.GetObject("P_BloodSpike"), caster, enemy, new Vector3(0f, 0f, 5f));
        Host.Step();
        var summoned = Assert.Single(Named("BloodSpikeObject(Clone)"));
        Assert.True(summoned.transform.position.y > spike.transform.position.y);
        Assert.Same(caster.gameObject, summoned.GetComponent<TeamHolder>().spawner);
    }
}
