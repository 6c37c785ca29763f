// Stands in for the engine's TextAsset: a text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string mText;

        internal TextAsset(string name, string text)
        {
            this.name = name;
            mText = text;
        }

        public string text { get { return mText; } }

        public override string ToString() { return mText; }
    }
}
