/*
 * Drives a beam's width and damage window over time, with width taken from widthCurve at timer /
 * duration and applied to every child line renderer. When that normalized time first reaches the
 * curve's highest key, it fires the delay event and activates the child box colliders. It
 * deactivates them again after peakDuration more. Start caches the renderers and target, hides the
 * colliders, finds the peak and aims each renderer.
 */
using UnityEngine;

namespace RunicSpellsScripts
{
    public class InstaBeamBehaviour : MonoBehaviour
    {
        public float duration = 0.5f;
        public AnimationCurve widthCurve;
        public float lerpAmount = 1000f;

        public float widthMultiplier = 1f;

        float timer;
        public DelayEvent delayEvent;

        /// <summary>
        /// Measured in normalized time like peakTime, not seconds, so with duration 0.5 the default
        /// 0.3 keeps damage on for 0.15 s.
        /// </summary>
        public float peakDuration = 0.3f;

        private float peakTime;
        private bool peakTriggered;

        void Update()
        {
            timer += Time.deltaTime;
            float normalized = timer / duration;

            // Evaluate width
            float width = widthCurve.Evaluate(normalized);
            foreach (var lr in lineRenderers)
                lr.widthMultiplier = width * widthMultiplier;

            // Check for peak
            if (!peakTriggered && normalized >= peakTime)
            {
                peakTriggered = true;
                if (delayEvent != null)
                    delayEvent.Go();

                EnableDamage(true);
            }

            // Disable damage once the peak window has passed.
            if (peakTriggered && normalized >= peakTime + peakDuration)
            {
                // This runs every frame after the window ends, so the colliders stay off.
                EnableDamage(false);
            }
        }

        private void FindPeakTime()
        {
            peakTime = 0f;

            if (widthCurve == null || widthCurve.length == 0)
                return;

            Keyframe[] keys = widthCurve.keys;
            float maxValue = float.MinValue;

            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].value > maxValue)
                {
                    maxValue = keys[i].value;
                    // Strict greater-than keeps the first of several equal highest keys, and a
                    // null or empty curve leaves 0, so damage starts on the first frame.
                    peakTime = keys[i].time;
                }
            }
        }

        public void EnableDamage(bool setActive)
        {
            var boxes = GetComponentsInChildren<BoxCollider>(true);

            foreach (var b in boxes)
                b.gameObject.SetActive(setActive);
        }

        LineRenderer[] lineRenderers;
        SpellTarget spellTarget;
        void Start()
        {
            lineRenderers = GetComponentsInChildren<LineRenderer>(true);
            spellTarget = transform.root.GetComponentInChildren<SpellTarget>();
            // Replaces any inspector value with the first DelayEvent on this object or its
            // children, which may be null.
            delayEvent = GetComponentInChildren<DelayEvent>();

            EnableDamage(false);

            FindPeakTime();

            foreach (var lr in lineRenderers)
            {
                lr.widthMultiplier = 0f;
                // The far end is this object's position lerped lerpAmount times past the target
                // rig, shifted by the renderer's offset: at the origin with the rig at (0,0,2) and
                // 1000, it lands at (0,0,2000) plus that offset.
                lr.SetPositions(new Vector3[]
                {
                    lr.transform.position,
                    lr.transform.position - transform.position + Vector3.LerpUnclamped(transform.position, spellTarget.rig.position, lerpAmount)
                });
            }
        }
    }
}
