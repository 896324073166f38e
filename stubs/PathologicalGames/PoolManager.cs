// Stand-in for PathologicalGames PoolManager: SpawnPools registered by name; a pool spawns copies of prefabs
// (registered by name in prefabs, or handed over directly), hands a despawned copy out again before making a new
// one, and tells the copy's behaviours OnSpawned / OnDespawned. A copy that other code destroyed is forgotten.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        // The name the pool is registered under: the GameObject's name when it woke.
        string poolName;
        // The prefabs of this pool by name: what Spawn(name, ...) spawns.
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        readonly Dictionary<Transform, List<Transform>> spawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        void Awake()
        {
            poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity, null); }
        public Transform Spawn(string prefabName, Transform parent) { return Spawn(prefabs[prefabName], parent.position, parent.rotation, parent); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(prefabs[prefabName], pos, rot, null); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;
            List<Transform> free = List(despawned, prefab);
            free.RemoveAll(t => t == null);
            Transform instance;
            if (free.Count > 0)
            {
                instance = free[0];
                free.RemoveAt(0);
                instance.position = pos;
                instance.rotation = rot;
                instance.SetParent(parent != null ? parent : transform, true);
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = Instantiate(prefab, pos, rot);
                instance.name = prefab.name;
                instance.SetParent(parent != null ? parent : transform, true);
                prefabOf[instance] = prefab;
            }
            List(spawned, prefab).Add(instance);
            instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance) { Despawn(instance, transform); }

        public void Despawn(Transform instance, Transform parent)
        {
            Transform prefab;
            if (!prefabOf.TryGetValue(instance, out prefab) || !List(spawned, prefab).Remove(instance))
            {
                Debug.LogWarning(poolName + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, true);
            List(despawned, prefab).Add(instance);
        }

        static List<Transform> List(Dictionary<Transform, List<Transform>> lists, Transform prefab)
        {
            List<Transform> list;
            if (!lists.TryGetValue(prefab, out list)) lists[prefab] = list = new List<Transform>();
            return list;
        }
    }
}
