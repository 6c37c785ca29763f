// Stand-in for the engine's Bounds: an axis-aligned box in world space (a collider's bounds).
namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        // For the engine's colliders: the box around center, size across.
        internal Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        // Points on the faces count as inside.
        public bool Contains(Vector3 point)
        {
            return point.x >= m_Center.x - m_Extents.x && point.x <= m_Center.x + m_Extents.x
                && point.y >= m_Center.y - m_Extents.y && point.y <= m_Center.y + m_Extents.y
                && point.z >= m_Center.z - m_Extents.z && point.z <= m_Center.z + m_Extents.z;
        }
    }
}
