// Stand-in for UnityEngine.LayerMask: a 32-bit layer mask and the layer-name table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }

        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        // Built-in names keep Unity's indices; any other name takes the lowest free index (up to 31)
        // the first time it is asked for and keeps it. -1 for an empty name or when all 32 are taken.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (layers)
            {
                int index;
                if (layers.TryGetValue(layerName, out index)) return index;
                var used = new HashSet<int>(layers.Values);
                for (index = 0; index < 32; index++)
                {
                    if (!used.Contains(index)) { layers[layerName] = index; return index; }
                }
                return -1;
            }
        }
    }
}
