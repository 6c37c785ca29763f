// Stands in for the engine's Animation and ParticleEmitter components: switched on and off,
// nothing played or emitted.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
    }

    public class ParticleEmitter : Behaviour
    {
    }
}
