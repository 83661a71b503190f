/*
 * Fires a volley at the unit's current target when a child ConditionalEvent turns on. SpawnBarrage
 * first places spawnAmount stripped, non-physical copies of the SpawnObject's prefab around this
 * object, one at a time. Each copy is aimed at the target and may play a copied charge animation.
 * After launchDelay it records where the previews stand, destroys them, and spawns the real
 * objects there in one loop, all aimed at one captured point. isRunning keeps one barrage at a
 * time, and that barrage owns the previews list.
 */
using Landfall.TABS;
using System.Collections;
using System.Collections.Generic;
using TFBGames;
using UnityEngine;

namespace RunicSpellsScripts
{
    // 최적화가 훨씬 잘된 SpawnObject 기반 다중 투사체 스폰. 프리뷰를 생성하여 소환 지연을 늘리지 않으면서 즉각 소환하는 점이 차별점
    public class SynchronizedProjectileBarrageBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Wait between previews; WaitForSeconds lasts at least a frame, so the default 40 previews
        /// take at least 40 frames before the 0.2 s launchDelay begins.
        /// </summary>
        public float delayPerLaunch = 0.01f;

        /// <summary>
        /// Only its objectToSpawn is used; if unset, Start takes the first child SpawnObject,
        /// inactive ones included.
        /// </summary>
        public SpawnObject spawnSource;
        /// <summary>
        /// Template whose serialized settings are copied onto each preview; with none, previews get
        /// no animation.
        /// </summary>
        public CodeAnimation chargeAnimation;

        public int spawnAmount = 40;
        public float spawnRadius = 5f;
        public float spawnHeightOffset = 0f;

        public float launchDelay = 0.2f;

        private Unit unit;
        private TeamHolder rootTeamHolder;
        private ProjectilesSpawnManager projectilesSpawnManager;

        private bool isRunning;
        private readonly List<GameObject> previews = new();

        private void Start()
        {
            TeamHolder.GetTeamRelevantComponents(transform, out unit, out rootTeamHolder);

            if(!spawnSource) spawnSource = GetComponentInChildren<SpawnObject>(true);
            if(!chargeAnimation) chargeAnimation = GetComponentInChildren<CodeAnimation>(true);
    
            projectilesSpawnManager = ServiceLocator.GetService<ProjectilesSpawnManager>();

            var globalConditionalEvents = GetComponentsInChildren<ConditionalEvent>(true);
            foreach(var conditionalEvent in globalConditionalEvents)
            {
                if(conditionalEvent.events != null)
                {
                    foreach(var instance in conditionalEvent.events)
                    {
                        if(instance == null) continue;

                        if(instance.turnOnEvent == null) instance.turnOnEvent = new UnityEngine.Events.UnityEvent();
                        instance.turnOnEvent.AddListener(Go);
                    }
                }
            }
        }

        public void Go()
        {
            if(isRunning || !spawnSource || !spawnSource.objectToSpawn) return;
            if(!unit.data || !unit.data.targetData) return;

            StartCoroutine(SpawnBarrage());
        }

        /// <summary>
        /// Turns a fresh copy of the prefab into a display-only dummy. Rigidbodies become kinematic
        /// and are removed with their joints, colliders are disabled, and scripts are disabled and
        /// destroyed. Only the scripts that keep team colour, idle bow visuals and the added
        /// CodeAnimation working are kept.
        /// </summary>
        private void PreparePreview(GameObject preview)
        {
            // Rigidbody는 kinematic으로 바꾸고 Joint와 함께 제거
            var rigs = preview.GetComponentsInChildren<Rigidbody>();
            for(int i = 0; i < rigs.Length; i++)
            {
                rigs[i].isKinematic = true;
                // The joint goes too, since Unity won't remove a Rigidbody that a Joint on the
                // same object depends on.
                var joint = rigs[i].GetComponent<Joint>();
                if(joint) Destroy(joint);
                Destroy(rigs[i]);
            }

            var colliders = preview.GetComponentsInChildren<Collider>();
            for(int i = 0; i < colliders.Length; i++) colliders[i].enabled = false;

            var mono = preview.GetComponentsInChildren<MonoBehaviour>();
            for(int i = 0; i < mono.Length; i++)
            {
                if(mono[i] is SetTeamColorOnStart) continue;
                if(mono[i] is TeamColor) continue;
                if(mono[i] is TeamHolder) continue;
                if(mono[i] is ArrowIdlePosition) continue;
                if(mono[i] is IdleBowParticle) continue;
                if(mono[i] is CodeAnimation) continue;

                mono[i].enabled = false;  // 당장은 꺼놓고
                Destroy(mono[i]);         // 다음 프레임에 파괴
            }

            // 파티클 처리
            var particles = preview.GetComponentsInChildren<ParticleSystem>();
            for(int i = 0; i < particles.Length; i++)
            {
                if(particles[i].GetComponent<IdleBowParticle>() != null)
                {
                    particles[i].Play();
                }
                else
                {
                    Destroy(particles[i]);
                }
            }
        }

