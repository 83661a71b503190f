using Landfall.TABS;
using UnityEngine;

namespace RunicSpellsScripts
{
    /// <summary>
    /// When its projectile starts, spawns objectToSpawn yOffset above it, on the spawning unit's
    /// team.
    /// </summary>
    public class SummonWithYOffsetBehaviour : MonoBehaviour
    {
        public GameObject objectToSpawn;
        public float yOffset = 1f;

        private void Start()
        {
            if (!objectToSpawn) return;

            TeamHolder.GetTeamRelevantComponents(transform, out Unit unit, out TeamHolder teamHolder);

            GameObject @object = Instantiate(objectToSpawn, transform.position + Vector3.up * yOffset, Quaternion.identity);
            TeamHolder.AddTeamHolder(@object, unit, teamHolder);
        }
    }
}
