// The game's part of one fight: a caster (team 0) and an enemy (team 1) ten metres apart, each
// targeting the other, given pooled objects by name and used as in battle, with what happens
// printed as it happens.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using SLMA.UPool;
using UnityEngine;

public class Fight
{
    public readonly Unit Caster, Enemy;
    readonly List<(GameObject ability, Unit unit, Unit other)> abilities = new List<(GameObject, Unit, Unit)>();
    readonly HashSet<GameObject> seen = new HashSet<GameObject>();
    readonly float start;
    int firings;

    /// <summary>Each name is given to the caster, or to the enemy when written enemy:NAME.</summary>
    public Fight(params string[] names)
    {
        Caster = Game.SpawnUnit("Caster", 0, Vector3.zero);
        Enemy = Game.SpawnUnit("Enemy", 1, new Vector3(0f, 0f, 10f));
        Caster.data.targetData = Enemy.data;
        Enemy.data.targetData = Caster.data;
        foreach (var unit in new[] { Caster, Enemy })
        {
            unit.data.healthHandler.Damaged += (damage, by) => Say(damage > 0
                ? $"{unit.name} takes {damage} from {(by ? by.name : "-")}, health {unit.data.health}"
                : $"{unit.name} heals {-damage}, health {unit.data.health}");
            unit.data.healthHandler.Died += by => Say($"{unit.name} dies");
        }
        foreach (var name in names)
        {
            bool forEnemy = name.StartsWith("enemy:");
            var pooled = MyPool.GetObject(forEnemy ? name.Substring(6) : name);
            if (pooled) Give(pooled, forEnemy ? Enemy : Caster, forEnemy ? Caster : Enemy);
            else Console.WriteLine($"{name}: not in the pool, skipped");
        }
        Host.Step();
        start = Time.time;
    }

    /// <summary>As the game uses each kind: a weapon is held, an ability sits under its unit,
    /// an effect is put on the other unit and anything else is spawned toward it.</summary>
    void Give(GameObject pooled, Unit unit, Unit other)
    {
        if (pooled.GetComponent<WeaponItem>())
        {
            var weapon = UnityEngine.Object.Instantiate(pooled, unit.transform);
            TeamHolder.AddTeamHolder(weapon, unit, null);
            unit.GetComponent<WeaponHandler>().rightWeapon = weapon.GetComponent<Weapon>();
        }
        else if (pooled.GetComponent<SpecialAbility>()) abilities.Add((UnityEngine.Object.Instantiate(pooled, unit.transform), unit, other));
        else if (pooled.GetComponent<UnitEffectBase>())
        {
            var effect = UnityEngine.Object.Instantiate(pooled, other.transform);
            effect.transform.position = other.data.mainRig.position;
            TeamHolder.AddTeamHolder(effect, unit, null);
            var unitEffect = effect.GetComponent<UnitEffectBase>();
            unitEffect.Ping();
            unitEffect.DoEffect();
        }
        else Spawn(pooled, unit, other, unit.data.mainRig.position);
    }

    /// <summary>Explosions go off at the other unit; anything else leaves the unit aimed at it.</summary>
    static GameObject Spawn(GameObject prefab, Unit unit, Unit other, Vector3 position)
        => Game.Spawn(prefab, unit, other, prefab.GetComponent<Explosion>() ? other.data.mainRig.position : position);

    /// <summary>An ability fires: its conditional events turn on, its cooldowns and delay events fire and its spawners spawn.</summary>
    public static void Fire(GameObject ability, Unit unit, Unit other)
    {
        if (!unit || unit.data.Dead) return;
        foreach (var instance in ability.GetComponentsInChildren<ConditionalEvent>().SelectMany(c => c.events)) instance.turnOnEvent?.Invoke();
        foreach (var cooldown in ability.GetComponentsInChildren<Cooldown>()) cooldown.unityEvent?.Invoke();
        foreach (var delay in ability.GetComponentsInChildren<DelayEvent>()) delay.Go();
        foreach (var spawner in ability.GetComponentsInChildren<SpawnObject>())
            if (spawner.objectToSpawn) Spawn(spawner.objectToSpawn, unit, other, spawner.transform.position);
    }

    /// <summary>Runs the fight at 60 frames a second, the abilities firing at its start and every 2 s.</summary>
    public void Run(float seconds)
    {
        for (int frame = 0, frames = (int)Math.Round(seconds * 60); frame < frames; frame++)
        {
            if (Time.time - start >= 2f * firings - 1e-4f)
            {
                firings++;
                foreach (var (ability, unit, other) in abilities) Fire(ability, unit, other);
                ReportSpawns();
            }
            Host.Step();
            ReportSpawns();
        }
    }

    void ReportSpawns()
    {
        foreach (var go in Resources.FindObjectsOfTypeAll<GameObject>())
            if (go.name.EndsWith("(Clone)") && seen.Add(go)) Say($"{go.name.Replace("(Clone)", "")} appears at {go.transform.position}");
    }

    void Say(string what) => Console.WriteLine($"[{Time.time - start:F2}s] {what}");

    public void Report()
    {
        foreach (var unit in new[] { Caster, Enemy })
        {
            var bodies = unit.GetComponentsInChildren<Rigidbody>();
            var looks = unit.GetComponentsInChildren<Renderer>().SelectMany(r => r.sharedMaterials).Select(m => m ? m.name : "default").Distinct();
            Console.WriteLine($"{unit.name}: health {unit.data.health}/{unit.data.maxHealth}{(unit.data.Dead ? ", dead" : "")}, at {unit.data.mainRig.position}, "
                + $"{bodies.Length} rigidbodies of mass {bodies.Sum(b => b.mass)}, renderers showing {string.Join(", ", looks)}");
        }
    }
}
