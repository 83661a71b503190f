/*
 * Turns a unit into a frozen body when it dies. While the unit lives, each frame eases its rigs'
 * extra drag back toward their defaults. Once DataHandler reports death, every frame repaints the
 * renderers with the ice material. A single time, guarded by deathFlag, it raises drag by the
 * health ratio and StandardDeath swaps the jointed ragdoll for one heavy rigidbody that sinks.
 * Start caches the unit's components from the transform root, so Update relies on Start having run
 * first.
 */
using Landfall.TABS;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace RunicSpellsScripts
{
    public class CustomIceEffectBase : MonoBehaviour
    {
        public float dragPerAmount = 1f;
        public float removeDragSpeed = 2f;

        // assign in Inspector; materials are left unchanged when null
        public Material iceMaterial;

        private RigidbodyHolder rigHolder;
        private WeaponHandler weaponHandler;
        private Unit unit;
        private DataHandler data;
        private DragHandler dragHandler;
        private UnitColorHandler colorHandler;
        /// <summary>
        /// Set after the one-time death conversion, so later dead frames only repaint materials and
        /// refresh drag.
        /// </summary>
        private bool deathFlag;

        private void Start()
        {
            PlaySound();

            var root = transform.root;

            unit = root.GetComponentInChildren<Unit>();
            data = root.GetComponentInChildren<DataHandler>();
            rigHolder = root.GetComponentInChildren<RigidbodyHolder>();
            dragHandler = root.GetComponentInChildren<DragHandler>();
            colorHandler = root.GetComponentInChildren<UnitColorHandler>();
            weaponHandler = root.GetComponentInChildren<WeaponHandler>();
        }

        public void PlaySound()
        {
            var soundEffect = GetComponent<PlaySoundEffect>();
            if (soundEffect != null)
            {
                soundEffect.Go();
            }
        }

        private void Update()
        {
            if (data)
            {
                if (!data.Dead)
                {
                    // Each axis drops by removeDragSpeed per second only while it is above its
                    // default. Example: speed 2 at 60 fps removes about 0.033 per frame, so a drag
                    // 1 above default is back in about half a second. It can end up to one step
                    // below the default.
                    for (int i = 0; i < rigHolder.AllDrags.Length; i++)
                    {
                        if (rigHolder.AllDrags[i].x > rigHolder.defaultDrags[i].x)
                            rigHolder.AllDrags[i].x -= Time.deltaTime * removeDragSpeed;
                        if (rigHolder.AllDrags[i].y > rigHolder.defaultDrags[i].y)
                            rigHolder.AllDrags[i].y -= Time.deltaTime * removeDragSpeed;
                    }

                    // This returns from all of Update, but the branch runs only while the unit is
                    // alive, so the dead branch below is not skipped by it.
                    if (!dragHandler) return;
                    dragHandler.UpdateDrag();
                }

                if (data.Dead)
                {
                    ReplaceAllMaterials();

                    if (!deathFlag)
                    {
                        // Example: health 50 of maxHealth 100 with dragPerAmount 1 adds 0.5 to
                        // both drag values of every rig.
                        float scale = data.health / data.maxHealth;

                        for (int i = 0; i < rigHolder.AllDrags.Length; i++)
                        {
                            rigHolder.AllDrags[i].x += scale * dragPerAmount;
                            rigHolder.AllDrags[i].y += scale * dragPerAmount;
                        }

                        StandardDeath();
                        deathFlag = true;
                    }

                    if (dragHandler) dragHandler.UpdateDrag();
                }
            }
        }

        private void StandardDeath()
        {
            PlaySound();

            var joints = transform.root.GetComponentsInChildren<Joint>();
            float mass = 0f;
            Vector3 velo = Vector3.zero;

            // Joints are destroyed before the rigidbodies they connect.
            foreach (var joint in joints) Object.Destroy(joint);

            // Masses are summed and each rig adds its velocity divided by AllDrags.Length before
            // that rigidbody is destroyed. Null entries are skipped.
            for (int i = 0; i < data.allRigs.AllRigs.Length; i++)
            {
                var rb = data.allRigs.AllRigs[i];
                if (rb == null) continue;

                mass += rb.mass;
                velo += rb.velocity / data.allRigs.AllDrags.Length;
                Object.Destroy(rb);
            }

            // Replace materials on all renderers to the ice skin
            ReplaceAllMaterials();

            if (weaponHandler)
            {
                if (weaponHandler.leftWeapon && weaponHandler.leftWeapon.rigidbody)
                    Object.Destroy(weaponHandler.leftWeapon.rigidbody);
                if (weaponHandler.rightWeapon && weaponHandler.rightWeapon.rigidbody)
                    Object.Destroy(weaponHandler.rightWeapon.rigidbody);
            }

            // The single replacement body sits on the root with three times the summed mass and
            // the combined velocity. It becomes data.mainRig, so readers of the main rig get this
            // body.
            var newRb = data.transform.root.gameObject.AddComponent<Rigidbody>();
            data.mainRig = newRb;
            newRb.mass = mass * 3f;
            newRb.velocity = velo;

            newRb.gameObject.AddComponent<SinkOnDeath>().Sink();

            newRb.drag = 1f;
            newRb.angularDrag = 1f;
            newRb.interpolation = RigidbodyInterpolation.Interpolate;

            // Only a collider on the root object itself is removed; colliders on child objects
            // stay and attach to the new root body.
            var col = newRb.GetComponent<Collider>();
            if (col) Object.Destroy(col);

            newRb.ResetCenterOfMass();
            data.healthHandler.Die(null);
        }

        private void ReplaceAllMaterials()
        {
            if (iceMaterial == null) return;

            var root = transform.root;

            // Inactive renderers are included. For each renderer the material array is copied,
            // every slot is set to the ice material and the array is assigned back, because
            // sharedMaterials hands out a copy that does not change the renderer by itself.
            var meshRenderers = root.GetComponentsInChildren<MeshRenderer>(true);
            for (int m = 0; m < meshRenderers.Length; m++)
            {
                var r = meshRenderers[m];
                if (r == null) continue;
                var arr = r.sharedMaterials;
                for (int i = 0; i < arr.Length; i++) arr[i] = iceMaterial;
                r.sharedMaterials = arr;
            }

            var skinnedRenderers = root.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int s = 0; s < skinnedRenderers.Length; s++)
            {
                var r = skinnedRenderers[s];
                if (r == null) continue;
                var arr = r.sharedMaterials;
                for (int i = 0; i < arr.Length; i++) arr[i] = iceMaterial;
                r.sharedMaterials = arr;
            }
        }
    }
}
