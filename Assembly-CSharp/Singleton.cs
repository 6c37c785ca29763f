/// <summary>
/// Base of the plain (non-MonoBehaviour) managers: the one instance is made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T mInstance_;

	public static T Instance()
	{
		if (mInstance_ == null)
		{
			mInstance_ = new T();
		}
		return mInstance_;
	}

	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}
}
