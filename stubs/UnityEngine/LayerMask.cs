// Stand-in for the engine (Unity), not the engine itself; see README.
using System;

namespace UnityEngine
{
    public static class LayerMask
    {
        // The project's layer table: the engine's built-in layers and the user layer PathLocker.
        private static readonly string[] _layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "PathLocker" };

        public static int NameToLayer(string layerName) => Array.IndexOf(_layers, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
                if (NameToLayer(layerName) >= 0)
                    mask |= 1 << NameToLayer(layerName);
            return mask;
        }
    }
}
