/*
 * Keeps inactive GameObjects in per-name lists so callers can reuse them instead of instantiating
 * each time. GetObj hands out the first recycled instance for a name, or else clones a template
 * loaded once through the resources manager and cached. RecycleObj deactivates an object, parents
 * it under the ObjectPool holder and files it under its name.
 */
using System.Collections.Generic;
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Pool {
    public class YTDD_WObjectPool : WSingleton<YTDD_WObjectPool> {
        private YTDD_WObjectPool() {
            pool = new Dictionary<string, List<GameObject>>();
            prefabs = new Dictionary<string, GameObject>();
        }

        /// <summary>
        /// Keyed by object name. Each list holds deactivated instances waiting for reuse, and a key
        /// can stay mapped to an empty list once all its instances are taken.
        /// </summary>
        private Dictionary<string, List<GameObject>> pool;
        /// <summary>
        /// Template cache, so each name is loaded through the resources manager at most once.
        /// </summary>
        private Dictionary<string, GameObject> prefabs;

        public GameObject ObjectPool { get; set; }

        private void Start() {
            // Created in Start, so RecycleObj depends on Start having run before the first
            // recycle.
            ObjectPool = new GameObject();
            ObjectPool.name = "ObjectPool";
        }

        public GameObject GetObj(string objName) {
            GameObject obj = null;
            // #2 Reuse obj
            if (pool.ContainsKey(objName) && pool[objName].Count > 0) {
                obj = pool[objName][0];
                obj.SetActive(true);
                pool[objName].Remove(obj);
                return obj;
            }
            GameObject prefab = null;
            if (prefabs.ContainsKey(objName)) {
                prefab = prefabs[objName];
            } else {
                prefab = YTDD_ResourcesManager.Instance.CreateGameObject(objName);
                prefabs.Add(objName, prefab);
            }
            obj = GameObject.Instantiate(prefab);
            // Instantiate would give the clone a "(Clone)" suffix. Renaming it to objName lets
            // RecycleObj file it back under the same key.
            obj.name = objName;
            return obj;
        }

        public void RecycleObj(GameObject obj) {
            obj.transform.SetParent(ObjectPool.transform);
            obj.SetActive(false);
            if (pool.ContainsKey(obj.name)) {
                pool[obj.name].Add(obj);
            } else
                pool.Add(obj.name, new List<GameObject>() { obj });
        }


        /// <summary>
        /// Same cache lookup as GetObj, but returns the template itself without instantiating it.
        /// </summary>
        public GameObject GetPrefab(string objName) {
            GameObject prefab = null;
            if (prefabs.ContainsKey(objName)) {
                prefab = prefabs[objName];
            } else {
                prefab = YTDD_ResourcesManager.Instance.CreateGameObject(objName);
                prefabs.Add(objName, prefab);
            }
            return prefab;
        }
    }
}
