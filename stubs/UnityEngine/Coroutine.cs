// Stands in for the engine's coroutine types: Coroutine (a running routine), YieldInstruction
// and the waits a routine yields (WaitForSeconds, WaitForEndOfFrame).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mDone;
        // What the routine last yielded and when, to know when it may go on.
        internal object mWait;
        internal int mYieldFrame;
        internal float mResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
