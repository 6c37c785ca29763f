// Stands in for the engine's Material: a shader and its named colours, floats and textures,
// kept so that they read back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>
        /// Properties never set read back as zero, clear, null, a zero offset or a unit scale in
        /// this stub, whatever the shader declares; in Unity a new material starts with its
        /// shader's declared default values.
        /// </summary>
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            CopyFrom(source);
        }

        // The old form: a material from shader source text.
        public Material(string contents)
        {
            shader = new Shader(contents);
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { Vector2 v; return mOffsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero; }
            set { mOffsets["_MainTex"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get { Vector2 v; return mScales.TryGetValue("_MainTex", out v) ? v : Vector2.one; }
            set { mScales["_MainTex"] = value; }
        }

        // Every property a shader might have is there.
        public bool HasProperty(string propertyName) { return true; }

        public void SetColor(string propertyName, Color color) { mColors[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            Color c;
            return mColors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value) { mFloats[propertyName] = value; }
        public float GetFloat(string propertyName)
        {
            float f;
            return mFloats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetTexture(string propertyName, Texture texture) { mTextures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return mTextures.TryGetValue(propertyName, out t) ? t : null;
        }

        // Nothing to draw with: the pass is always there.
        public bool SetPass(int pass) { return true; }

        private void CopyFrom(Material source)
        {
            mColors = new Dictionary<string, Color>(source.mColors);
            mFloats = new Dictionary<string, float>(source.mFloats);
            mTextures = new Dictionary<string, Texture>(source.mTextures);
            mOffsets = new Dictionary<string, Vector2>(source.mOffsets);
            mScales = new Dictionary<string, Vector2>(source.mScales);
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.CopyFrom(this);
            return copy;
        }
    }
}
