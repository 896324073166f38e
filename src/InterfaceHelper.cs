/*
 * Finds MonoBehaviours that implement a given interface. There are two routes. One scans every
 * MonoBehaviour and tests it with is. The other uses GetInterfaceTypes, which reflects over all
 * loaded assemblies to list the Component types implementing the interface, and then queries Unity
 * once per type. The type lists are cached per interface in mInterfaceTypes, so the assembly scan
 * runs only once for each interface.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class InterfaceHelper
{
    /// <summary>
    /// Maps an interface to every type assignable to it except itself, including derived interfaces
    /// and abstract classes. Each entry is filled once and never refreshed.
    /// </summary>
    private static Dictionary<Type, Type[]> mInterfaceTypes;

    static InterfaceHelper()
    {
        mInterfaceTypes = new Dictionary<Type, Type[]>();
    }

    public static T[] GetComponents<T>()
    {
        var interfaceComponents = new List<T>();
        // FindObjectsOfType returns only active loaded objects, so components on inactive objects
        // are missed.
        var components = GameObject.FindObjectsOfType(typeof(MonoBehaviour));
        for (int i = 0; i < components.Length; i++)
        {
            if (components[i] is T)
            {
                // The detour through object is needed because an unconstrained T cannot be cast
                // directly from a Unity Object.
                var component = (T)(object)components[i];
                interfaceComponents.Add(component);
            }
        }
        return interfaceComponents.ToArray();
    }

    public static T[] GetComponents<T>(GameObject rGameObject)
    {
        var interfaceComponents = new List<T>();

        var components = rGameObject.GetComponents(typeof(MonoBehaviour));
        for (int i = 0; i < components.Length; i++)
        {
            if (components[i] is T)
            {
                var component = (T)(object)components[i];
                interfaceComponents.Add(component);
            }
        }
        return interfaceComponents.ToArray();
    }

    public static T GetComponent<T>(GameObject rGameObject)
    {
        // Unity's overloaded equality also treats a destroyed object as null here.
        if (rGameObject == null)
        {
            return default(T);
        }

        var types = GetInterfaceTypes(typeof(T));
        if (types == null || types.Length == 0)
        {
            return default(T);
        }

        for (int i = 0; i < types.Length; i++)
        {
            var type = types[i];
            // Implementers that are not Components, such as plain classes or derived interfaces,
            // are skipped. The first attached match, in assembly order, wins.
            if (type.IsSubclassOf(typeof(Component)))
            {
                var component = rGameObject.GetComponent(type);
                if (component != null)
                {
                    return (T)(object)component;
                }
            }
        }
        return default(T);
    }

    public static T[] FindComponentsOfType<T>()
    {
        var types = GetInterfaceTypes(typeof(T));
        if (types == null || types.Length == 0)
        {
            // Returns null rather than an empty array when T is not an interface or nothing
            // implements it, so callers must check for null.
            return null;
        }
        var interfaceComponents = new List<T>();
        for (int i = 0; i < types.Length; i++)
        {
            var type = types[i];
            if (type.IsSubclassOf(typeof(Component)))
            {
                interfaceComponents.AddRange(GameObject.FindObjectsOfType(type).Cast<T>());
            }
        }
        // Distinct removes repeats when both a base class and its subclass implement T. For
        // example, an object of subclass B is returned once by the query for B and again by the
        // query for its base A.
        return interfaceComponents.Distinct().ToArray();
    }


    public static Type[] GetInterfaceTypes(Type rInterface)
    {
        if (!rInterface.IsInterface)
        {
            return null;
        }

        if (!mInterfaceTypes.ContainsKey(rInterface))
        {
            var allAssemblies = GetAssemblies();
            if (allAssemblies != null && allAssemblies.Length > 0)
            {
                var findTypes = new List<Type>();
                for (int i = 0; i < allAssemblies.Length; i++)
                {
                    try
                    {
                        // GetTypes can throw for an assembly whose types fail to load; the empty
                        // catch then skips that whole assembly.
                        var types = allAssemblies[i].GetTypes();
                        if (types != null && types.Length > 0)
                        {
                            for (int j = 0; j < types.Length; j++)
                            {
                                if (rInterface.IsAssignableFrom(types[j]))
                                {
                                    if (types[j] != rInterface)
                                    {
                                        findTypes.Add(types[j]);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                mInterfaceTypes.Add(rInterface, findTypes.ToArray());
            }
        }

        return mInterfaceTypes[rInterface];
    }

    public static Assembly[] GetAssemblies()
    {
        return AppDomain.CurrentDomain.GetAssemblies();
    }
}
