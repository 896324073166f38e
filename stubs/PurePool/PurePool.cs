// Stand-in for Umbrace PurePool (namespace Umbrace.Unity.PurePool): pools of GameObject copies of a source
// object, kept under a pool object; a released copy is deactivated and handed out again by the next Acquire.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Umbrace.Unity.PurePool
{
    public class GameObjectPoolSettings
    {
        public GameObject Source { get; set; }
        public int InitialSize { get; set; }
        public int MaximumSize { get; set; } = int.MaxValue;
        public bool InitialiseOnStart { get; set; }
        public bool DontDestroyOnLoad { get; set; }
    }

    public class GameObjectPool
    {
        readonly GameObjectPoolSettings settings;
        readonly Transform holder;
        readonly Stack<GameObject> available = new Stack<GameObject>();

        // Raised inside Acquire, after the object is active, before Acquire returns it.
        public UnityEvent<GameObject> ObjectAcquiredEvent { get; } = new UnityEvent<GameObject>();

        internal GameObjectPool(GameObjectPoolSettings settings, Transform holder)
        {
            this.settings = settings;
            this.holder = holder;
        }

        // Copies made ahead are made under the inactive pool object, so they wake only when acquired.
        internal void Fill(int count)
        {
            count = Mathf.Min(count, settings.MaximumSize);
            holder.gameObject.SetActive(false);
            for (int i = 0; i < count; i++)
            {
                GameObject go = Object.Instantiate(settings.Source, holder);
                go.SetActive(false);
                available.Push(go);
            }
            holder.gameObject.SetActive(true);
        }

        public GameObject Acquire()
        {
            GameObject go = Take();
            if (go == null) go = Object.Instantiate(settings.Source, holder);
            return Hand(go);
        }

        public GameObject Acquire(Vector3 position, Quaternion rotation)
        {
            GameObject go = Take();
            if (go == null) return Hand(Object.Instantiate(settings.Source, position, rotation, holder));
            go.transform.position = position;
            go.transform.rotation = rotation;
            return Hand(go);
        }

        GameObject Take()
        {
            while (available.Count > 0)
            {
                GameObject go = available.Pop();
                if (go) return go;
            }
            return null;
        }

        GameObject Hand(GameObject go)
        {
            go.SetActive(true);
            ObjectAcquiredEvent.Invoke(go);
            return go;
        }

        // Deactivates the object and keeps it for the next Acquire; past MaximumSize kept objects, it is destroyed.
        public void Release(GameObject go)
        {
            if (!go || available.Contains(go)) return;
            go.SetActive(false);
            if (available.Count >= settings.MaximumSize) { Object.Destroy(go); return; }
            if (holder) go.transform.SetParent(holder, true);
            available.Push(go);
        }
    }

    public class GameObjectPoolManager : MonoBehaviour
    {
        static GameObjectPoolManager instance;

        // The manager in the scene, or a new one.
        public static GameObjectPoolManager Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<GameObjectPoolManager>();
                if (instance == null) instance = new GameObject("GameObjectPoolManager").AddComponent<GameObjectPoolManager>();
                return instance;
            }
        }

        // A new pool whose objects live under a pool object named namePool, a child of parent (of the manager when
        // null). With settings.DontDestroyOnLoad the pool's root object is kept across scene loads. With initialise
        // and settings.InitialiseOnStart, InitialSize copies are made at once.
        public GameObjectPool CreatePool(GameObjectPoolSettings settings, GameObject parent, bool initialise = true, string namePool = null)
        {
            string name = string.IsNullOrEmpty(namePool) ? (settings.Source != null ? settings.Source.name : "GameObject") + " Pool" : namePool;
            var holder = new GameObject(name);
            holder.transform.SetParent(parent != null ? parent.transform : transform, false);
            if (settings.DontDestroyOnLoad) DontDestroyOnLoad(holder);
            var pool = new GameObjectPool(settings, holder.transform);
            if (initialise && settings.InitialiseOnStart) pool.Fill(settings.InitialSize);
            return pool;
        }
    }
}

namespace Umbrace.Unity.MonoUtilities
{
    // Stand-in for the namespace of Umbrace's MonoBehaviour helpers, which the game imports and does not use.
    internal static class NamespaceMarker { }
}
