/*
 * Turns its GameObject into a mirror surface. CreateMesh fills the required MeshFilter with a
 * generated plane and gives the MeshRenderer a material using the mirror shader. Each render pass
 * is then handed to the MirrorObject set through SetObject, along with the clip-plane offset;
 * until SetObject has been called, the render hook does nothing. OnDestroy clears the generated
 * mesh.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MirrorBehaviour : MonoBehaviour 
{ 
    public MirrorObject mMirrorObject = null;
    public float mClipPlaneOffset = 0.02f;
    public Texture2D mTexture2D;
    private bool mBeingRender = false; 
    MeshFilter mFilter;
    MeshRenderer mRenderer;

    public void CreateMesh() {
        MeshFilter MF = this.gameObject.GetComponent<MeshFilter>();
        if (!MF) {
            DebugLog.Error("Missing Mirror Filter");
            return;
        }

        MF.mesh = MeshCreater.CreatePlane();
        mFilter = MF;
		MeshRenderer MR = this.gameObject.GetComponent<MeshRenderer>();
        if (!MR) {
            DebugLog.Error("Missing Mirror Renderer");
            return;
        }
        Material tMaterial = new Material(Shader.Find("FX/Mirror"));
        // DontSave keeps this runtime material out of saved scenes.
        tMaterial.hideFlags = HideFlags.DontSave;
        mTexture2D = ObjectLoader.LoadTexture2D("Mirror/Tex");

		if(tMaterial.HasProperty("_MainTex"))
			tMaterial.SetTexture ("_MainTex", mTexture2D);
        
        MR.material = tMaterial;
        mRenderer = MR;
    }

    void OnDestroy() { 
        if (mFilter) {
            mFilter.mesh.Clear();
            mFilter.mesh = null;
        }
    }

    public void SetObject(MirrorObject Object) {
        mMirrorObject = Object;
    }

    private bool mSetMirrorPos = false;

    public void OnWillRenderObject() { 
        if (!enabled || !renderer || !renderer.sharedMaterial || !renderer.enabled ||(mMirrorObject == null))
            return; 
		// Any nested call made while MirrorObject is still working returns at once, so the hook
		// never runs inside itself.
		if (mBeingRender)
            return;
		mBeingRender = true;
        // SetCamera runs only on the first render; SetObject does not reset this flag.
        if (!mSetMirrorPos) {
            mMirrorObject.SetCamera(renderer, mClipPlaneOffset);
            mSetMirrorPos = true;
        }
        mMirrorObject.OnWillRenderObject(renderer, transform, mClipPlaneOffset); 
        mBeingRender = false;
    }
}
