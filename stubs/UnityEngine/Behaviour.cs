// Stands in for the engine's Behaviour: a component that can be switched on and off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                PlayerLoop.OnEnabledChanged(this);
            }
        }

        // For Instantiate: the copy takes the original's state before it wakes.
        internal void SetEnabledQuietly(bool value) { mEnabled = value; }
    }
}
