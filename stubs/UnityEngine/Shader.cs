// Stands in for the engine's Shader: found by name (every name is there on this device, one
// object per name); nothing is drawn with it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        internal Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name)
        {
            Shader s;
            if (!sShaders.TryGetValue(name, out s) || !s)
            {
                s = new Shader(name);
                sShaders[name] = s;
            }
            return s;
        }
    }
}
