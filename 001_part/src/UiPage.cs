using UnityEngine;

[System.Serializable]
public class UiPageResolution
{
	public UiPageAlign_Horizontal	_AlignHorizontal;
	public UiPageAlign_Vertical		_AlignVertical;
	public UiPageSize_Horizontal	_SizeHorizontal;
	public UiPageSize_Vertical		_SizeVertical;

	public UiPageResolution()
	{
		_AlignHorizontal = UiPageAlign_Horizontal.Left;
		_AlignVertical = UiPageAlign_Vertical.Top;
		_SizeHorizontal = UiPageSize_Horizontal.None;
		_SizeVertical = UiPageSize_Vertical.None;
	}

	public UiPageResolution( UiPageResolution other ) 
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}

[System.Serializable]
public class UiPageProperty
{
	public float				_Alpha;
	public UiScale				_Scale;
	public bool					_ScaleWithResolution;
	public bool					_AutoClose;
	public bool					_IsAlwaysOnTop;
	public bool					_MainPage;
	public UiPageResolution		_ResolutionSetting;
	
	public UiPageProperty()
	{
		_Alpha				= 1.0f;
		// The default scale is zero on both axes, not one.
		_Scale				= new UiScale( 0f, 0f );
		_ScaleWithResolution = false;
		_AutoClose = false;
		_IsAlwaysOnTop = false;
		_MainPage = false;
		_ResolutionSetting = new UiPageResolution();			
	}
	
	public UiPageProperty( UiPageProperty other )
	{
		_Alpha				= other._Alpha;
		// A new UiScale is built from the other's scale rather than sharing the reference, so
		// later edits to this copy's scale do not reach the source.
		_Scale				= new UiScale( other._Scale );
		_ScaleWithResolution = other._ScaleWithResolution;
		_AutoClose = other._AutoClose;
		_IsAlwaysOnTop = other._IsAlwaysOnTop;
		_MainPage = other._MainPage;
		// The resolution setting is rebuilt the same way, so the two properties never share one
		// UiPageResolution instance.
		_ResolutionSetting = new UiPageResolution(other._ResolutionSetting);
	}	
}

[System.Serializable]
public class UiBackgroundSetting
{
	/// <summary>
	/// 배경 프리팹
	/// </summary>
	public UiBackgroundPrefab	_BackgroundPrefab;
	
	/// <summary>
	/// 배경화면으로 쓰일 텍스쳐
	/// </summary>
	public Texture2D			_BackgroundTexture;
	public TexDrawType			_BackgroundDrawType;
	/// <summary>
	/// The constructor leaves this field unset.
	/// </summary>
	public NineSlicing			_NineSlicing;
	
	public UiBackgroundSetting()
	{
		_BackgroundPrefab	= null;
		_BackgroundTexture	= null;
		_BackgroundDrawType	= TexDrawType.Normal;
	}
}
