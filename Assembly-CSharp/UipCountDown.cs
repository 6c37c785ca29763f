/*
 * Full-page 3-2-1-start countdown drawn with IMGUI. BeginCountDown resets the counters and shows
 * the page. Tick then advances the time, picks which texture to show, fades it once per second,
 * and calls EndCountDown after four seconds to hide the page. DrawPage centers the selected
 * texture at the current fade alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class UipCountDown : UiPage
{
    public Texture2D mTexNumber1;
    public Texture2D mTexNumber2;
    public Texture2D mTexNumber3;
    public Texture2D mTexStart;

    /// <summary>
    /// Current digit: 3, 2 or 1, or 0 for the start texture.
    /// </summary>
    int mCurNum;
    float mTickTime;
    bool mBeginCount;

    float mCurVal;
    float mProcessVal;
    
    public UipCountDown()
    {
    }

    public override void CreateChild()
    {
    }

    public override void Init()
    {
        mCurNum = 0;
        mTickTime = 0;
        mBeginCount = false;
        mCurVal = 0;
        mProcessVal = 0;
    }

    protected override void DrawPage(UiRenderState renderState)
    {
        base.DrawPage(renderState);

        Texture2D curTex = null;
        switch(mCurNum)
        {
        case 0:
            curTex = mTexStart;
            break;
        case 1:
            curTex = mTexNumber1;
            break;
        case 2:
            curTex = mTexNumber2;
            break;
        case 3:
            curTex = mTexNumber3;
            break;
        }
        if(curTex)
        {
            float oldAlpha = GUI.color.a;
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, mCurVal);
            // Centered by halving the spare space: an 800-wide page and a 200-wide texture give x
            // 300.
            int xPos = (GetWidth() - curTex.width) >> 1;
            int yPos = (GetHeight() - curTex.height) >> 1;
            GUI.DrawTexture(new Rect(xPos, yPos, curTex.width, curTex.height), curTex);
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldAlpha);
        }
    }

    protected override void Tick(float deltaTime)
    {
        if(!mBeginCount)
            return;

        mTickTime += deltaTime;
        mProcessVal += deltaTime;
        // mProcessVal wraps every second, so each digit restarts its fade from the start.
        if(mProcessVal > 1.0f)
            mProcessVal -= 1.0f;
        mProcessVal = Mathf.Clamp01(mProcessVal);
        mCurVal = MathExf.EaseInExpo(1f,0f,mProcessVal);

        // Time in [0,1) gives 3, [1,2) gives 2 and [2,3) gives 1; for example, t 1.4 gives
        // ceil(1.6) = 2. From 3 s the start texture shows until the 4 s end.
        if(mTickTime >= 3.0f)
            mCurNum = 0;
        else
            mCurNum = Mathf.CeilToInt(3-mTickTime);

        if(mTickTime >= 4.0f)
            EndCountDown();
    }

    public override void BeginCountDown()
    {
        Start();
        mCurNum = 3;
        mTickTime = 0;
        mBeginCount = true;

        mCurVal = 1.0f;
        mProcessVal = 0;
        Show();
    }

    public override void EndCountDown()
    {
        mBeginCount = false;
        Hide();
    }
}
