using System;
using UnityEngine;



//////////////////////
///
///  The manager for quad (2d triangle) rendering!!
///	 Can handle both color and texture rendering
///  
///	Render into a 1200x720 resolution coordinate. Please refer to the UnityQuad for detail!!
///
//////////////////////



[Serializable]
public class DrawPoint
{
	public Vector2 mPointLT;
	public Vector2 mPointRB;
	
	public DrawPoint(Vector2 pointLT, Vector2 pointRB)
	{
        mPointLT = pointLT;
		mPointRB = pointRB;
	}
}

[Serializable]
public class UnityDrawManager : Singleton<UnityDrawManager>
{	
	private int mScreenWidth = 0;
	private int mScreenHeight = 0;
	private Matrix4x4 mScaleMat;

	public virtual void  UnityDraw2DManager()
	{		
		MakeScaleMatrix();
	}

	
	/// <summary>
	/// Returns true only when a non-1200x720 screen needs the scale matrix loaded into
	/// GL.modelview; the matrix is rebuilt only after a resolution change.
	/// </summary>
	public virtual bool SetupScaleMatrix()
	{
		// Only scale when the resolution differs from 1200 x 720
		if (Screen.width != 1200 || Screen.height != 720)
		{
			// Only update the matrix when needed
			if (Screen.width != mScreenWidth || Screen.height != mScreenHeight)
				MakeScaleMatrix();
			
			GL.modelview = mScaleMat;
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Maps a screen point back into 1200x720 space, for example x 960 on a 1920-wide screen gives
	/// 960 / 1.6 = 600. A zero scale leaves that axis unchanged.
	/// </summary>
	public virtual Vector2 SetupScaleVector2(Vector2 point)
	{
		if (mScaleMat[0, 0] != 0)
			point.x = point.x / mScaleMat[0, 0];
		
		if (mScaleMat[1, 1] != 0)
			point.y = point.y / mScaleMat[1, 1];
		
		return point;
	}	
	
	
	/// <summary>
	/// Scale factors relative to 1200x720, for example 1920x1080 gives 1.6 and 1.5.
	/// </summary>
	private void  MakeScaleMatrix()
	{
		mScreenWidth = Screen.width;
		mScreenHeight = Screen.height;
		
		// Make a standard matrix
		mScaleMat = Matrix4x4.Scale(new Vector3((float)mScreenWidth / 1200, (float)mScreenHeight / 720, 1.0f));
	}

	public virtual void Main(){}
}
