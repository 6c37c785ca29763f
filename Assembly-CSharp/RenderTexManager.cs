/*
 * Hands out RenderTexObjects under ids counted up from 1 and keeps each in a table until
 * DeleteRenderTexObject destroys it and drops it; deleting an id that is not held does nothing.
 */
using System.Collections.Generic;

/// <summary>
/// Makes and frees the render-texture cameras of the menus' previews.
/// </summary>
public class RenderTexManager : Singleton<RenderTexManager>
{
	private Dictionary<int, RenderTexObject>	mObjects = new Dictionary<int, RenderTexObject>();
	private int									mNextID = 1;

	public virtual RenderTexObject CreateRenderTexObject(int width, int height, int depth)
	{
		// Post-increment: the constructor receives 1 for the first object, then 2, and so on, and
		// a number is never given out again, even after a delete.
		RenderTexObject obj = new RenderTexObject(mNextID++, width, height, depth);
		mObjects.Add(obj.GetID(), obj);
		return obj;
	}

	public virtual void DeleteRenderTexObject(int id)
	{
		RenderTexObject obj;
		if (mObjects.TryGetValue(id, out obj))
		{
			obj.Destroy();
			mObjects.Remove(id);
		}
	}
}
