/*
 * Five spell behaviours. Two heal their own unit by applying negative Lightning damage, one when a
 * ConditionalEvent turns on and one when a DelayEvent fires. Two drive LineRenderer beams whose
 * widths follow one AnimationCurve per line, with the peak taken from the highest key across all
 * curves. The instant beam switches child BoxCollider objects on for a window after that peak,
 * while the targeted beam tracks its SpellTarget and damages and pushes it repeatedly inside the
 * window. The water prison zone slows enemies in its trigger and stops their attacks.
 */
using Landfall.TABS;
using UnityEngine;
using UnityEngine.Events;

#region ConditionalEventHealBehaviour
namespace RunicSpellsScripts
{
    public class ConditionalEventHealBehaviour : MonoBehaviour
    {
        public float healPercentage;
        public float healAmount;

        private Unit unit;

        private void Start()
        {
            var root = transform.root;
            unit = root.GetComponentInChildren<Unit>();

            // Inactive children are included, and a missing turnOnEvent is created so the listener
            // can be attached. Go is added once for each event instance found at start.
            var events = GetComponentsInChildren<ConditionalEvent>(true);
            foreach (var ev in events)
            {
                if (ev.events == null) continue;
                foreach (var inst in ev.events)
                {
                    if (inst == null) continue;

                    if (inst.turnOnEvent == null) inst.turnOnEvent = new UnityEvent();
                    inst.turnOnEvent.AddListener(new UnityAction(Go));
                }
            }
        }

        public void Go()
        {
            // The unit is looked up again if it was missing at start.
            if (!unit) unit = transform.root.GetComponentInChildren<Unit>();
            if (unit && unit.data && unit.data.healthHandler)
            {
                // healPercentage is a fraction of maxHealth: 0.25 on a 400-health unit heals 100.
                // When both values are positive, both heals apply, each sent as negative damage
                // with no attacker.
                if (healPercentage > 0)
                {
                    float heal = unit.data.maxHealth * healPercentage;
                    unit.data.healthHandler.TakeDamage(-heal, Vector3.zero, null, DamageType.Lightning);
                }

                if (healAmount > 0)
                    unit.data.healthHandler.TakeDamage(-healAmount, Vector3.zero, null, DamageType.Lightning);
            }
        }
    }
}
#endregion

#region DelayEventHealBehaviour
namespace RunicSpellsScripts
{
    public class DelayEventHealBehaviour : MonoBehaviour
    {
        public float healPercentage;
        public float healAmount;

        private Unit unit;

        private void Start()
        {
            var root = transform.root;
            unit = root.GetComponentInChildren<Unit>();

            // Go then runs each time any DelayEvent under this object fires.
            ListenToDelayEvents(this, new UnityAction(Go));
        }

        /// <summary>
        /// Adds the action to every DelayEvent under the behaviour, inactive ones included.
        /// </summary>
        public static void ListenToDelayEvents(MonoBehaviour behaviour, UnityAction action)
        {
            var delays = behaviour.GetComponentsInChildren<DelayEvent>(true);
            foreach (var de in delays)
            {
                // A DelayEvent whose delayedEvent is null is skipped, not given a new event.
                if (de.delayedEvent == null) continue;

                de.delayedEvent.AddListener(action);
            }
        }

        public void Go()
        {
            if (!unit) unit = transform.root.GetComponentInChildren<Unit>();
            if (unit && unit.data && unit.data.healthHandler)
            {
                // Works like the conditional variant: with healPercentage 0.1 and healAmount 50, a
                // 200-health unit gains 20 and then 50.
                if (healPercentage > 0)
                {
                    float heal = unit.data.maxHealth * healPercentage;
                    unit.data.healthHandler.TakeDamage(-heal, Vector3.zero, null, DamageType.Lightning);
                }

                if (healAmount > 0)
                    unit.data.healthHandler.TakeDamage(-healAmount, Vector3.zero, null, DamageType.Lightning);
            }
        }
    }
}
#endregion

