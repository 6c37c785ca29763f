// Stands in for the engine's AsyncOperation: work that here is always already done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}
