using Landfall.TABS;
using UnityEngine;
using UnityEngine.Events;

namespace RunicSpellsScripts
{
    /// <summary>
    /// When any DelayEvent under this object fires, damages the unit's current target, knocks its
    /// rigidbodies away from the unit and places indicationObject at it.
    /// </summary>
    public class DelayEventDamageAndKnockBehaviour : MonoBehaviour
    {
        public GameObject indicationObject;
        public float damage = 1000f;
        public float pushForce = 1500f;

        private Unit unit;

        private void Start()
        {
            unit = transform.root.GetComponentInChildren<Unit>();

            DelayEventHealBehaviour.ListenToDelayEvents(this, new UnityAction(Go));
        }

        public void Go()
        {
            if (!unit) unit = transform.root.GetComponentInChildren<Unit>();
            if (!unit || !unit.data || unit.data.Dead) return;

            var target = unit.data.targetData;
            if (!target || target.Dead || !target.healthHandler) return;

            target.healthHandler.TakeDamage(damage, Vector3.zero, unit, DamageType.Default);

            // Same push as TargetedBeamMultiCurveBehaviour.PushRigs, away from the unit.
            Vector3 origin = unit.data.mainRig ? unit.data.mainRig.position : unit.transform.position;
            foreach (var rb in target.transform.root.GetComponentsInChildren<Rigidbody>())
            {
                var direction = (rb.position - origin).normalized;
                rb.AddForce(direction * pushForce, ForceMode.Acceleration);
            }

            if (indicationObject)
                Instantiate(indicationObject, target.mainRig ? target.mainRig.position : target.transform.position, Quaternion.identity);
        }
    }
}
