// Stand-in for FMOD for Unity (namespace FMODUnity): RuntimeManager keeps the event instances it creates until
// they are released and stopped, one bus a path, one VCA a path, and the global pause. Cleared when the
// engine is reset.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        internal static readonly List<EventInstance> Instances = new List<EventInstance>();
        static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>();
        static readonly Dictionary<string, VCA> vcas = new Dictionary<string, VCA>();

        internal static bool AllPaused { get; private set; }

        static RuntimeManager()
        {
            Engine.Resets += () => { Instances.Clear(); buses.Clear(); vcas.Clear(); AllPaused = false; };
        }

        public static EventInstance CreateInstance(string path)
        {
            var instance = new EventInstance(new EventDescription(path));
            Instances.Add(instance);
            return instance;
        }

        // A one-shot starts at once and is released, so nothing keeps a handle on it.
        public static void PlayOneShot(string path, Vector3 position)
        {
            EventInstance instance = CreateInstance(path);
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(position));
            instance.start();
            instance.release();
        }

        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
            EventInstance instance = CreateInstance(path);
            AttachInstanceToGameObject(instance, gameObject.transform, gameObject.GetComponent<Rigidbody>());
            instance.start();
            instance.release();
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody rigidbody)
        {
            instance.AttachedTo = transform;
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(transform.position));
        }

        public static void PauseAllEvents(bool paused) { AllPaused = paused; }

        public static Bus GetBus(string path)
        {
            Bus bus;
            if (!buses.TryGetValue(path, out bus)) buses[path] = bus = new Bus();
            return bus;
        }

        public static VCA GetVCA(string path)
        {
            VCA vca;
            if (!vcas.TryGetValue(path, out vca)) vcas[path] = vca = new VCA();
            return vca;
        }
    }

    public static class RuntimeUtils
    {
        public static FMOD.ATTRIBUTES_3D To3DAttributes(Vector3 position)
        {
            return new FMOD.ATTRIBUTES_3D { position = position };
        }
    }
}
