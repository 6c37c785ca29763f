/*
 * Draws a texture into a rect as nine slices: the corners keep their texture size, and the edges
 * and the centre stretch to fill the rect. Draw derives each slice's source rect in texture pixels
 * from _StretchRect and the texture size, and each slice's target rect from the rect size. It
 * hands each pair to UiRender.DrawTexture, with one alpha flag computed for the whole texture.
 */
using System;
using UnityEngine;

[Serializable]
public class UiBackgroundPrefab : MonoBehaviour
{
    [Serializable]
    public enum StretchType
    {
        Stretch,
        Tile
    }

    public UnityEngine.Texture2D _Texture = null;

    /// <summary>
    /// Left and top are the widths of the first column and the first row; right and bottom are read
    /// as the texture x and y where the last column and the last row start, not as insets.
    /// </summary>
    public RectOffset _StretchRect = new RectOffset();

    public StretchType _LeftType = StretchType.Stretch;

    public StretchType _RightType = StretchType.Stretch;

    public StretchType _TopType = StretchType.Stretch;

    public StretchType _BottomType = StretchType.Stretch;

    public StretchType _CentenType = StretchType.Stretch;

    public virtual void Draw(Rect rect)
    {
        if (!_Texture)
        {
            return;
        }
        bool hasAlpha = GuiCtrl.HasAlpha(_Texture);
        // A group is opened only when the rect is away from the origin, and drawing is in rect-local
        // coordinates.
        bool needEndGroup = rect.x != 0 || rect.y != 0;
        if (needEndGroup)
        {
            GUI.BeginGroup(rect);
        }
        // Example: a 64x64 texture with left 10, top 10, right 54 and bottom 54 gives 10x10 corner
        // sources at (0,0), (54,0), (0,54) and (54,54), edge strips between them, and a 44x44
        // centre at (10,10).
        Rect LTuv = new Rect(0, 0, _StretchRect.left, _StretchRect.top);
        Rect RTuv = new Rect(_StretchRect.right, 0, _Texture.width - _StretchRect.right, _StretchRect.top);
        Rect LBuv = new Rect(0, _StretchRect.bottom, _StretchRect.left, _Texture.height - _StretchRect.bottom);
        Rect RBuv = new Rect(_StretchRect.right, _StretchRect.bottom, _Texture.width - _StretchRect.right, _Texture.height - _StretchRect.bottom);
        Rect TuvStretch = new Rect(_StretchRect.left, 0, _StretchRect.right - _StretchRect.left, _StretchRect.top);
        Rect BuvStretch = new Rect(_StretchRect.left, _StretchRect.bottom, _StretchRect.right - _StretchRect.left, _Texture.height - _StretchRect.bottom);
        Rect LuvStretch = new Rect(0, _StretchRect.top, _StretchRect.left, _StretchRect.bottom - _StretchRect.top);
        Rect RuvStretch = new Rect(_StretchRect.right, _StretchRect.top, _Texture.width - _StretchRect.right, _StretchRect.bottom - _StretchRect.top);
        Rect CuvStretch = new Rect(_StretchRect.left, _StretchRect.top, _StretchRect.right - _StretchRect.left, _StretchRect.bottom - _StretchRect.top);
        // Target rects are local to the rect: each corner keeps its source size at its own corner,
        // and the edges and the centre take what remains. For a 200x100 rect with the example
        // above, the top edge becomes (10,0,180,10) and the centre becomes (10,10,180,80).
        Rect LTvert = new Rect(0, 0, _StretchRect.left, _StretchRect.top);
        Rect RTvert = new Rect(rect.width - RTuv.width, 0, RTuv.width, _StretchRect.top);
        Rect LBvert = new Rect(0, rect.height - LBuv.height, _StretchRect.left, LBuv.height);
        Rect RBvert = new Rect(rect.width - RBuv.width, rect.height - RBuv.height, RBuv.width, RBuv.height);
        Rect TvertStretch = new Rect(_StretchRect.left, 0, rect.width - LTvert.width - RTvert.width, _StretchRect.top);
        Rect BvertStretch = new Rect(_StretchRect.left, rect.height - BuvStretch.height, rect.width - LBvert.width - RBvert.width, BuvStretch.height);
        Rect LvertStretch = new Rect(0, _StretchRect.top, _StretchRect.left, rect.height - LTvert.height - LBvert.height);
        Rect RvertStretch = new Rect(rect.width - RuvStretch.width, _StretchRect.top, RuvStretch.width, rect.height - RTvert.height - RBvert.height);
        Rect CvertStretch = new Rect(_StretchRect.left, _StretchRect.top, TvertStretch.width, LvertStretch.height);
        // A corner is skipped when its source area is empty, for instance when left is 0 or right
        // equals the texture width.
        if (LTuv.width > 0 && LTuv.height > 0)
        {
            UiRender.DrawTexture(LTvert, _Texture, LTuv, hasAlpha);
        }
        if (RTuv.width > 0 && RTuv.height > 0)
        {
            UiRender.DrawTexture(RTvert, _Texture, RTuv, hasAlpha);
        }
        if (LBuv.width > 0 && LBuv.height > 0)
        {
            UiRender.DrawTexture(LBvert, _Texture, LBuv, hasAlpha);
        }
        if (RBuv.width > 0 && RBuv.height > 0)
        {
            UiRender.DrawTexture(RBvert, _Texture, RBuv, hasAlpha);
        }
        // top
        if (_TopType == StretchType.Stretch)
        {
            // Each edge and the centre is drawn only when its type is Stretch.
            UiRender.DrawTexture(TvertStretch, _Texture, TuvStretch, hasAlpha);
        }
        // bottom
        if (_BottomType == StretchType.Stretch)
        {
            UiRender.DrawTexture(BvertStretch, _Texture, BuvStretch, hasAlpha);
        }
        // left
        if (_LeftType == StretchType.Stretch)
        {
            UiRender.DrawTexture(LvertStretch, _Texture, LuvStretch, hasAlpha);
        }
        // right
        if (_RightType == StretchType.Stretch)
        {
            UiRender.DrawTexture(RvertStretch, _Texture, RuvStretch, hasAlpha);
        }
        // center
        if (_CentenType == StretchType.Stretch)
        {
            UiRender.DrawTexture(CvertStretch, _Texture, CuvStretch, hasAlpha);
        }
        if (needEndGroup)
        {
            GUI.EndGroup();
        }
    }

    public virtual void Main()
    {
    }
}
