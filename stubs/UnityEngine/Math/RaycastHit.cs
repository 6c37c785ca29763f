// Stand-in for the engine's RaycastHit: what a physics cast hit, filled by Physics.Raycast.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }
}
