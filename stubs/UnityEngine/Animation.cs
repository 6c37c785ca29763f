// Stands in for the engine's Animation (with AnimationState) and ParticleEmitter components:
// switched on and off; no clips here, so nothing plays and nothing is emitted.
namespace UnityEngine
{
    public class AnimationState
    {
        public static implicit operator bool(AnimationState exists) { return (object)exists != null; }
    }

    public class Animation : Behaviour
    {
        // No clip of that name on this device.
        public AnimationState this[string name] { get { return null; } }

        public bool IsPlaying(string name) { return false; }
    }

    public class ParticleEmitter : Behaviour
    {
    }
}