#region InstaBeamMultiCurveBehaviour
namespace RunicSpellsScripts
{
    public class InstaBeamMultiCurveBehaviour : MonoBehaviour
    {
        /// <summary>
        /// One curve per line renderer, matched by index in the order GetComponentsInChildren
        /// returns them, so there must be at least as many curves as lines.
        /// </summary>
        public AnimationCurve[] widthCurves;
        public float widthMultiplier = 1;
        public float duration = .5f;
        private float timer;
        public float lerpAmount = 1000;
        public DelayEvent delayEvent;

        /// <summary>
        /// Compared against timer divided by duration, so curve key times and peakDuration are on a
        /// 0 to 1 scale of the beam's life.
        /// </summary>
        private float peakTime;
        private bool peakTriggered;
        private LineRenderer[] lineRenderers;
        private SpellTarget spellTarget;
        public float peakDuration = .25f;

        private void Update()
        {
            timer += Time.deltaTime;
            // Example: duration 0.5 and a peak key at 0.4 switch damage on at 0.2 s. With
            // peakDuration 0.25 it goes off from normalized time 0.65, that is 0.325 s.
            float num = timer / duration;
            for (int i = 0; i < lineRenderers.Length; i++)
            {
                float a = widthCurves[i].Evaluate(num);
                lineRenderers[i].widthMultiplier = a * widthMultiplier;
            }

            if (!peakTriggered && num >= peakTime)
            {
                peakTriggered = true;
                if (delayEvent != null) delayEvent.Go();
                EnableDamage(true);
            }

            // After the window this call repeats every frame and searches the children each time.
            if (peakTriggered && num >= (peakTime + peakDuration))
                EnableDamage(false);
        }

        private void FindPeakTime()
        {
            peakTime = 0f;

            if (widthCurves == null || widthCurves.Length == 0) return;

            // Only key values are compared, not values between keys, and the strict comparison
            // keeps the first key found when two are equal.
            float maxVal = float.MinValue;

            foreach (var curve in widthCurves)
            {
                if (curve == null) continue;

                foreach (var key in curve.keys)
                {
                    if (key.value > maxVal)
                    {
                        maxVal = key.value;
                        peakTime = key.time;
                    }
                }
            }
        }

        public void EnableDamage(bool setActive)
        {
            // Inactive objects are included so colliders switched off earlier can be found again.
            // The collider's whole GameObject is toggled, not just the component.
            var boxColliders = GetComponentsInChildren<BoxCollider>(true);
            foreach (var bc in boxColliders) bc.gameObject.SetActive(setActive);
        }

        private void Start()
        {
            lineRenderers = GetComponentsInChildren<LineRenderer>(true);
            spellTarget = transform.root.GetComponentInChildren<SpellTarget>();

            // Replaces any Inspector value with the first active child DelayEvent.
            delayEvent = GetComponentInChildren<DelayEvent>();
            // Damage colliders start off and stay off until Update reaches the peak.
            EnableDamage(false);

            FindPeakTime();

            foreach (var lr in lineRenderers)
            {
                lr.widthMultiplier = 0f;
                // The end point is the line's start shifted by lerpAmount times the vector from
                // this object to the target rig. With 1000, a target 2 units away puts the end
                // 2000 units out along that direction, far past it. Positions are set only here.
                lr.SetPositions(new Vector3[]
                {
                    lr.transform.position,
                    lr.transform.position - transform.position +
                    Vector3.LerpUnclamped(transform.position, spellTarget.rig.position, lerpAmount)
                });
            }
        }
    }
}
#endregion

