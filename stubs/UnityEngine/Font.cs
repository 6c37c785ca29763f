// Stands in for the engine's Font: a named font asset; text sizes come from GUIStyle's model.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
