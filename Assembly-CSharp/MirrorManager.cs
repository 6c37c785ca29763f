/*
 * Singleton registry of mirror objects. Creation goes through it so each mirror gets its layer and
 * is tracked, and ReleaseObject or ClearList releases tracked mirrors and drops them from the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MirrorManager : Singleton<MirrorManager> {
    
    List<MirrorObject> mMirrorObjectList; 
    public MirrorManager() {
        mMirrorObjectList = new List<MirrorObject>();
    }  
	
	public MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath, int layer) {
        // When the quality setting disables render textures, no mirror is built and null is
        // returned.
        if (!QualitySettingManager.Instance().IsUseRenderTexture()) {
            return null;
        }
		MirrorObject mirror = MirrorObject.CreateMirrorObject(rtSize, mirrorObjectPath);
        if (mirror != null)
        {
            mirror.SetObjectLayer(layer);
            mMirrorObjectList.Add(mirror);
        } 
        return mirror;
    }

    public void ReleaseObject(MirrorObject obj) {
        if (mMirrorObjectList.Contains(obj)) {
            obj.Release();
            mMirrorObjectList.Remove(obj);
        }
    }

    public void ClearList() {
        for (int i = 0; i < mMirrorObjectList.Count; i++) {
            mMirrorObjectList[i].Release();
        }
        mMirrorObjectList.Clear();
    }
}
