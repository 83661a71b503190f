// Stand-in for the game's assembly: items, spells and their parts (weapons, projectiles,
// abilities, explosions, effects, events), the content database and the game's services.
// Written from the plug-in's callers and the example's host part; not the game's code.
using System;
using System.Collections.Generic;
using Landfall.TABS;
using Landfall.TABS.AI.Components.Modifiers;
using Landfall.TABS.Workshop;
using UnityEngine;
using UnityEngine.Events;

namespace Landfall.TABS
{
    public class CharacterItem : MonoBehaviour
    {
        public enum TagType { None, Category }
        [Serializable] public class Tag { public TagType tagType; public string value; }
        public List<Tag> tags = new List<Tag>();
    }

    public class WeaponItem : CharacterItem { }
    public class PropItem : CharacterItem { }

    public class Explosion : MonoBehaviour { }

    public class PlaySoundEffect : MonoBehaviour
    {
        public string soundRef = "";
        public float volume = 1f;
        public void Go() => ServiceLocator.GetService<SoundPlayer>()?.PlaySoundEffect(soundRef, volume, transform.position, SoundEffectVariations.MaterialType.Default, null, 1f);
        /// <summary>The stand-in has no sound bank to check the reference against.</summary>
        public void Validate() { }
    }

    public class UnitEffectBase : MonoBehaviour
    {
        public int pings;
        public virtual void Ping() => pings++;
        public virtual void DoEffect() { }
    }

    [Serializable]
    public struct DatabaseID
    {
        public int modID, id;
        public DatabaseID(int id) : this(-1, id) { }
        public DatabaseID(int modID, int id) { this.modID = modID; this.id = id; }
    }

    [Serializable]
    public class DatabaseEntity
    {
        public DatabaseID GUID;
        public string Name;
        public Sprite SpriteIcon;
    }

    public class UnitBlueprint : ScriptableObject
    {
        [SerializeField] DatabaseEntity m_entity = new DatabaseEntity();
        public DatabaseEntity Entity => m_entity;
        public GameObject[] m_props;
        public GameObject RightWeapon;
        public List<IMovementComponent> MovementComponents = new List<IMovementComponent>();
        /// <summary>The stand-in blueprint has nothing to rebuild after an edit.</summary>
        public void Validate() { }
    }

    public class Faction : ScriptableObject
    {
        public UnitBlueprint[] Units;
        public Color m_FactionColor;
        public int index;
        [SerializeField] bool m_isSecret, m_lockSecrets;
    }

    public static class SoundEffectVariations
    {
        public enum MaterialType { Default }
    }

    /// <summary>Finds the game's services; the game registers them as it starts.</summary>
    public class ServiceLocator : MonoBehaviour
    {
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public static void AddService<T>(T service) => services[typeof(T)] = service;
        public static T GetService<T>() => services.TryGetValue(typeof(T), out var s) ? (T)s : default;
        public static void ClearServices() => services.Clear();
    }

    public interface ISaveLoaderService { }

    public class CustomContentLoaderModIO
    {
        /// <summary>What each QuickRefresh was asked to refresh, in order.</summary>
        public readonly List<WorkshopContentType> refreshed = new List<WorkshopContentType>();
        public void QuickRefresh(WorkshopContentType contentTypes) => refreshed.Add(contentTypes);
    }

    public class SoundPlayer
    {
        public void PlaySoundEffect(string name, float volume, Vector3 position, SoundEffectVariations.MaterialType material, Transform parent, float pitch)
            => Debug.Log($"sound {name} at {position} (volume {volume}, pitch {pitch})");
    }

    public class ParticlePlayer
    {
        public void PlayEffect(int id, Vector3 position, Vector3 direction) => Debug.Log($"particle {id} at {position}");
    }

    public class ProjectilesSpawnManager
    {
        public GameObject SpawnProjectile(GameObject prefab, Vector3 position, Quaternion rotation) => UnityEngine.Object.Instantiate(prefab, position, rotation);
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class SpecialAbility : CharacterItem { }
}

namespace Landfall.TABS.Workshop
{
    [Flags] public enum WorkshopContentType { Mods = 1, Factions = 2, Units = 4 }
}

namespace TFBGames
{
    public class Projectile : MonoBehaviour
    {
        public float speed;
        void Update() => transform.position += transform.forward * speed * Time.deltaTime;
    }
}

namespace DM
{
    public class ContentDatabase
    {
        static ContentDatabase instance;
        readonly List<UnitBlueprint> userUnitBlueprints = new List<UnitBlueprint>();
        public LandfallContentDatabase LandfallContentDatabase { get; } = new LandfallContentDatabase();

