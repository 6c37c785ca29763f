// Stands in for the engine's GUIUtility: turning the GUI around a point.
namespace UnityEngine
{
    public static class GUIUtility
    {
        // As the engine: the pivot, taken inside the current groups, turns everything drawn after.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 p = new Vector3(pivotPoint.x + GUI.GroupOffset.x, pivotPoint.y + GUI.GroupOffset.y, 0f);
            Matrix4x4 turn = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), new Vector3(1f, 1f, 1f))
                * Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
            GUI.matrix = turn * GUI.matrix;
        }
    }
}
