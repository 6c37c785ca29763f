// Stands in for the engine's TextAsset: a text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string mText;
        private readonly byte[] mBytes;

        internal TextAsset(string name, string text, byte[] bytes)
        {
            this.name = name;
            mText = text;
            mBytes = bytes;
        }

        public string text { get { return mText; } }

        public override string ToString() { return mText; }
    }
}
