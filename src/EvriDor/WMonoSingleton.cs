/*
 * Generic singleton bases for MonoBehaviours. Instance creates the object lazily through
 * WSingletonCreator on first access, and OnDestroy clears the cached instance so the next access
 * creates a new one. Dispose tears the object down, immediately in unit-test mode and deferred
 * otherwise. The two attribute classes store a hierarchy path for singleton creation to use.
 */
using System;
using UnityEngine;

namespace EvriDor
{
    /// <summary>
    /// WMonoSingletonAttribute，使用此Attribute标记的类，可以进行自动创建（两种方式：1.在Resources下，路径可以指定也可以不指定；2.在Scene下，只能手动拖放到Scene中）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WMonoSingletonPath : Attribute
    {
        string mPathInHierarchy;

        public WMonoSingletonPath(string pathInHierarchy)
        {
            // The path is fixed at construction; the attribute offers only a getter for it.
            mPathInHierarchy = pathInHierarchy;
        }

        public string PathInHierarchy
        {
            get { return mPathInHierarchy; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class WMonoSingletonAttribute : WMonoSingletonPath
    {
        /// <summary>
        /// Adds nothing to WMonoSingletonPath; it only lets the same path be given under a second
        /// attribute name.
        /// </summary>
        public WMonoSingletonAttribute(string pathInHierarchy) : base(pathInHierarchy) { }
    }

    public abstract class WMonoSingleton<T> : MonoBehaviour, YTDD_ISingleton where T : WMonoSingleton<T>
    {
        /// <summary>
        /// Each closed generic type has its own static field, so every T keeps a separate instance.
        /// </summary>
        protected static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // Creation happens only on the first access, or again after OnDestroy or
                    // Dispose has cleared the field.
                    mInstance = WSingletonCreator.CreateMonoSingleton<T>();
                }
                return mInstance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }

        public virtual void Dispose()
        {
            if (WSingletonCreator.IsUnitTestMode)
            {
                Transform currentNode = transform;
                while (currentNode != null)
                {
                    // The parent is read before destruction because the current node is gone once
                    // DestroyImmediate returns. The loop destroys this object and then every
                    // ancestor in turn.
                    Transform parent = currentNode.parent;
                    DestroyImmediate(currentNode.gameObject);
                    currentNode = parent;
                }

                // Cleared here explicitly because DestroyImmediate removes the object right away
                // in test mode.
                mInstance = null;
            }
            else
            {
                // Destroy is deferred to the end of the frame; OnDestroy then clears mInstance.
                Destroy(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            mInstance = null;
        }
    }

    /// <summary>
    /// Works the same way as WMonoSingleton, but is not abstract.
    /// </summary>
    public class WSingleton<T> : MonoBehaviour, YTDD_ISingleton where T : WSingleton<T>
    {
        protected static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = WSingletonCreator.CreateMonoSingleton<T>();
                }
                return mInstance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }

        public virtual void Dispose()
        {
            if (WSingletonCreator.IsUnitTestMode)
            {
                Transform currentNode = transform;
                while (currentNode != null)
                {
                    Transform parent = currentNode.parent;
                    DestroyImmediate(currentNode.gameObject);
                    currentNode = parent;
                }

                // Cleared here explicitly because DestroyImmediate removes the object right away
                // in test mode.
                mInstance = null;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            // Clearing the cache lets the next Instance access create a new object.
            mInstance = null;
        }
    }
}