        /// <summary>The game's database, holding its base units.</summary>
        public ContentDatabase(params UnitBlueprint[] baseUnits)
        {
            instance = this;
            foreach (var unit in baseUnits) LandfallContentDatabase.m_unitBlueprints.Add(unit.Entity.GUID, unit);
        }

        public static ContentDatabase Instance() => instance;
        public IReadOnlyList<UnitBlueprint> UserUnitBlueprints => userUnitBlueprints;
        public void AddUserUnitBlueprint(UnitBlueprint unit) => userUnitBlueprints.Add(unit);
    }

    public class LandfallContentDatabase
    {
        internal Dictionary<DatabaseID, UnitBlueprint> m_unitBlueprints = new Dictionary<DatabaseID, UnitBlueprint>();
        internal Dictionary<DatabaseID, GameObject> m_weapons = new Dictionary<DatabaseID, GameObject>(),
            m_projectiles = new Dictionary<DatabaseID, GameObject>(), m_combatMoves = new Dictionary<DatabaseID, GameObject>(),
            m_characterProps = new Dictionary<DatabaseID, GameObject>(), m_unitBases = new Dictionary<DatabaseID, GameObject>();
        internal Dictionary<DatabaseID, Faction> m_factions = new Dictionary<DatabaseID, Faction>();
    }
}

public class Weapon : MonoBehaviour
{
    public Rigidbody rigidbody;
}

public class MeleeWeapon : Weapon
{
    /// <summary>The stand-in weapon has no derived values to rebuild.</summary>
    public void Validate() { }
}

public class RangeWeapon : Weapon
{
    public GameObject ObjectToSpawn;
    /// <summary>Warns of a ranged weapon with nothing to fire.</summary>
    public void Validate()
    {
        if (!ObjectToSpawn) Debug.LogWarning(name + " has no projectile to spawn");
    }
}

public class HoldingHandler : MonoBehaviour
{
    public enum HandType { Left, Right }
}

public class DodgeMove : MonoBehaviour { }
public class DamageOverTimeEffect : UnitEffectBase { }

public class AddObjectEffect : MonoBehaviour { public UnitEffectBase EffectPrefab; }
public class ProjectileHitAddEffectWithSize : MonoBehaviour { public UnitEffectBase EffectPrefab; }

[Serializable] public class ObjectToSpawn { public GameObject objectToSpawn; }
public class ProjectileHit : MonoBehaviour { public ObjectToSpawn[] objectsToSpawn = new ObjectToSpawn[0]; }

public class SpawnObject : MonoBehaviour { public GameObject objectToSpawn; }

public class SpellTarget : MonoBehaviour
{
    public Rigidbody rig;
    /// <summary>Aims the spell from where it was spawned at the target rig.</summary>
    public void DoEffect(Vector3 spawnPosition, Vector3 targetPosition, Rigidbody targetRig)
    {
        rig = targetRig;
        if (targetPosition != spawnPosition) transform.rotation = Quaternion.LookRotation(targetPosition - spawnPosition);
    }
}

/// <summary>Fires delayedEvent delay seconds after Go.</summary>
public class DelayEvent : MonoBehaviour
{
    public float delay;
    public UnityEvent delayedEvent = new UnityEvent();

    public void Go() => StartCoroutine(Fire());

    System.Collections.IEnumerator Fire()
    {
        yield return new WaitForSeconds(delay);
        delayedEvent.Invoke();
    }
}

[Serializable] public class ConditionalEventInstance { public UnityEvent turnOnEvent = new UnityEvent(); }
public class ConditionalEvent : MonoBehaviour { public ConditionalEventInstance[] events = new ConditionalEventInstance[0]; }
public class Cooldown : MonoBehaviour { public UnityEvent unityEvent = new UnityEvent(); }
