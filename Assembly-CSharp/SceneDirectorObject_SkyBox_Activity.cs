/*
 * A skybox effect that animates over time. At scene init it loads the material, installs it as
 * RenderSettings.skybox and applies the start values. Each LateUpdate then interpolates the
 * material's _Tint colour and _Blend float from the start values to the end values, measured from
 * StartTime over AllTimes seconds.
 */
using UnityEngine;

[System.Serializable]
public class SceneDirectorObject_SkyBox_Activity : SceneDirectorObject 
{
	public string mSkyPath;
	public Color mTintColor;
	public Color mEndTintColor;
	
	public float mStartTime = 0;
	public float mAllTimes = 0;
	
	public float mStartValue = 0;
	public float mEndValue = 0;
	
	private float mProcessValue = 0;
	private float mTimePass = 0;
	private Color mProcessColor;
	
	private Material mMat = null;
	
	public SceneDirectorObject_SkyBox_Activity ()
	{}
	
	public SceneDirectorObject_SkyBox_Activity (SceneDirectorObject_SkyBox_Activity other)
		: base (other)
	{
		// The colours are rebuilt from r, g and b only, so alpha becomes 1. The elapsed time and
		// material are not copied, so each copy starts from zero.
		mTintColor = new Color (other.mTintColor.r, other.mTintColor.g, other.mTintColor.b);
		mEndTintColor = new Color (other.mEndTintColor.r, other.mEndTintColor.g, other.mEndTintColor.b);
		// string.Copy throws on null, so the template must have had a SkyPath.
		mSkyPath = string.Copy (other.mSkyPath);
		mStartTime = other.mStartTime;
		mAllTimes = other.mAllTimes;
		mStartValue = other.mStartValue;
		mEndValue = other.mEndValue;
	}
	
	public override void SetParam (PDTable param)
	{
		if(null == param)
			return;
		
		mSkyPath = param.GetString ("SkyPath");
		// Unboxing requires TintColor and EndTintColor to be present as Color values, which
		// CreateParamTable produces for any key containing "Color".
		mTintColor = (Color)param.GetObject ("TintColor");
		
		mStartTime = ConvertHelper.StringToFloat (param.GetString ("StartTime"), 0);
		mEndTintColor = (Color)param.GetObject ("EndTintColor");
		
		mAllTimes = ConvertHelper.StringToFloat (param.GetString ("AllTimes"), 0);
		
		mStartValue = ConvertHelper.StringToFloat (param.GetString ("StartValue"), 0);
		mEndValue = ConvertHelper.StringToFloat (param.GetString ("EndValue"), 0);
	}
	
	public override void OnScenceInit ()
	{
		Material mat = ObjectLoader.LoadMaterial (mSkyPath);
	
		mProcessValue = mStartValue;
		mProcessColor = mTintColor;
		mMat = mat;
		
		RenderSettings.skybox = mMat;
		UpdateSkyBox ();
	}
	
	public override void LateUpdate (float deltaTime)
	{
		mTimePass += deltaTime;
		// Example: StartTime 2 and AllTimes 4 give f = 0.5 at 4 s elapsed. Both Lerps clamp f, so
		// start values hold before StartTime and end values hold after StartTime + AllTimes.
		float f = (mTimePass - mStartTime) / mAllTimes;
		mProcessValue = Mathf.Lerp (mStartValue, mEndValue, f);
		mProcessColor = Color.Lerp (mTintColor, mEndTintColor, f);
		
		UpdateSkyBox ();
	}
	
	private void UpdateSkyBox ()
	{
		// The Unity null check skips a material that failed to load, and each property is set only
		// if the shader has it.
		if (mMat) {
			if (mMat.HasProperty ("_Tint")) {
				mMat.SetColor ("_Tint", mProcessColor);
			}
			
			if (mMat.HasProperty ("_Blend")) {
				mMat.SetFloat ("_Blend", mProcessValue);
			}
		}
	}
}
