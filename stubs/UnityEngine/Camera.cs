// Stands in for the engine's Camera: no pixels, but the projection math between the world and
// the screen (1200 x 720, or the target texture), perspective or orthographic. The main camera
// is the first enabled camera on an active object tagged "MainCamera".
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public class Camera : Behaviour
    {
        private float mAspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.mComponents)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled)
                            return cam;
                    }
                }
                return null;
            }
        }

        public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        // Width over height of the screen unless set.
        public float aspect
        {
            get { return mAspect > 0f ? mAspect : pixelWidth / pixelHeight; }
            set { mAspect = value; }
        }

        // Screen pixels from the bottom left; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfH = HalfHeightAt(local.z), halfW = halfH * aspect;
            if (halfH == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + 0.5f * local.x / halfW, 0.5f + 0.5f * local.y / halfH, local.z);
        }

        // Half the view's height at that distance.
        private float HalfHeightAt(float distance)
        {
            if (orthographic)
                return orthographicSize;
            return distance * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
        }

        // Nothing to draw into.
        public void Render()
        {
        }
    }
}
