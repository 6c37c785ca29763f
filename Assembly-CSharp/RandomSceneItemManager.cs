/*
 * Spawns a race's random pickups along the level's AI checkpoint path and keeps them by type in
 * mItemList, shared through the lazily created Instance(). LoadItems and LoadGPGoldMode walk AI
 * checkpoints from point 0 by RandomNextPointId, placing boosters and coins between points, while
 * CreateChest puts one chest on a map checkpoint near the middle. Each spawned object is snapped
 * to the ground by PickGround and parented by PutInSection to the section collider holding it.
 * Because item lists are added with Dictionary.Add, ClearList (run by LoadItems and OnGameDestroy)
 * must empty mItemList before another load; ResetItems later reactivates one type's items in
 * place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//random加速装置/金币
[System.Serializable]
public class RandomSceneItemManager
{
    /// <summary>
    /// Summed track distance between boosters placed by LoadItems; the running total restarts from
    /// zero at each booster.
    /// </summary>
    private readonly float ACC_INTERVAL;
    private readonly float MONEY_INTERVAL;
    private readonly string ACC_PATH;
    private readonly string MONEY_PATH;
    private readonly string CHEST_PATH;
    private readonly string HINDER_PATH;
    /// <summary>
    /// Single shared manager, created on the first Instance() call.
    /// </summary>
    private static RandomSceneItemManager mInstance;
    /// <summary>
    /// Coins loaded since the last ClearList, counted by both load methods.
    /// </summary>
    private int mTotalGoldInLap;
    /// <summary>
    /// Spawned items per type; ClearList destroys their GameObjects and empties it.
    /// </summary>
    private Dictionary<ERANDOM_ITEM_TYPE, SceneItem[]> mItemList;
    public RandomSceneItemManager()
    {
        ACC_INTERVAL = 700f;
        MONEY_INTERVAL = 400f;
        ACC_PATH = "Effect/Prop/DanQiGuan/DanQiGuan";
        MONEY_PATH = "Effect/Prop/Coin/Money";
        CHEST_PATH = "Effect/Prop/BaoXiang/BaoXiang";
        HINDER_PATH = "Item/Hinder";
        mItemList = new Dictionary<ERANDOM_ITEM_TYPE, SceneItem[]>();
    }
    static RandomSceneItemManager()
    {
    }
    public static RandomSceneItemManager Instance()
    {
        if (mInstance == null)
            mInstance = new RandomSceneItemManager();

        return mInstance;
    }

    public virtual int GetTotalGoldInLap()
    {
        return mTotalGoldInLap;
    }
    /// <summary>
    /// Loads boosters, coin bursts and a chest for one lap by walking AI checkpoints from point 0;
    /// levelId and useHinder are not read here. The walk ends at a dead end, at the end id chosen
    /// by isForward, or after the final AI point is handled.
    /// </summary>
    public virtual void LoadItems(int levelId, bool useHinder, bool isForward) //加速装置/金币
    {
        // Clearing is needed because the Add calls at the end throw ArgumentException for keys
        // left from an earlier load.
        this.ClearList(); // 先清空
        Level lv = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (lv == null) return;
        LevelData lvData = lv.GetLevelData();
        if (lvData == null) return;

        int hsd = lvData.GetHinderDistance();

        // Point 0 never receives items: the loop moves to a next point before placing anything.
        CheckPoint prevPoint = lv.GetAICpData(0);
        CheckPoint curPoint = lv.GetAICpData(0);
        CheckPoint finalPoint = lv.GetAICpData(lv.GetFinalAIPointId());

        Vector3 offset = Vector3.zero;
        float offsetX = 0f;
        float offsetXMoney = 0f;

        float totalAccDist = 0f;
        int accCount = 0;
        float totalDist = 0f;
        

        Vector3 pos;
        Quaternion rot;

        List<SceneItem> accList = new List<SceneItem>();
        List<SceneItem> moneyList = new List<SceneItem>();
        List<SceneItem> hinderList = new List<SceneItem>();


        // FindGameObjectsWithTag returns an empty array when nothing carries the tag, so loading
        // goes on and the items stay unparented.
        GameObject[] arrGoMeshSectionVision = GameObject.FindGameObjectsWithTag("TSectionVision");
        if (arrGoMeshSectionVision == null)
        { Debug.Log("Cant Found Tag GameObject"); return; }

        List<Collider> lstColSectionVision = new List<Collider>();
        for (int i = 0; i < arrGoMeshSectionVision.Length; i++)
        {
            if (arrGoMeshSectionVision[i])
            {
                MeshCollider mcol = arrGoMeshSectionVision[i].GetComponent(typeof(MeshCollider)) as MeshCollider;
                if (mcol)
                    lstColSectionVision.Add(mcol);
            }
        }



        CheckPoint tmpFinalPoint = finalPoint;
        SceneItem itemPlane = null;
        // Adds the Chest key before the walk, so a chest is placed even if the walk ends at once.
        this.CreateChest(lv);

        int accCounter = 0;
        while (true)
        {
            curPoint = lv.GetAICpData(curPoint.RandomNextPointId());


            if (curPoint == null)
            {
                break;
            }
            //去掉最后11个点之前的加速
            int iEnd;

            if (isForward) //讯道
                iEnd = lv.GeCheckPointCount() - 11;
            else
                iEnd = 10;   //台阶
            // The end id itself is not processed; e.g. with 60 checkpoints going forward the walk
            // stops on reaching id 49.
            if (curPoint.mID == iEnd)
            {
                break;
            }


            float dist = Vector3.Distance(prevPoint.GetPoint(), curPoint.GetPoint());
            totalAccDist += dist;
            accCount++;
            totalDist += 1;


            // Example: a total of 650 plus a segment of 80 makes 730; the booster goes 30 back
            // from curPoint toward prevPoint, i.e. 700 along the summed path, and rotation blends
            // at 30 / 80 = 0.375.
            if (totalAccDist >= ACC_INTERVAL)
            {
                pos = Vector3.MoveTowards(curPoint.GetPoint(), prevPoint.GetPoint(), totalAccDist - ACC_INTERVAL);
                rot = Quaternion.Lerp(prevPoint.GetRotation(), curPoint.GetRotation(),
                                    (totalAccDist - ACC_INTERVAL) / dist);

                // The overshoot (30 in the example) is dropped, so the next booster needs a fresh
                // 700 counted from curPoint.
                totalAccDist = 0;
                offsetX = UnityEngine.Random.Range(-6f, 6f);

                GameObject go = ObjectLoader.LoadGameObject(ACC_PATH);
                if (go)
                {
                    go.transform.rotation = rot * Quaternion.Euler(new Vector3(0f, 0f, 30f));
                    offset = rot * new Vector3(offsetX, 1.8f, 0f);
                    go.transform.position = pos + offset;

                    this.PickGround(go, go.transform.position);
                    // Rotation with the 30 degree roll is set again because PickGround aligned the
                    // up vector to the ground normal; only the snapped height is kept.
                    go.transform.rotation = rot * Quaternion.Euler(new Vector3(0f, 0f, 30f));
                    this.PutInSection(go, lstColSectionVision.ToArray());
                    itemPlane = new SceneItem();
                    itemPlane.mGameObject = go;
                    accList.Add(itemPlane);
                }
            }

            //金币
            if (accCount >= 20 && accCounter <= 2)
            {
                if (accCounter == 0) //竖着的金币得在同一行
                    offsetXMoney = UnityEngine.Random.Range(-6f, 6f);

                // Can be null at a dead end, in which case this burst places no coins.
                CheckPoint nextPoint = lv.GetAICpData(curPoint.RandomNextPointId());
                // The outer loop runs once, so i is 0 and adds no lateral shift; nextPoint is its
                // own random draw, so on branching paths it can differ from the point the walk
                // visits next.
                for (int i = 0; i < 1 && nextPoint != null; ++i)
                {
                    for (int j = 0; j < 3; ++j)
                    {
                        // On the middle checkpoint of a burst the first slot is skipped, so a full
                        // burst gives 3 + 2 + 3 = 8 coins.
                        if (j == 0 && accCounter == 1){
                            continue;
                        }

                        GameObject go = ObjectLoader.LoadGameObject(MONEY_PATH);
                        if (go)
                        {
                            // The blend factor along curPoint to nextPoint is
                            // ScreenHelper.GetFloat(j) divided by ScreenHelper.GetFloat(2).
                            float p = ScreenHelper.GetFloat(j) / ScreenHelper.GetFloat(2);
                            pos = Vector3.Lerp(curPoint.GetPoint(), nextPoint.GetPoint(), p);
                            rot = Quaternion.Lerp(curPoint.GetRotation(), nextPoint.GetRotation(), p);
                            go.transform.rotation = rot;
                            offset = rot * new Vector3(offsetXMoney + i * 3f, 0.7f, 0);
                            go.transform.position = pos + offset;

                            this.PickGround(go, go.transform.position);
                            this.PutInSection(go, lstColSectionVision.ToArray());

                            itemPlane = new SceneItem();
                            itemPlane.mGameObject = go;
                            itemPlane.mAutoRotate = go.GetComponent<autoRotate>();

                            moneyList.Add(itemPlane);

                            mTotalGoldInLap++;
                        }
                    }
                }

                // A burst covers three consecutive checkpoints (accCounter 0, 1, 2); then accCount
                // restarts at 1, so the next burst begins 19 checkpoints after the last burst
                // checkpoint.
                accCounter++;
                if (accCounter > 2) // 上限
                {
                    accCounter = 0;
                    accCount = 1;
                }
            }
            prevPoint = curPoint;

            // The final point is placed on before stopping, unlike the end id above.
            if (curPoint.mID == finalPoint.mID)
            {
                break;
            }
        }

        mItemList.Add(ERANDOM_ITEM_TYPE.Acc, accList.ToArray());
        mItemList.Add(ERANDOM_ITEM_TYPE.Money, moneyList.ToArray());
        mItemList.Add(ERANDOM_ITEM_TYPE.Hinder, hinderList.ToArray());

    }
    /// <summary>
    /// Coin-only layout plus a chest: unlike LoadItems it does not clear first, so mItemList must
    /// hold no Chest or Money key when called, or Add throws. The walk ends when the current or
    /// lookahead point is missing, or at the isForward end id.
    /// </summary>
    public virtual void LoadGPGoldMode(int levelId, bool isForward) //没有进球活动，不用加速器 gold map
    {
        Level lv = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (lv == null)
            return;
        LevelData lvData = lv.GetLevelData();
        if (lvData == null)
            return;

        CheckPoint prevPoint = lv.GetAICpData(0);
        CheckPoint curPoint = lv.GetAICpData(0);
        CheckPoint tmpPoint = curPoint;
        CheckPoint finalPoint = lv.GetAICpData(lv.GetFinalAIPointId());

        Vector3 offset = Vector3.zero;
        float offsetX = 0f;
        float totalAccDist = 0f;

        Vector3 pos;
        Quaternion rot;

        List<SceneItem> moneyList = new List<SceneItem>();

        GameObject[] arrGoMeshSectionVision = GameObject.FindGameObjectsWithTag("TSectionVision");
        if (arrGoMeshSectionVision == null)
        { Debug.Log("Cant Found Tag GameObject"); return; }

        List<Collider> lstColSectionVision = new List<Collider>();
        for (int i = 0; i < arrGoMeshSectionVision.Length; i++)
        {
            if (arrGoMeshSectionVision[i])
            {
                MeshCollider mcol = arrGoMeshSectionVision[i].GetComponent(typeof(MeshCollider)) as MeshCollider;
                if (mcol)
                    lstColSectionVision.Add(mcol);
            }
        }

        int aiCounter = 0;
        CheckPoint nextPoint = lv.GetAICpData(finalPoint.GetPrevPointId(0));

        SceneItem itemPlane = null;
        int oddEvenCounter = 0;
        CreateChest(lv);

        // Coins sit at lateral offset sin(offsetModi) * offsetX, so a random phase scales the
        // random side offset.
        float offsetModi = UnityEngine.Random.Range((float)0, Mathf.PI * 2);
        int offsetCounter = 0;
        offsetX = UnityEngine.Random.Range(-6.5f, 6.5f);

        while ( true)
        { 
            curPoint = lv.GetAICpData(curPoint.RandomNextPointId());
            nextPoint = curPoint == null ? null : lv.GetAICpData(curPoint.RandomNextPointId());

            if (null == curPoint || null == nextPoint)
            { break; }

            aiCounter++;
            // The first nine checkpoints after point 0 get no coins; placement starts at the
            // tenth.
            if (aiCounter < 10) continue;
			
            int iEnd;

            if (isForward) //讯道
                iEnd = lv.GeCheckPointCount() - 11;
            else
                iEnd = 10;   //台阶
            if (curPoint.mID == iEnd)
            {
                break;
            }


            float dist = Vector3.Distance(curPoint.GetPoint(), nextPoint.GetPoint());
            for (int i = 0; i < 1; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    // Only slots 0 and 1 are used, giving two coin slots per checkpoint.
                    if (j == 2)
                        continue;

                    // Slots cycle through 7 coins then 10 empty slots: after the seventh coin
                    // offsetCounter climbs to 10 while offsetModi gets new random phases, and at
                    // 11 offsetX is redrawn and both counters reset. offsetModi stays fixed across
                    // each group of seven, so a group lies on one lateral line.
                    if (oddEvenCounter < 7)
                    {
                        GameObject go = ObjectLoader.LoadGameObject(MONEY_PATH);
                        if (go)
                        {
                            float p = ScreenHelper.GetFloat(j) / ScreenHelper.GetFloat(2);
                            pos = Vector3.Lerp(curPoint.GetPoint(), nextPoint.GetPoint(), p);
							rot = Quaternion.Lerp (curPoint.GetRotation(), nextPoint.GetRotation(), p);
                            go.transform.rotation = rot;
                            offset = rot * new Vector3( Mathf.Sin(offsetModi) * offsetX, 0.7f, 0);
                            go.transform.position = pos + offset;
                            this.PickGround(go, go.transform.position);
                            this.PutInSection(go, lstColSectionVision.ToArray());

                            itemPlane = new SceneItem();
                            itemPlane.mGameObject = go;
                            itemPlane.mAutoRotate = go.GetComponent<autoRotate>();
                            moneyList.Add(itemPlane);

                            mTotalGoldInLap++;
                        }
                    }
                    oddEvenCounter++;
                    if (oddEvenCounter >= 7)
                    {
                        offsetCounter++;
                        if (offsetCounter <= 10) 
                        {
                            offsetModi += UnityEngine.Random.Range((float)0, Mathf.PI * 2);
                        }
                        else
                        {
                            offsetX = UnityEngine.Random.Range(-6f, 6f);
                            oddEvenCounter = 0;
                            offsetCounter = 0;
                        }

                    }
                    
                }
            }

        }
        Debug.Log("GMode Count-" + moneyList.Count); //use for debug.
        totalAccDist = 0f;
        offsetX = UnityEngine.Random.Range(-4f, 4f);
        mItemList.Add(ERANDOM_ITEM_TYPE.Money, moneyList.ToArray());

    }
    /// <summary>
    /// Destroys all spawned items and zeroes the gold count.
    /// </summary>
    public virtual void OnGameDestroy()
    {
        ClearList();
    }
    /// <summary>
    /// Reactivates the items of one type, given as the enum's int value, without respawning them; a
    /// key that is absent only triggers the section refresh.
    /// </summary>
    public virtual void ResetItems(int key)
    {
        if (mItemList.ContainsKey((ERANDOM_ITEM_TYPE)key))
        {
            for (int i = 0; i < mItemList[(ERANDOM_ITEM_TYPE)key].Length; ++i)
            {

                // Type value 1: every item with an autoRotate is Reset.
                if (1 == key)
                {
                    if (mItemList[(ERANDOM_ITEM_TYPE)key][i].mAutoRotate)
                        mItemList[(ERANDOM_ITEM_TYPE)key][i].mAutoRotate.Reset();
                }

                else if (3 == key) //is chest?
                {
                    // Type value 3: only items whose autoRotate reports mIsDead are Reset and
                    // moved to a new random spot by ResetChestPos.
                    if (mItemList[(ERANDOM_ITEM_TYPE)key][i].mAutoRotate && mItemList[(ERANDOM_ITEM_TYPE)key][i].mAutoRotate.mIsDead)
                    {
                        //Reset
                        mItemList[(ERANDOM_ITEM_TYPE)key][i].mAutoRotate.Reset();
                        ResetChestPos(mItemList[(ERANDOM_ITEM_TYPE)key][i]);
                    }
                }

                // Every item of the type is reactivated, whether or not it was reset above.
                mItemList[(ERANDOM_ITEM_TYPE)key][i].mGameObject.SetActiveRecursively(true);
            }
        }

        // Flags the section-vision tag object so its next update reapplies section visibility.
        TOTSectionVision tSectionVision = Singleton<TagObjectManager>.Instance().GetTagObject("TSectionVision") as TOTSectionVision;
        if (tSectionVision != null)
            tSectionVision.Refresh();
    }

    /// <summary>
    /// Destroys every stored item GameObject still alive, then drops all keys so the next load can
    /// Add them again.
    /// </summary>
    private void ClearList()
    {
        foreach (int key in mItemList.Keys)
        {
            for (int i = 0; i < mItemList[(ERANDOM_ITEM_TYPE)key].Length; ++i)
                if (mItemList[(ERANDOM_ITEM_TYPE)key][i].mGameObject)
                    GameObject.Destroy(mItemList[(ERANDOM_ITEM_TYPE)key][i].mGameObject);
        }

        mTotalGoldInLap = 0;
        mItemList.Clear();
    }

    /// <summary>
    /// Parents obj to the first section collider whose world bounds contain its position; with no
    /// match it keeps its current parent.
    /// </summary>
    private void PutInSection(GameObject obj, Collider[] sectionList)
    {
        if (!obj || sectionList == null || sectionList.Length == 0) return;
        for (int i = 0; i < sectionList.Length; i++)
            if (sectionList[i])
            {
                // Collider.bounds is an axis-aligned world box, so a point can fall in more than
                // one section; array order decides.
                if (sectionList[i].bounds.Contains(obj.transform.position))
                {
                    obj.transform.parent = sectionList[i].transform;
                    break;
                }
            }
    }

    /// <summary>
    /// Places one chest at a map checkpoint picked around the middle of the checkpoint count.
    /// Example: 41 checkpoints give minIndex 20 and offsetMin 10; Unity's int Random.Range excludes
    /// its top, so the id is 10 to 29.
    /// </summary>
    private void CreateChest(Level lv)
    {
        if (null == lv)
        {
            return;
        }

        int cpCounts = lv.GeCheckPointCount();
        int minIndex = (cpCounts - 1) / 2;
        int offsetMin = minIndex / 2;
        int idKeyPoint = minIndex + UnityEngine.Random.Range(0 - offsetMin, offsetMin);

        // Uses the map checkpoint list (GetCpData), not the AI points walked by the load methods.
        CheckPoint mapPoint = lv.GetCpData(idKeyPoint);
        if (mapPoint == null)
        {
            DebugLog.Error("Chest is Missing Point-" + idKeyPoint); return;
        }
        List<SceneItem> chestList = new List<SceneItem>();

        GameObject go = ObjectLoader.LoadGameObject(CHEST_PATH);
        if (go)
        {
            go.transform.rotation = mapPoint.GetRotation();            
            go.transform.position = mapPoint.GetPoint() + go.transform.rotation * new Vector3(UnityEngine.Random.Range(-5f, 5f), 1.8f);
            PickGround(go, go.transform.position);
            // Rotation is reset after PickGround so the chest keeps the checkpoint's orientation
            // instead of the ground normal.
            go.transform.rotation = mapPoint.GetRotation();            
            SceneItem itemPlane = new SceneItem();
            itemPlane.mGameObject = go;
            
            //autorotate
            var auto = itemPlane.mGameObject.GetComponent<autoRotate>();
            if (auto)
                itemPlane.mAutoRotate = auto;

            chestList.Add(itemPlane);
        }

        // The Chest key is added even when the prefab fails to load, but not when the checkpoint
        // is missing.
        mItemList.Add(ERANDOM_ITEM_TYPE.Chest, chestList.ToArray());
    }
    /// <summary>
    /// Moves an existing chest to a newly drawn checkpoint with the same spread as CreateChest; no
    /// ground snap is done, so it sits 1.8 up along the checkpoint rotation.
    /// </summary>
    private void ResetChestPos(SceneItem si)
    {
        if (null == si) return;

        Level lv = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (lv == null) return;
        int cpCounts = lv.GeCheckPointCount();
        int minIndex = (cpCounts - 1) / 2;
        int offsetMin = minIndex / 2;
        int idKeyPoint = minIndex + UnityEngine.Random.Range(0 - offsetMin, offsetMin);

        CheckPoint mapPoint = lv.GetCpData(idKeyPoint);
        if (mapPoint == null)
        {
            DebugLog.Error("Chest is Missing Point-" + idKeyPoint); return;
        }

        GameObject goTarget = si.mGameObject;
        if (goTarget)
        {
            goTarget.transform.rotation = mapPoint.GetRotation();
            goTarget.transform.position = mapPoint.GetPoint() + goTarget.transform.rotation * new Vector3(UnityEngine.Random.Range(-5f, 5f), 1.8f);
        }

    }

    /// <summary>
    /// Drops go onto the ground under pos: casts 10 units down from 3 above, and on a hit lifts it
    /// by half its BoxCollider height plus 0.2 and turns its up to the hit normal. Objects without
    /// a BoxCollider, or with no hit, are left as they are.
    /// </summary>
    private void PickGround(GameObject go, Vector3 pos)
    {
        RaycastHit hit = new RaycastHit();
        pos += Vector3.up * 3f;

        
        BoxCollider col = go.GetComponent<BoxCollider>();
        if (!col)
            return;

        
        // Only colliders on layer 19 (bitmask 1 << 19) are hit.
        if (Physics.Raycast(pos, Vector3.down, out hit, 10f, 1 << 19))
        {
            // Example: hit y 5 and box size y 1 give y 5.7; col.size is in local units and does
            // not include scale.
            pos.y = hit.point.y + col.size.y / 2 + 0.2f;
            go.transform.position = pos;
            go.transform.up = hit.normal;
        }
    }

    public virtual void Main()
    {
    }
}
