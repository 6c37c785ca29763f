/*
 * Renders a 3D craft model into an off-screen texture and shows it through mRenderBox. Init
 * creates a root object, a render texture object and an orthographic camera aimed at the root.
 * ShowCraft then caches craft models by id, parents the chosen one under the root and resets its
 * rotation. Tick spins the craft or eases it back to its rest rotation, and it advances the time
 * that Draw uses for a vertical bob. Destory releases the cached crafts, the render texture object
 * and the root.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiRenderTexture : UiControl {
    public int TEXTURE_WIDTH;
    public int TEXTURE_HEIGHT;
    public readonly float PET_TURN;
    /// <summary>
    /// Shared across all instances and advanced by 5 for each Init that starts with a zero
    /// mBindPosition.
    /// </summary>
    public static int offsetX;
    public const string PET_POS = "playermode/pet";
    public const int Interval = 5;
    public const string HEAD_CAM_POS = "playermode/camera/head camera";
    public bool mHeadOnly;
    public bool mDrift;
    public float mRollBack;
    public Vector3 mBindPosition;
    public UiRenderBox mRenderBox;
    private RenderTexObject mRenderTexObj;
    private CraftObject mCurCraftObject;
    private List<CraftObject> mCacheCraftObjet;
    private Vector3 mCraftPosition;
    private Quaternion mCraftRotation;
    private Vector3 mCurCraftPosition;
    private GameObject _rootObj = null;
    private Vector3 _rootPos;
    private int mCraftCurId;
    private int mCharacterCurId;
    private int mPetCurId;
    private int mDir;
    private bool mReset;
    private float mTimePass;

    public UiRenderTexture() {
        TEXTURE_WIDTH = 128;
        TEXTURE_HEIGHT = 128;
        PET_TURN = 0.07f;
        mDrift = true;
        mRollBack = 0.1f;
        mBindPosition = Vector3.zero;
        mCacheCraftObjet = new List<CraftObject>();
        mCraftPosition = new Vector3(0.04366505f, 0.06306188f, 0.7023f);
        mCraftRotation = Quaternion.identity;
        mCurCraftPosition = Vector3.zero;
        mCraftCurId = 1;
        mCharacterCurId = 1;
        mPetCurId = 1;
        mReset = true;
    }

    static UiRenderTexture() {
    }

    public virtual int GetCraftId() {
        return mCraftCurId;
    }

    public virtual int GetCharacterId() {
        return mCharacterCurId;
    }

    public virtual int GetPetId() {
        return mPetCurId;
    }

    public override void Init() {
        // A zero bind position is replaced by the next free x slot: the first such instance gets x
        // 0, the second x 5 and the third x 10, so their scenes sit apart in world space.
        if (mBindPosition == Vector3.zero) {
            mBindPosition.x = mBindPosition.x + UiRenderTexture.offsetX;
            UiRenderTexture.offsetX = UiRenderTexture.offsetX + 5;
        }
        // The root is created once and reused by later Init calls.
        if (!_rootObj) {
            _rootObj = new GameObject("Image_Root");
            _rootPos = mCraftPosition + mBindPosition;
            _rootObj.transform.position = _rootPos;
        }
        // The render texture size comes from TEXTURE_WIDTH and TEXTURE_HEIGHT, and the control is
        // resized to match.
        mRenderTexObj = Singleton<RenderTexManager>.Instance().CreateRenderTexObject(TEXTURE_WIDTH, TEXTURE_HEIGHT, 24);
        SetWidth(TEXTURE_WIDTH);
        SetHeight(TEXTURE_HEIGHT);
        mRenderBox.SetRect(GetX(), GetY(), GetWidth(), GetHeight());
        mRenderBox.SetTexture(mRenderTexObj.GetCamera().targetTexture);
        var rtCamera = mRenderTexObj.GetCamera();
        rtCamera.aspect = 1f;
        rtCamera.orthographic = true;
        rtCamera.orthographicSize = 0.65f;
        rtCamera.clearFlags = CameraClearFlags.SolidColor;
        rtCamera.farClipPlane = 5f;
        var trans = rtCamera.transform;
        // The camera takes its rotation from looking at the root from this first point, then moves
        // to the second point and keeps that rotation, so it no longer aims exactly at the root.
        trans.position = new Vector3(0, 0.3f, 3.2f) + mBindPosition;
        trans.LookAt(_rootPos);
        trans.position = new Vector3(0.084809f, 0.5151628f, 2.770653f) + mBindPosition;
    }

    /// <summary>
    /// The craft is only deactivated, and it stays in the cache for reuse.
    /// </summary>
    public virtual void HideCraft() {
        if (mCurCraftObject != null) {
            mCurCraftObject.SetActive(false);
            mCurCraftObject = null;
        }
    }

    /// <summary>
    /// Destroys every cached craft and then the current one, and empties the cache; the render
    /// texture and the root remain until Destory.
    /// </summary>
    public virtual void Release() {
        var i = 0;
        while (i < mCacheCraftObjet.Count) {
            mCacheCraftObjet[i].Destroy();
            ++i;
        }
        if (mCacheCraftObjet.Count > 0)
            mCacheCraftObjet.Clear();
        if (mCurCraftObject != null) {
            mCurCraftObject.Destroy();
            mCurCraftObject = null;
        }
    }

    public virtual void Destory() {
        Release();
        if (mRenderTexObj != null) {
            Singleton<RenderTexManager>.Instance().DeleteRenderTexObject(mRenderTexObj.GetID());
            mRenderTexObj = null;
        }
        if (_rootObj) {
            UnityEngine.Object.Destroy(_rootObj);
            _rootObj = null;
        }
    }

    /// <summary>
    /// Id 0 hides the current craft. Otherwise the previous craft is deactivated and the model is
    /// taken from the cache or created. The 45 degree body tilt is applied only on creation, so a
    /// reused model keeps its tilt without doubling it. A failed creation leaves nothing shown.
    /// Init must have created the root first, because the craft is parented to it.
    /// </summary>
    public virtual void ShowCraft(int id) {
        if (id == 0) {
            HideCraft();
            return;
        }
        if (mCurCraftObject != null)
            mCurCraftObject.SetActive(false);
        var curCraftObject = GetCacheCraft(id);
        if (curCraftObject == null) {
            curCraftObject = UiObjectManager.CreateCraft(id);
            if (curCraftObject == null)
                return;
            mCacheCraftObjet.Add(curCraftObject);
            curCraftObject.GetCarBodyNode().Rotate(new Vector3(0, 0, 45));
        }
        if (curCraftObject == null)
            return;
        var pos = mCraftPosition + mBindPosition;
        // Once it is non-zero, the position last read in Draw is used instead of the base
        // position, so a swapped-in craft continues where the previous one was bobbing.
        curCraftObject.SetPosition(mCurCraftPosition != Vector3.zero ? mCurCraftPosition : pos);
        if (mDrift)
            curCraftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
        curCraftObject.SetActive(true);
        mCurCraftObject = curCraftObject;
        mCurCraftObject.SetParent(_rootObj.transform);
        ResetRotation();
        mCraftCurId = id;
    }

    /// <summary>
    /// Stops easing back, and from then on each Tick spins the craft by dir degrees about its own
    /// up axis until Reset is called.
    /// </summary>
    public virtual void SetRotate(int dir) {
        mReset = false;
        mDir = dir;
    }

    public virtual void Reset() {
        mReset = true;
    }

    public virtual void ResetRotation() {
        if (mCurCraftObject != null)
            mCurCraftObject.SetRotation(mCraftRotation);
    }

    protected override void Draw(UiRenderState renderState) {
        var rect = GetRect();
        mRenderBox.SetRect(rect);
        mRenderBox.Render(renderState);
        // The bob is sin(time) * 0.03, so the craft moves between -0.03 and 0.03 on y; the
        // position is remembered for the next ShowCraft.
        if (!mHeadOnly && mDrift && mCurCraftObject != null && mCurCraftObject.GetNative()) {
            mCurCraftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
            mCurCraftPosition = mCurCraftObject.GetPosition();
        }
    }

    public override void Tick(float deltaTime) {
        // Head-only mode skips both the rotation and the bob timer. While resetting, each tick
        // closes mRollBack of the remaining gap to the rest rotation, e.g. 0.1 leaves 90% of the
        // angle after one tick and about 35% after ten.
        if (!mHeadOnly) {
            if (!mReset) {
                if (mCurCraftObject != null)
                    mCurCraftObject.GetNative().Rotate(Vector3.up * mDir);
            }
            else if (mCurCraftObject != null)
                mCurCraftObject.SetRotation(Quaternion.Lerp(mCurCraftObject.GetRotation(), mCraftRotation, mRollBack));
            mTimePass += deltaTime;
        }
    }
    /// <summary>
    /// A linear search that returns the first cached craft whose native data has the given id, or
    /// null; entries without native data are skipped.
    /// </summary>
    private CraftObject GetCacheCraft(int id) {
        var i = 0;
        CraftObject result;
        while (true) {
            if (i < mCacheCraftObjet.Count) {
                if (mCacheCraftObjet[i].GetNativeData() != null && mCacheCraftObjet[i].GetNativeData().GetID() == id) {
                    result = mCacheCraftObjet[i];
                    break;
                }
                ++i;
                continue;
            }
            result = null;
            break;
        }
        return result;
    }

    public override void Main() {
    }
}
