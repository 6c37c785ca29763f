using System;

/// <summary>
/// Base of the UI components: the hooks a component answers through its life.
/// </summary>
[Serializable]
public class UIComponentBase
{
	protected virtual void OnInit()
	{
	}

	protected virtual void OnInitRes()
	{
	}

	protected virtual bool OnValid()
	{
		return true;
	}

	protected virtual void OnBeforeDestroy()
	{
	}

	public virtual void Main()
	{
	}
}
