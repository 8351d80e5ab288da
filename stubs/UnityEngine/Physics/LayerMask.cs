// Stand-in for the Unity engine: LayerMask and the layer names (Unity's built-ins plus the project's user layers).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly string[] layers = Fill();

        static string[] Fill() { var a = new string[32]; names.CopyTo(a, 0); return a; }

        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        // The scene declares its user layers: the first name is layer 8, the next 9, and so on.
        public static void SetUserLayers(params string[] namesFromLayer8)
        {
            for (int i = 8; i < 32; i++) layers[i] = i - 8 < namesFromLayer8.Length ? namesFromLayer8[i - 8] : null;
        }

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layers[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
