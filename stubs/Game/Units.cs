// Stand-in for the game's assembly: units and what they are made of (Unit, DataHandler,
// HealthHandler, rigs and drags, weapons, teams). Written from the plug-in's callers and the
// example's host part; not the game's code.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Landfall.TABS
{
    public enum Team { Red, Blue }
    public enum DamageType { Default, Lightning }

    public class Unit : MonoBehaviour
    {
        public DataHandler data;
        public int Team;
    }

    public class DataHandler : MonoBehaviour
    {
        public float health = 100f, maxHealth = 100f;
        public bool Dead;
        public DataHandler targetData;
        public Rigidbody mainRig;
        public HealthHandler healthHandler;
        public RigidbodyHolder allRigs;
        /// <summary>Seconds this unit has been alive.</summary>
        public float lifeTime;
        /// <summary>While above 0, positive damage does nothing.</summary>
        public float immunityForSeconds;

        void Update()
        {
            lifeTime += Time.deltaTime;
            if (immunityForSeconds > 0f) immunityForSeconds = Math.Max(0f, immunityForSeconds - Time.deltaTime);
        }
    }

    public class HealthHandler : MonoBehaviour
    {
        [SerializeField] DataHandler data;
        public bool isInvulnerable;

        /// <summary>Reports each hit or heal that changed health (the damage given, negative for a heal) with its damager.</summary>
        public event Action<float, Unit> Damaged;
        public event Action<Unit> Died;

        void Awake()
        {
            if (!data) data = transform.root.GetComponentInChildren<DataHandler>();
        }

        /// <summary>Positive damage hurts unless the unit is dead or immune; negative damage heals up to maxHealth.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TakeDamage(float damage, Vector3 direction, Unit damager = null, DamageType damageType = DamageType.Default)
        {
            if (data.Dead) return;
            float before = data.health;
            if (damage > 0f && data.immunityForSeconds <= 0f) data.health = Math.Max(0f, data.health - damage);
            else if (damage < 0f) data.health = Math.Min(data.maxHealth, data.health - damage);
            if (data.health != before) Damaged?.Invoke(damage, damager);
            if (data.health <= 0f) Die(damager);
        }

        public void Die(Unit damager = null)
        {
            data.Dead = true;
            Died?.Invoke(damager);
        }
    }

    public class RigidbodyHolder : MonoBehaviour
    {
        public Rigidbody[] AllRigs;
        /// <summary>Per rig: x the drag, y the angular drag.</summary>
        public Vector2[] AllDrags, defaultDrags;
    }

    public class DragHandler : MonoBehaviour
    {
        /// <summary>Puts the unit's drags on its rigs.</summary>
        public void UpdateDrag()
        {
            var holder = transform.root.GetComponentInChildren<RigidbodyHolder>();
            for (int i = 0; i < holder.AllRigs.Length; i++)
                if (holder.AllRigs[i])
                {
                    holder.AllRigs[i].drag = holder.AllDrags[i].x;
                    holder.AllRigs[i].angularDrag = holder.AllDrags[i].y;
                }
        }
    }

    public class WeaponHandler : MonoBehaviour
    {
        public Weapon leftWeapon, rightWeapon;
        /// <summary>The time until which the unit does not attack.</summary>
        public float attacksStoppedUntil;
        public void StopAttacksFor(float seconds)
        {
            attacksStoppedUntil = Math.Max(attacksStoppedUntil, Time.time + seconds);
            Debug.Log($"{transform.root.name} stops attacking for {seconds} s");
        }
    }

    public class UnitColorHandler : MonoBehaviour { }

    public class TeamHolder : MonoBehaviour
    {
        public GameObject spawner;
        public int team;

        /// <summary>Puts the unit's side on a spawned object: a TeamHolder naming the unit as its spawner.</summary>
        public static void AddTeamHolder(GameObject obj, Unit unit, TeamHolder source)
        {
            var holder = obj.GetComponent<TeamHolder>() ?? obj.AddComponent<TeamHolder>();
            holder.spawner = unit ? unit.gameObject : source.spawner;
            holder.team = unit ? unit.Team : source.team;
        }

        /// <summary>The unit that owns what is under this transform's root: the root's unit, else its TeamHolder's spawner.</summary>
        public static void GetTeamRelevantComponents(Transform transform, out Unit unit, out TeamHolder teamHolder)
        {
            unit = transform.root.GetComponentInChildren<Unit>();
            teamHolder = transform.root.GetComponentInChildren<TeamHolder>();
            if (!unit && teamHolder && teamHolder.spawner) unit = teamHolder.spawner.GetComponentInChildren<Unit>();
        }
    }

    public class SinkOnDeath : MonoBehaviour
    {
        public float sinkSpeed = 0.5f;
        bool sinking;
        public void Sink() => sinking = true;
        void Update()
        {
            if (sinking) transform.position -= Vector3.up * sinkSpeed * Time.deltaTime;
        }
    }

    public class SetTeamColorOnStart : MonoBehaviour { }
    public class TeamColor : MonoBehaviour { }
    public class ArrowIdlePosition : MonoBehaviour { }
    public class IdleBowParticle : MonoBehaviour { }

    public class CodeAnimation : MonoBehaviour
    {
        public float animationSpeed = 1f;
        public bool playing;
        public void PlayIn() => playing = true;
    }
}

namespace Landfall.TABS.AI.Components.Modifiers
{
    public interface IMovementComponent { }
    [Serializable] public class KeepRangedDistance : IMovementComponent { }
}
