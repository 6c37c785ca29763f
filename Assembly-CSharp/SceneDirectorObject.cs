/*
 * Base for scene director entries. It holds a type and an id, and declares empty virtual hooks for
 * table parameters, scene init, late update, teardown, and the start, stop, suspend and resume
 * controls, which subclasses override as needed.
 */
using UnityEngine;

[System.Serializable]
public class SceneDirectorObject
{
    public int mType = 0;
    public int mId = 0;

    public SceneDirectorObject()
    {
    }
    /// <summary>
    /// Copies only the two base fields.
    /// </summary>
    public SceneDirectorObject(SceneDirectorObject other)
    {
        mType = other.mType;
        mId = other.mId;
    }

    public virtual void SetParam(PDTable param)
    {
    }
    public virtual void LateUpdate(float deltaTime)
    {
    }
    public virtual void OnScenceInit()
    {
    }
    public virtual void Terminate()
    {
    }

    //播放，暂停
    public virtual void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
    }
    public virtual void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
    }
    public virtual void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
    }
    public virtual void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
    }

    public virtual void Main()
    {
    }
}
