/*
 * Spawns objectToSpawn yOffset units above the current target's main rig whenever any child
 * ConditionalEvent turns on, and marks the spawned object with this unit as spawner and with its
 * team.
 */
using Landfall.TABS;
using UnityEngine;

namespace RunicSpellsScripts
{
    // 적 머리에 오브젝트를 소환
    public class SpawnObjectOnHead : MonoBehaviour
    {
        public GameObject objectToSpawn;
        /// <summary>
        /// Public, but overwritten in Start by the unit found under this object's root.
        /// </summary>
        public Unit unit;
        public float yOffset = 10f;

        public void Start()
        {
            unit = transform.root.GetComponentInChildren<Unit>();
            var globalConditionalEvents = GetComponentsInChildren<ConditionalEvent>(true);
            foreach(var conditionalEvent in globalConditionalEvents)
            {
                if(conditionalEvent.events != null)
                {
                    foreach(var instance in conditionalEvent.events)
                    {
                        if(instance == null) continue;

                        if(instance.turnOnEvent == null) instance.turnOnEvent = new UnityEngine.Events.UnityEvent();
                        instance.turnOnEvent.AddListener(SpawnOnTargetHead);
                    }
                }
            }
        }

        public void SpawnOnTargetHead()
        {
            // Nothing spawns if the prefab, unit, target or target rig is missing, or if this unit
            // is dead.
            if(!objectToSpawn || !unit || !unit.data || unit.data.Dead || !unit.data.targetData || !unit.data.targetData.mainRig) return;
            // With the default yOffset of 10 and a rig at (2, 1, 5), the spawn point is (2, 11,
            // 5).
            Vector3 targetHead = unit.data.targetData.mainRig.position + Vector3.up * yOffset;
            GameObject @object = Instantiate(objectToSpawn, targetHead, Quaternion.identity);
            
            // 팀 할당하기 (주인 담기)
            TeamHolder tHolder = new()
            {
                spawner = unit.gameObject,
                team = unit.Team
            };
            TeamHolder.AddTeamHolder(@object, unit, tHolder);
        }
    }
}