#region WaterPrisonTriggerZoneBehaviour
namespace RunicSpellsScripts
{
    public class WaterPrisonTriggerZoneBehaviour : MonoBehaviour
    {
        public Unit unit;
        public TeamHolder teamHolder;
        public string hitSoundName = "Effects/Poof";
        public float hitSoundVolume = 1f;
        public float hitSoundPitch = 1f;
        // The hit sound plays once for each caught unit, not for each collider and step.
        private readonly System.Collections.Generic.HashSet<Unit> soundedUnits = new();

        private void Start()
        {
            if (!teamHolder)
                teamHolder = transform.root.GetComponentInChildren<TeamHolder>();

            if (!unit)
            {
                unit = transform.root.GetComponentInChildren<Unit>();
                if (!unit && teamHolder && teamHolder.spawner)
                    unit = teamHolder.spawner.GetComponentInChildren<Unit>();
            }
        }

        private void OnTriggerStay(Collider other)
        {
            var otherRoot = other.transform.root;
            var otherUnit = otherRoot.GetComponentInChildren<Unit>();
            // The nearest Rigidbody at or above the touching collider is slowed, so only the body
            // part whose collider is inside is affected.
            var rb = other.GetComponentInParent<Rigidbody>();
            var weaponHandler = otherRoot.GetComponentInChildren<WeaponHandler>();

            if (!otherUnit || otherUnit.Team == unit.Team ||
                otherUnit.data == null || otherUnit.data.Dead)
                return;

            if (rb)
            {
                // Halving repeats on every physics step the collider stays inside, so speed falls
                // to 1/32 after five steps.
                rb.velocity *= 0.5f;
                rb.angularVelocity *= 0.5f;
            }

            // The half-second stop is requested again on each step the unit stays inside.
            if (weaponHandler) weaponHandler.StopAttacksFor(0.5f);

            // soundedUnits is never cleared, so a unit that leaves and comes back gets no second
            // sound.
            if (!string.IsNullOrEmpty(hitSoundName) && soundedUnits.Add(otherUnit))
            {
                var player = ServiceLocator.GetService<SoundPlayer>();
                if (player != null)
                    player.PlaySoundEffect(hitSoundName, hitSoundVolume, other.transform.position,
                                           SoundEffectVariations.MaterialType.Default, null, hitSoundPitch);
            }
        }
    }
}
#endregion

#region TargetedBeamMultiCurveBehaviour
namespace RunicSpellsScripts
{
    public class TargetedBeamMultiCurveBehaviour : MonoBehaviour
    {
        public AnimationCurve[] widthCurves;
        public float widthMultiplier;
        /// <summary>
        /// Counts plain seconds, so curve key times, peakTime and peakDuration are in seconds here,
        /// unlike the instant beam's normalized time.
        /// </summary>
        private float timer;
        public float lerpAmount;
        public DelayEvent delayEvent;

        private float peakTime;
        public float peakDuration;

        private LineRenderer[] lineRenderers;
        private SpellTarget spellTarget;

        // Laser
        public float pushForce;
        public Unit spawner;
        public TeamHolder teamHolder;

        public float damageAmount;
        /// <summary>
        /// Climbs to damageTimer and is reset on each hit, which spaces hits damageTimer seconds
        /// apart.
        /// </summary>
        public float damageCounter;
        public float damageTimer;

        private void Update()
        {
            timer += Time.deltaTime;

            if (damageCounter < damageTimer) damageCounter += Time.deltaTime;

            if (spellTarget && spellTarget.rig) transform.LookAt(spellTarget.rig.position);

            UpdateLine(timer);

            // The counter fills before the peak, so the first hit lands on the first frame at or
            // after peakTime. Example: peakTime 1, peakDuration 1 and damageTimer 0.2 give hits
            // near 1.0, 1.2 and so on up to 2.0 s, about six, with spacing rounded up to whole
            // frames.
            if ((timer >= peakTime) && (damageCounter >= damageTimer && (timer <= (peakTime + peakDuration))))
            {
                damageCounter = 0;
                DoLaserThing();
            }
        }

