using System;
using UnityEngine;

/// <summary>
/// A picture: draws its texture over its rect. With nine-slicing margins the corners keep their
/// pixel size, the edges stretch along one axis and the middle along both.
/// </summary>
[Serializable]
public class UiBox : UiControl
{
    public Texture2D mTexture;

    public NineSlicing mNineSlicing = new NineSlicing();

    public UiBox()
    {
    }

    public UiBox(UiBox other)
        : base(other)
    {
        mTexture = other.mTexture;
        mNineSlicing = other.mNineSlicing;
    }

    public virtual void SetTexture(Texture2D tex)
    {
        mTexture = tex;
    }

    protected override void Draw(UiRenderState renderState)
    {
        // Textures land only in the repaint pass; the other passes have nothing to draw.
        if (Event.current.type != EventType.Repaint)
            return;
        if (!mTexture)
            return;

        Rect rect = GetRect();
        int left = mNineSlicing.mLeft;
        int right = mNineSlicing.mRight;
        int top = mNineSlicing.mTop;
        int bottom = mNineSlicing.mBottom;
        if (left == 0 && right == 0 && top == 0 && bottom == 0)
        {
            GUI.DrawTexture(rect, mTexture, ScaleMode.StretchToFill, true);
            return;
        }

        // Column and row edges in the rect and in the texture: e.g. margins 10 and 10 in a
        // 200 px rect give columns 0-10, 10-190 and 190-200.
        float[] xs = { rect.x, rect.x + left, rect.x + rect.width - right, rect.x + rect.width };
        float[] ys = { rect.y, rect.y + top, rect.y + rect.height - bottom, rect.y + rect.height };
        float[] us = { 0, left, mTexture.width - right, mTexture.width };
        float[] vs = { 0, top, mTexture.height - bottom, mTexture.height };
        for (int row = 0; row < 3; ++row)
        {
            for (int col = 0; col < 3; ++col)
            {
                Rect dest = new Rect(xs[col], ys[row], xs[col + 1] - xs[col], ys[row + 1] - ys[row]);
                if (dest.width <= 0 || dest.height <= 0)
                    continue;
                // Texture coordinates run from the bottom-left corner, so rows are flipped.
                Rect uv = new Rect(us[col] / mTexture.width, 1f - vs[row + 1] / mTexture.height,
                    (us[col + 1] - us[col]) / mTexture.width, (vs[row + 1] - vs[row]) / mTexture.height);
                GUI.DrawTextureWithTexCoords(dest, mTexture, uv, true);
            }
        }
    }

    public override void Main()
    {
    }
}
