/*
 * Moves the whole unit by a random horizontal offset of at most teleportRange and spawns
 * indicationObject at the old and new spots. Start wires Go to every child ConditionalEvent's
 * turn-on event and every child Cooldown's event, inactive children included.
 */
using Landfall.TABS;
using UnityEngine;

namespace RunicSpellsScripts
{
    // 가벼운 순간이동 - 유닛의 모든 Rigidbody를 주변의 임의 위치로 옮기고, 출발점과 도착점에 표시 오브젝트를 소환
    public class LightTeleportBehaviour : MonoBehaviour
    {
        public GameObject indicationObject;
        public Unit unit;
        public float teleportRange = 10f;

        private void Start()
        {
            unit = transform.root.GetComponentInChildren<Unit>();

            var conditionalEvents = GetComponentsInChildren<ConditionalEvent>(true);
            foreach(var conditionalEvent in conditionalEvents)
            {
                if(conditionalEvent.events != null)
                {
                    foreach(var instance in conditionalEvent.events)
                    {
                        if(instance == null) continue;

                        // A null event is replaced so the listener still has something to attach
                        // to.
                        if(instance.turnOnEvent == null) instance.turnOnEvent = new UnityEngine.Events.UnityEvent();
                        instance.turnOnEvent.AddListener(Go);
                    }
                }
            }

            var childrenCooldowns = GetComponentsInChildren<Cooldown>(true);
            foreach(var childrenCooldown in childrenCooldowns)
            {
                if(childrenCooldown.unityEvent != null)
                {
                    childrenCooldown.unityEvent.AddListener(Go);
                }
            }
        }

        public void Go()
        {
            if(!unit) unit = transform.root.GetComponentInChildren<Unit>();
            if(!unit || !unit.data || !unit.data.mainRig) return;

            // A random point in a flat circle is mapped onto X and Z, so height never changes:
            // with range 10 and a sample of (0.3, -0.5), every rig shifts by (3, 0, -5).
            Vector2 offset2D = Random.insideUnitCircle * teleportRange;

            Vector3 currentPosition = unit.data.mainRig.position;
            Vector3 targetPosition = currentPosition + new Vector3(offset2D.x, 0f, offset2D.y);
            Vector3 deltaPosition = targetPosition - currentPosition;

            // Every rig gets the same delta so the ragdoll keeps its pose, and velocities are
            // zeroed so it carries no prior motion to the new spot.
            foreach(var rigidbody in unit.data.allRigs.AllRigs)
            {
                if(!rigidbody) continue;
                rigidbody.position += deltaPosition;
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
            }

            if(indicationObject)
            {
                Instantiate(indicationObject, currentPosition, Quaternion.identity);
                Instantiate(indicationObject, targetPosition, Quaternion.identity);
            }
        }
    }
}
