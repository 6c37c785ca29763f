/*
 * Lazily creates one shared factory instance and builds a new XMObject of the concrete subclass
 * that matches a requested type.
 */
using System;
using UnityEngine;

//class XMObjectFactory


[System.Serializable]
public class XMObjectFactory
{
	static XMObjectFactory mInstance_ = null;
	
	public XMObjectFactory()
	{
		
	}
	
	public static XMObjectFactory Instance()
	{
		// The first call creates the instance, and later calls return that same object until
		// DeleteInstance clears it.
		if ( mInstance_ == null ) mInstance_ = new XMObjectFactory();
		return mInstance_;
	}
	
	public static void DeleteInstance()
	{
		if ( mInstance_ != null ) mInstance_ = null;
	}

	public static bool IsLoadInstance()
	{
		return ( mInstance_ != null );
	}

	public static XMObject CreateXMObject( XMObject.EType type )
	{
		switch ( type )
		{
			case XMObject.EType.Text:
				return new XMObject_Text();
		
			case XMObject.EType.Image:
				return new XMObject_Image();

			case XMObject.EType.TextBtn:
				return new XMObject_TextBtn();

			// Any other type, including an enum value added later, logs an error and returns null,
			// so callers must check the result.
			default:
				DebugLog.Error( "Can not create XMObject:"+type );
				return null;
		}
	}

    public virtual void Main()
    {

    }


}