        private void FindPeakTime()
        {
            peakTime = 0f;

            if (widthCurves == null || widthCurves.Length == 0) return;

            float maxVal = float.MinValue;

            foreach (var curve in widthCurves)
            {
                if (curve == null) continue;

                foreach (var key in curve.keys)
                {
                    if (key.value > maxVal)
                    {
                        maxVal = key.value;
                        peakTime = key.time;
                    }
                }
            }
        }

        private void Start()
        {
            lineRenderers = GetComponentsInChildren<LineRenderer>(true);
            spellTarget = transform.root.GetComponentInChildren<SpellTarget>();
            teamHolder = transform.root.GetComponentInChildren<TeamHolder>();

            delayEvent = GetComponentInChildren<DelayEvent>();

            // The spawner's unit becomes the attacker for the beam's damage; without it, damage is
            // dealt with no attacker.
            if (teamHolder && teamHolder.spawner && teamHolder.spawner.transform.root
                    .GetComponentInChildren<Unit>())
                spawner = teamHolder.spawner.transform.root.GetComponentInChildren<Unit>();

            FindPeakTime();

            foreach (var lr in lineRenderers)
            {
                // Without a target rig the lines keep their existing positions until UpdateLine
                // collapses them.
                if (spellTarget && spellTarget.rig)
                {
                    lr.widthMultiplier = 0f;
                    lr.SetPositions(new Vector3[]
                    {
                        lr.transform.position,
                        lr.transform.position - transform.position +
                        Vector3.LerpUnclamped(transform.position, spellTarget.rig.position, lerpAmount)
                    });
                }
            }
        }

        public void DoLaserThing()
        {
            if (spellTarget && spellTarget.rig)
            {
                var spellUnit = spellTarget.rig.transform.root.GetComponentInChildren<Unit>();

                if (spellUnit && spellUnit.data && spellUnit.data.healthHandler)
                {
                    if (!spellUnit.data.Dead)
                    {
                        if (spawner)
                            spellUnit.data.healthHandler.TakeDamage(damageAmount, Vector3.zero, spawner,
                                                                    DamageType.Lightning);
                        else
                            spellUnit.data.healthHandler.TakeDamage(damageAmount, Vector3.zero, null,
                                                                    DamageType.Lightning);
                    }

                    // The push sits outside the death check, so a dead target is still pushed.
                    PushRigs(spellUnit.GetComponentsInChildren<Rigidbody>());
                }
            }

            // Fires on every damage tick, not just once.
            if (delayEvent != null) delayEvent.Go();

            Debug.Log("SHII YEAH");
        }


        public void PushRigs(Rigidbody[] rigidbodies)
        {
            foreach (var rb in rigidbodies)
            {
                var direction = (rb.position - transform.position).normalized;
                // Acceleration mode ignores mass, so every rigidbody gets the same pushForce-sized
                // change in speed per second, pointing away from the beam origin.
                rb.AddForce(direction * pushForce, ForceMode.Acceleration);
            }
        }

        public void UpdateLine(float num)
        {
            for (int i = 0; i < lineRenderers.Length; i++)
            {
                float evaluatedWidth = widthCurves[i].Evaluate(num);
                lineRenderers[i].widthMultiplier = evaluatedWidth * widthMultiplier;

                // Endpoints are rebuilt every frame as in Start, so the beam follows the target.
                // With no target, both points sit at the line's own position and the line has zero
                // length.
                if (spellTarget && spellTarget.rig)
                    lineRenderers[i].SetPositions(new Vector3[]
                    {
                        lineRenderers[i].transform.position,
                        lineRenderers[i].transform.position - transform.position +
                        Vector3.LerpUnclamped(transform.position, spellTarget.rig.position, lerpAmount)
                    });
                else
                    lineRenderers[i].SetPositions(new Vector3[]
                    {
                        lineRenderers[i].transform.position,
                        lineRenderers[i].transform.position
                    });
            }
        }
    }
}
#endregion
