/*
 * Shows or hides level sections depending on where the watched car is, or in suspended mode where
 * the camera is. Each tagged section's MeshRenderers are cached by section name at initialization;
 * trigger enter and exit keep mStayInSections as the sections the watched car is inside and set
 * mNeedToRefresh. InternalUpdate acts only when that flag is set: with no current section every
 * section is shown, otherwise all are hidden and only the latest entered section and its
 * SectionVision.VisibleSections are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CarPhy;

[System.Serializable]
public class TOTSectionVision : TOTrigger
{
    /// <summary>
    /// Sections the watched car is in, in entry order; the last one decides what is shown, and the
    /// same section can appear more than once.
    /// </summary>
    protected List<GameObject> mStayInSections;
    protected bool mNeedToRefresh;
    /// <summary>
    /// MeshRenderer arrays of each section keyed by GameObject name; sections sharing a name share
    /// the first one's entry.
    /// </summary>
    protected Dictionary<string, MeshRenderer[]> mDictRenderer;
    
    public TOTSectionVision ()
    {
        mStayInSections = new List<GameObject>();
        mDictRenderer = new Dictionary<string, MeshRenderer[]>();
        
        mTag = "TSectionVision";
    }	
    
    
    /// <summary>
    /// Only flags; the visibility change happens on the next InternalUpdate.
    /// </summary>
    public virtual void Refresh ()
    {
        mNeedToRefresh = true;
    }
    
    protected override void InternalInitialize ()
    {
        // The base call runs first so each section is on the trigger layer with its
        // TagObjectBehaviour before its renderers are cached.
        base.InternalInitialize ();
        foreach (GameObject nSection in this.mObjects)
        {
            MeshRenderer[] arrMeshRenderer = nSection.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
            if (arrMeshRenderer != null)
            {
                if (!mDictRenderer.ContainsKey(nSection.name))
                {
                    mDictRenderer.Add(nSection.name, arrMeshRenderer);
                    // Toggling off and then on leaves every cached section visible at start.
                    MakeSection(nSection, false);
                    MakeSection(nSection, true);
                }
            }
            else
            {
                Debug.Log("Fuck Renderer");
            }
        }
    }
    
    protected override void InternalTerminate ()
    {
        mStayInSections.Clear ();
        mDictRenderer.Clear();
    }
    
    /// <summary>
    /// Resuming clears the list and forces a refresh, so all sections are shown until the car
    /// enters a trigger again.
    /// </summary>
    protected override void InternalResume ()
    {
        mStayInSections.Clear ();
        mNeedToRefresh = true;
    }
    
    public override void OnTriggerEnter (GameObject obj , GameObject other)
    {
        SectionVision sectionVision = obj.GetComponent<SectionVision> ();
        if (sectionVision == null) { return; }
        if (other.transform.root == null) { return; }
        
        CraftBehaviour craftBehaviour = other.transform.root.gameObject.GetComponent<CraftBehaviour> ();
        if (craftBehaviour == null) { return; }
        Player player = craftBehaviour.GetCraft ().GetPlayer ();
        // Only cars being watched affect visibility; others pass through sections without changing
        // the list.
        if (player == null || player.IsBeingWatched () == false) { return; }
        
        mStayInSections.Add (obj);
        mNeedToRefresh = true;
    }
        
    public override void OnTriggerExit (GameObject obj , GameObject other)
    {
        SectionVision sectionVision = obj.GetComponent<SectionVision> ();
        if (sectionVision == null) { return; }
        // Exit looks up CraftBehaviour on the direct parent of the collider, while enter uses the
        // root.
        if (other.transform.parent == null) { return; }
        
        CraftBehaviour craftBehaviour = other.transform.parent.gameObject.GetComponent<CraftBehaviour> ();
        if (craftBehaviour == null) { return; }		
        Player player = craftBehaviour.GetCraft ().GetPlayer ();
        if (player == null || player.IsBeingWatched () == false) { return; }
        
        // Every entry equal to obj is removed; indices are removed from last to first so the
        // earlier ones stay valid after each RemoveAt.
        List<int> indices = new List<int>();
        for (int i = 0; i < mStayInSections.Count; ++i)
        {
            if (mStayInSections[i] == obj)
            {
                indices.Add (i);
            }
        }
        
        for (int i = indices.Count - 1; i >= 0; --i)
        {
            mStayInSections.RemoveAt (indices[i]);
        }
        
        mNeedToRefresh = true;
    }
        
    public override void InternalUpdate (float deltaTime)
    {
        if (!mNeedToRefresh) { return; }
        
        foreach (GameObject section in mObjects)
        {
            // Example: sections A, B and C with the car in B, whose VisibleSections holds C; this
            // pass hides all three, then B and C are shown below, leaving A hidden.
            MakeSection (section , (mStayInSections.Count > 0 ? false : true));
        }
        
        if (mStayInSections.Count > 0)
        {
            GameObject section = mStayInSections[mStayInSections.Count - 1];
            MakeSection (section, true);
            
            SectionVision sectionVision = section.GetComponent<SectionVision> ();
            if (sectionVision != null)
            {
                foreach(GameObject item in sectionVision.VisibleSections)
                    MakeSection (item, true);
            }
        }
        
        mNeedToRefresh = false;
    }
        
    public override void InternalSuspendUpdate (float deltaTime)
    {
        // When suspended, the list is rebuilt from camera positions instead of trigger events, and
        // a refresh always runs.
        this.CheckSectionChange ();
        this.InternalUpdate (deltaTime);
    }
        
    protected virtual void MakeSection (GameObject section, bool visible)
    {
        if (mDictRenderer.ContainsKey(section.name) && mDictRenderer[section.name] != null)
        {
            foreach(var render in mDictRenderer[section.name])
            {
                // SetActiveRecursively on each renderer's GameObject, so children under those
                // objects switch too.
                render.gameObject.SetActiveRecursively(visible);
            }
        }
    }
        
    protected virtual void CheckSectionChange ()
    {
        if (Camera.main == null) { return; }
        // The player camera is optional; when it is missing only Camera.main's position is tested.
        Camera camera = CameraManager.Instance ().GetPlayerCamera () == null ? null : CameraManager.Instance ().GetPlayerCamera ().GetCamera ();
        mStayInSections.Clear ();
        
        foreach (GameObject section in mObjects)
        {
            Collider collider = section.GetComponentInChildren<Collider> ();
            if (collider)
            {
                // A section counts when its first child collider's world bounds contain either the
                // main camera or the player camera; sections without a collider are skipped. The
                // list follows mObjects order, so the last matching section is the one shown with
                // its VisibleSections.
                if (!collider.bounds.Contains (Camera.main.transform.position))
                {
                    if (!camera)
                    {
                        continue;
                    }
                    else
                    {
                        if (!collider.bounds.Contains (camera.transform.position))
                        {
                            continue;
                        }
                    }
                }
                mStayInSections.Add (section);
            }
        }
        
        mNeedToRefresh = true;
    }
}
