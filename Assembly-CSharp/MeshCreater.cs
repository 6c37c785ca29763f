/*
 * Builds a new two-triangle quad mesh on every call, spanning -1 to 1 on X and Z at height 0.01,
 * with normals and bounds recalculated from its triangles.
 */
using UnityEngine;

[System.Serializable]
public class MeshCreater {
    public static Mesh CreatePlane() {
        Mesh tMesh = null;
        if (!tMesh) 
        {
            tMesh = new Mesh();
            tMesh.name = "Plane";
    
        }
 
        tMesh.Clear();
        tMesh.vertices = new Vector3[] {
            new Vector3(-1, 0.01f,	-1),
            new Vector3(1, 0.01f,	-1),
            new Vector3(1, 0.01f,	1),
            new Vector3(-1, 0.01f,	1)
        };

        // U follows Z and V follows X, so vertex 1 at (1, -1) maps to (0, 1).
        tMesh.uv = new Vector2[] {
            new Vector2(0, 0),
            new Vector2(0, 1),
            new Vector2(1, 1),
            new Vector2(1, 0)
        };  
  
        tMesh.triangles = new int[] {
            3, 2, 0,
            2, 1, 0
        };

        tMesh.RecalculateNormals(); 
        tMesh.RecalculateBounds();
        tMesh.Optimize();  
        return tMesh; 
    }
}
