// Stand-in for the engine's LayerMask: the project's layer names and their indices.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers, then the game's own layer that the scripts name.
        static readonly string[] sLayerNames = new string[]
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "PhsTrigger",
        };

        // -1 for a name that is not a layer.
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < sLayerNames.Length; i++)
            {
                if (sLayerNames[i] != null && sLayerNames[i] == layerName) return i;
            }
            return -1;
        }
    }
}
