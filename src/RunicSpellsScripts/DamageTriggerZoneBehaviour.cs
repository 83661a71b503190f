/*
 * Damages enemy units that stay inside a trigger, at most once per unit every timer seconds. Start
 * resolves the owning unit and aims the zone at that unit's target. OnTriggerStay skips the owner,
 * allies and dead units, then uses lastHitTime as a per-unit cooldown before it plays sound and
 * particles, deals damage and adds or pings a unit effect. Enter and exit keep activeUnits
 * current, exit also clears the cooldown, and Update prunes dead units from both collections once
 * a second.
 */
using System.Collections.Generic;
using Landfall.TABS;
using UnityEngine;

namespace RunicSpellsScripts
{
    public class DamageTriggerZoneBehaviour : MonoBehaviour
    {
        public Unit unit;
        public UnitEffectBase EffectPrefab;
        public TeamHolder teamHolder;

        public float damage = 2000;
        public string hitSoundName = "Effects/MagicMissileSmite";
        public float hitSoundVolume = 1f;
        public float hitSoundPitch = 1f;

        public float timer = 10f;
        public bool destroyOnHit;

        /// <summary>
        /// Time.time of the last hit per enemy unit. An entry is dropped when that unit leaves the
        /// trigger, so a unit that re-enters can be hit at once.
        /// </summary>
        private readonly Dictionary<Unit, float> lastHitTime = new Dictionary<Unit, float>(128);
        private readonly HashSet<Unit> activeUnits = new HashSet<Unit>();

        private float cleanupTimer;
        private const float cleanupInterval = 1.0f; // seconds

        private void Start()
        {
            if (!teamHolder)
                teamHolder = transform.root.GetComponentInChildren<TeamHolder>();

            // Falls back to the unit under the team's spawner when none is found under this root.
            if (!unit)
            {
                unit = transform.root.GetComponentInChildren<Unit>();
                if (!unit && teamHolder && teamHolder.spawner)
                    unit = teamHolder.spawner.GetComponentInChildren<Unit>();
            }

            // Turns the zone once, at start, to face the owner's current target.
            if (unit && unit.data && unit.data.targetData && unit.data.targetData.mainRig)
                transform.LookAt(unit.data.targetData.mainRig.transform);
        }

        private void OnTriggerStay(Collider other)
        {
            var otherUnit = other.transform.root.GetComponentInChildren<Unit>();
            if (!otherUnit || otherUnit == unit || otherUnit.Team == unit.Team ||
                otherUnit.data == null || otherUnit.data.Dead || otherUnit.data.healthHandler == null)
                return;

            float t;
            // A unit with no entry counts as last hit at -999, so its first contact passes for any
            // timer up to 999 plus the current time. Example: with timer 10, a unit hit at 3 s can
            // next be hit at 13 s.
            if (!lastHitTime.TryGetValue(otherUnit, out t)) t = -999f;

            if (Time.time - t >= timer)
            {
                lastHitTime[otherUnit] = Time.time;

                if (!string.IsNullOrEmpty(hitSoundName))
                {
                    var player = ServiceLocator.GetService<SoundPlayer>();
                    if (player != null)
                        player.PlaySoundEffect(hitSoundName, hitSoundVolume, other.transform.position,
                                               SoundEffectVariations.MaterialType.Default, null, 0.5f);
                }

                otherUnit.data.healthHandler.TakeDamage(
                    damage,
                    other.transform.position,
                    unit,
                    DamageType.Default
                );

                // One particle effect plays at each rigidbody of the damaged unit.
                foreach (var rb in otherUnit.data.allRigs.AllRigs)
                {
                    var particles = ServiceLocator.GetService<ParticlePlayer>();
                    if (particles != null)
                        particles.PlayEffect(1, rb.position, Vector3.up);
                }

                if (EffectPrefab)
                {
                    // The lookup uses the prefab's concrete type, so each unit gets one instance
                    // per effect type, and a repeat hit only pings the existing one.
                    var type = EffectPrefab.GetType();
                    var existing = otherUnit.transform.GetComponentInChildren(type) as UnitEffectBase;

                    if (existing == null)
                    {
                        var go = Instantiate(EffectPrefab.gameObject, otherUnit.transform);
                        go.transform.position = otherUnit.data.mainRig.position;

                        var newEffect = go.GetComponentInChildren<UnitEffectBase>();
                        if (newEffect) { newEffect.Ping(); newEffect.DoEffect(); }
                    }
                    else
                    {
                        existing.Ping();
                    }
                }

                // With destroyOnHit set, the whole zone object is destroyed after its first
                // successful hit.
                if (destroyOnHit) Destroy(gameObject);
            }
        }

        private void Update()
        {
            cleanupTimer += Time.deltaTime;
            if (cleanupTimer >= cleanupInterval)
            {
                cleanupTimer = 0f;
                CleanupDeadUnits();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            var u = other.transform.root.GetComponentInChildren<Unit>();
            // Only enemies of the owner are tracked.
            if (u && u != unit && u.Team != unit.Team)
                activeUnits.Add(u);
        }

        private void OnTriggerExit(Collider other)
        {
            var u = other.transform.root.GetComponentInChildren<Unit>();
            if (u != null)
            {
                activeUnits.Remove(u);
                lastHitTime.Remove(u);
            }
        }

        private void CleanupDeadUnits()
        {
            // Removes at most one dead or missing unit per call. It returns right after the
            // removal, so the loop does not go on over a set it has just changed.
            foreach (var u in activeUnits)
            {
                if (u == null || u.data == null || u.data.Dead)
                {
                    lastHitTime.Remove(u);
                    activeUnits.Remove(u);
                    return;
                }
            }
        }
    }
}
