// Stands in for the engine's renderers (Renderer, MeshRenderer, LineRenderer, MeshFilter):
// materials and switches kept, nothing drawn. Reading material gives this renderer its own
// copy of the shared material, as in the engine.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mShared = new Material[0];
        private bool mOwnsMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return mShared.Length > 0 ? mShared[0] : null; }
            set
            {
                mShared = new Material[] { value };
                mOwnsMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (!mOwnsMaterial && mShared.Length > 0 && mShared[0] != null)
                {
                    mShared[0] = new Material(mShared[0]);
                    mOwnsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                mOwnsMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
