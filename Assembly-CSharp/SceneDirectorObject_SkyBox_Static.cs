/*
 * A skybox effect with a fixed tint: at scene init it loads the material from mSkyPath, sets its
 * _Tint when the shader has one, and installs it as RenderSettings.skybox.
 */
using UnityEngine;

[System.Serializable]
public class SceneDirectorObject_SkyBox_Static : SceneDirectorObject 
{
    public string mSkyPath;
    public Color mTintColor;

    public SceneDirectorObject_SkyBox_Static ()
    {}

    public SceneDirectorObject_SkyBox_Static (SceneDirectorObject_SkyBox_Static other)
        : base(other)
    {
        // Built from r, g and b only, so the copy's alpha is 1.
        mTintColor = new Color (other.mTintColor.r, other.mTintColor.g, other.mTintColor.b);
        mSkyPath = string.Copy (other.mSkyPath);
    }

    public override void SetParam (PDTable param)
    {
        if (null == param)
            return;

        mSkyPath = param.GetString ("SkyPath");
        mTintColor = (Color)param.GetObject ("TintColor");
    }

    public override void OnScenceInit ()
    {
        Material mat = ObjectLoader.LoadMaterial (mSkyPath);
        // The unbraced if guards the whole if/else, so a null material skips both the tint and the
        // error but is still assigned as the skybox.
        if(mat)
        if (mat.HasProperty ("_Tint")) {
            mat.SetColor ("_Tint", mTintColor);
        } else {
            DebugLog.Error("Error!!!SkyBox Missing TintColor");
        }

        RenderSettings.skybox = mat;
    }
}
