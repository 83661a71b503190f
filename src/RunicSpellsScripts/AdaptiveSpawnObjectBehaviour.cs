/*
 * Each frame, picks one of the unit's RangeWeapons at random and writes its ObjectToSpawn into
 * every SpawnObject under this object, so whichever SpawnObject fires next uses a randomly chosen
 * weapon's projectile.
 */
using Landfall.TABS;
using UnityEngine;

namespace RunicSpellsScripts
{
    // 유닛이 가진 RangeWeapon 중 하나를 무작위로 골라 그 투사체를 하위 SpawnObject들에 할당
    public class AdaptiveSpawnObjectBehaviour : MonoBehaviour
    {
        private Unit unit;
        private RangeWeapon[] rangeWeapons;

        /// <summary>
        /// Counts from the last rescan; the component arrays are refetched only when either count
        /// changes, such as when a weapon is added or removed.
        /// </summary>
        private int lastRangeWeaponCount;
        private int lastSpawnObjectCount;

        private SpawnObject[] spawnObjects;

        private void Start()
        {
            unit = transform.root.GetComponentInChildren<Unit>();
            rangeWeapons = unit.GetComponentsInChildren<RangeWeapon>();
        }

        private void Update()
        {
            int currentRangeWeaponCount = unit.GetComponentsInChildren<RangeWeapon>().Length;
            int currentSpawnObjectCount = GetComponentsInChildren<SpawnObject>().Length;

            if(currentRangeWeaponCount != lastRangeWeaponCount || currentSpawnObjectCount != lastSpawnObjectCount)
            {
                lastRangeWeaponCount = currentRangeWeaponCount;
                lastSpawnObjectCount = currentSpawnObjectCount;

                rangeWeapons = unit.GetComponentsInChildren<RangeWeapon>();
                spawnObjects = GetComponentsInChildren<SpawnObject>();
            }

            // With no range weapon, the SpawnObjects keep whatever projectile they last received.
            if(rangeWeapons == null || rangeWeapons.Length == 0) return;

            var randomRW = rangeWeapons[Random.Range(0, rangeWeapons.Length)];
            var spawnGameObj = randomRW.ObjectToSpawn;

            for(int i = 0; i < spawnObjects.Length; i++)
            {
                spawnObjects[i].objectToSpawn = spawnGameObj;
            }
        }
    }
}
