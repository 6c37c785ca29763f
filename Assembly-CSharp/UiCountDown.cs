/*
 * Draws a number box and a cycle box, and spins the cycle around the screen centre by
 * mAnglePerFrame degrees per Tick.
 */
using System;
using UnityEngine;

[Serializable]
public class UiCountDown : UiControl
{
    public UiBox mNumber;

    public UiBox mCycle;

    public float mAnglePerFrame;

    private float mAngleCount;

    private UnityEngine.Vector2 pivotPoint;

    public override void Init()
    {
        pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
    }

    public override void Tick(float deltaTime)
    {
        // Adds a fixed angle on each call and ignores deltaTime, so the spin speed follows the
        // tick rate.
        mAngleCount += mAnglePerFrame;
    }

    public virtual void Reset()
    {
        mAngleCount = 0f;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        mNumber.Render(renderState);
        GUIUtility.RotateAroundPivot(mAngleCount, pivotPoint);
        mCycle.Render(renderState);
        // Rotating back undoes the GUI matrix change, so later drawing is not rotated.
        GUIUtility.RotateAroundPivot(- mAngleCount, pivotPoint);
    }

    public override void Main()
    {
    }
}