        private IEnumerator SpawnBarrage()
        {
            isRunning = true;
            // The target is captured once, so a retarget during the barrage doesn't change its
            // aim.
            DataHandler dataHandler = unit.data.targetData;
            GameObject spawnObject = spawnSource.objectToSpawn;

            if(dataHandler == null || dataHandler.mainRig == null)
            {
                isRunning = false;
                yield break;
            }

            previews.Clear();

            // 프리뷰 생성
            for(int i = 0; i < spawnAmount; i++)
            {
                // Uniform point inside a sphere: with radius 5 and offset 0, a preview can sit up
                // to 5 units away in any direction, below this object included.
                Vector3 spawnPosition = transform.position + Vector3.up * spawnHeightOffset + Random.insideUnitSphere * spawnRadius;

                Vector3 aimDirection = dataHandler.mainRig.position - spawnPosition;
                // LookRotation needs a nonzero vector; closer than about 0.03 units, forward is
                // used instead.
                if(aimDirection.sqrMagnitude < 0.001f) aimDirection = transform.forward;

                Quaternion spawnRotation = Quaternion.LookRotation(aimDirection);

                GameObject preview = Instantiate(spawnObject, spawnPosition, spawnRotation);
                CodeAnimation animation = null;

                if(preview && chargeAnimation)
                {
                    animation = preview.AddComponent<CodeAnimation>();
                    JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(chargeAnimation), animation);
                }

                // Team is set before stripping, and PreparePreview keeps TeamHolder and the
                // team-colour scripts so the preview shows its team.
                TeamHolder.AddTeamHolder(preview, unit, rootTeamHolder);
                PreparePreview(preview);

                if(animation) animation.PlayIn();

                previews.Add(preview);
                yield return new WaitForSeconds(delayPerLaunch);
            }

            yield return new WaitForSeconds(launchDelay);
            // If the target died or vanished during the wait, the previews are removed and nothing
            // fires.
            if(!dataHandler || dataHandler.Dead || !dataHandler.mainRig)
            {
                DestroyPreviews();
                isRunning = false;
                yield break;
            }

            // 실제 발사
            Vector3 targetPosition = dataHandler.mainRig.position;
            Rigidbody targetRig = dataHandler.mainRig;

            List<Vector3> previewsPosition = new();
            for(int i = 0; i < previews.Count; i++)
            {
                // Previews already destroyed elsewhere are skipped, so fewer than spawnAmount
                // objects can fire.
                if(previews[i]) previewsPosition.Add(previews[i].transform.position);
            }

            DestroyPreviews();
            for(int i = 0; i < previewsPosition.Count; i++)
            {
                var previewPosition = previewsPosition[i];

                Vector3 direction = targetPosition - previewPosition;
                if(direction.sqrMagnitude < 0.001f) direction = transform.forward;

                Quaternion rotation = Quaternion.LookRotation(direction);

                SpawnActualObject(spawnObject, previewPosition, rotation, targetPosition, targetRig);
            }

            isRunning = false;
        }

        /// <summary>
        /// Projectile prefabs go through ProjectilesSpawnManager when it exists; other prefabs, or
        /// every prefab when the manager is missing, are instantiated directly.
        /// </summary>
        private void SpawnActualObject(GameObject prefab, Vector3 position, Quaternion rotation, Vector3 targetPosition, Rigidbody targetRig)
        {
            GameObject spawnObject;
            if(prefab.GetComponent<Projectile>() != null && projectilesSpawnManager != null)
            {
                spawnObject = projectilesSpawnManager.SpawnProjectile(prefab, position, rotation);
            }
            else
            {
                spawnObject = Instantiate(prefab, position, rotation);
            }
            if(!spawnObject) return;

            TeamHolder.AddTeamHolder(spawnObject, unit, rootTeamHolder);

            // 곡사 투사체 대응
            var target = spawnObject.GetComponent<SpellTarget>();
            if(target && targetRig)
            {
                target.DoEffect(position, targetPosition, targetRig);
            }
        }

        private void DestroyPreviews()
        {
            for(int i = 0; i < previews.Count; i++)
            {
                if(previews[i]) Destroy(previews[i]);
            }
            previews.Clear();
        }

        private void OnDestroy()
        {
            DestroyPreviews();
        }
    }
}
