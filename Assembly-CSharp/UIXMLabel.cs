/*
 * Turns a markup string into positioned text runs, images and clickable text buttons, then draws
 * them inside the label's rectangle. SetText or Init runs ProcessText, which clears old results,
 * has the XMParser split the text into elements, and calls RefreshTextObject. RefreshTextObject
 * walks the elements with a ProcessParam cursor, wraps lines when multiline is on, and records
 * each finished line as an XMLineData that points into _XMObjectList by index. It then optionally
 * resizes the label to fit and shifts objects for alignment. Tick updates which objects fall
 * inside the label's height, and Draw renders those objects on repaint.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UIXMLabel : UiControl, IXMObjectHost
{
    /// <summary>
    /// Places each object vertically inside its own line when the line's tallest height is greater
    /// than the object's height. ProcessAlign applies it.
    /// </summary>
    public enum ELineAlign
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// Moves each whole line within the label's width. ProcessAlign computes the offset from the
    /// free space left on that line.
    /// </summary>
    public enum ETotalAlign_H
    {
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// Moves the whole block of lines within the label's height. ProcessAlign uses the summed line
    /// heights and spacing.
    /// </summary>
    public enum ETotalAlign_V
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// Holds both whole-block alignments. The label keeps its own instance, and SetTotalAlign
    /// changes that instance in place.
    /// </summary>
    [System.Serializable]
    public class TotalAlign
    {
        public TotalAlign()
        {
            _Horizontal = ETotalAlign_H.Left;
            _Vertical = ETotalAlign_V.Top;
        }

        /// <summary>
        /// Copies field by field, so a cloned label gets its own instance rather than sharing the
        /// source's. A null argument throws.
        /// </summary>
        public TotalAlign(TotalAlign other)
        {
            _Horizontal = other._Horizontal;
            _Vertical = other._Vertical;
        }

        // Horizontal align
        public ETotalAlign_H _Horizontal = ETotalAlign_H.Left;

        // Vertical align
        public ETotalAlign_V _Vertical = ETotalAlign_V.Top;
    }

    /// <summary>
    /// Holds the two flags that ProcessAutoSize reads. When either flag is set, the label's width
    /// or height is replaced by the measured content size after each rebuild that asks for auto
    /// size.
    /// </summary>
    [System.Serializable]
    private class AutoSize
    {
        public AutoSize()
        {
            _Width = false;
            _Height = false;
        }

        public AutoSize(AutoSize other)
        {
            _Width = other._Width;
            _Height = other._Height;
        }

        // Auto size of width
        public bool _Width = false;

        // Auto size of height
        public bool _Height = false;
    }

    /// <summary>
    /// Holds the record for one laid-out line. It keeps the summed width of the line's objects, its
    /// tallest object height, and an inclusive index range into _XMObjectList. The range is -1..-1
    /// and the count is 0 for a line that holds only a line break.
    /// </summary>
    [System.Serializable]
    private class XMLineData
    {
        public XMLineData()
        {
            mIndex = 0;
            mMaxWidth = 0;
            mMaxHeight = 0;
            // The value -1 means the line has no objects. Loops over the range still start at -1,
            // and IsObjectIndexValid stops them at once.
            mFisrtObjectIndex = -1;
            mLastObjectIndex = -1;
            mObjectCount = 0;
        }

        public virtual void SetIndex(int index) { mIndex = index; }
        public virtual int GetIndex() { return mIndex; }

        public virtual void SetMaxWidth(int maxWidth) { mMaxWidth = maxWidth; }
        public virtual int GetMaxWidth() { return mMaxWidth; }

        public virtual void SetMaxHeight(int maxHeight) { mMaxHeight = maxHeight; }
        public virtual int GetMaxHeight() { return mMaxHeight; }

        public virtual void SetFirstObjectIndex(int firstObjectIndex) { mFisrtObjectIndex = firstObjectIndex; }
        public virtual int GetFirstObjectIndex() { return mFisrtObjectIndex; }

        public virtual void SetLastObjectIndex(int lastObjectIndex) { mLastObjectIndex = lastObjectIndex; }
        public virtual int GetLastObjectIndex() { return mLastObjectIndex; }

        public virtual void SetObjectCount(int count) { mObjectCount = count; }
        public virtual int GetObjectCount() { return mObjectCount; }

        /// <summary>
        /// Decides blankness only from the count, so ProcessAlign skips these lines without reading
        /// the index range.
        /// </summary>
        public virtual bool IsBlank() { return mObjectCount == 0; }

        //----------------------------------------
        // Property

        // Index
        int mIndex = 0;

        // Max width
        int mMaxWidth = 0;

        // Max height
        int mMaxHeight = 0;

        // Index of the first xm object
        int mFisrtObjectIndex = -1;

        // Index of the last xm object
        int mLastObjectIndex = -1;

        // Count of the xm object
        int mObjectCount = 0;
    }

    // Information used when processing text
    [System.Serializable]
    protected class ProcessParam
    {
        /// <summary>
        /// Layout cursor for a single build pass. CreateTextObject creates a new one each time, so
        /// every rebuild starts at (0,0) with no current style. mCurX and mCurLineWidth grow
        /// together and reset together. mCurY moves down only when a line is completed.
        /// </summary>
        public ProcessParam()
        {
            mLineMaxWidth = 0;
            mLineSpace = 0;

            mLineIndex = 0;
            mRowCount = 0;

            mCurX = 0;
            mCurY = 0;
            mCurLineWidth = 0;
            mCurMaxHeight = 0;

            mAutoSizeWidth = false;

            mCurXMTextStyle = null;
            mCurXMTextureStyle = null;
        }

        public virtual int GetCurX() { return mCurX; }
        public virtual int GetCurY() { return mCurY; }

        /// <summary>
        /// Both checks test the same count. A line is "first" and "blank" at once only while
        /// nothing has been placed on it.
        /// </summary>
        public virtual bool IsCurLineFirst() { return mRowCount == 0; }
        public virtual bool IsBlankLine() { return mRowCount == 0; }
        public virtual int GetRowCount() { return mRowCount; }

        public virtual int GetCurLineWidth() { return mCurLineWidth; }

        public virtual int GetCurMaxHeight() { return mCurMaxHeight; }

        public virtual bool IsAutoSizeWidth() { return mAutoSizeWidth; }
        public virtual void SetAutoSizeWidth(bool auto) { mAutoSizeWidth = auto; }

        public virtual XMTextStyle GetCurTextStyle() { return mCurXMTextStyle; }
        public virtual void SetCurTextStyle(XMTextStyle style) { mCurXMTextStyle = style; }

        public virtual XMTextureStyle GetCurTextureStyle() { return mCurXMTextureStyle; }
        public virtual void SetCurTextureStyle(XMTextureStyle style) { mCurXMTextureStyle = style; }

        public virtual void SetLineMaxWidth(int width) { mLineMaxWidth = width; }
        public virtual int GetLineMaxWidth() { return mLineMaxWidth; }

        public virtual void SetLineSpace(int space) { mLineSpace = space; }
        public virtual int GetLineSpace() { return mLineSpace; }

        /// <summary>
        /// Example: line max width 200 with the cursor at 150 gives 50. After an object wider than
        /// the remaining space has been placed, the result is negative. Every later width test in
        /// the text loop then forces a wrap.
        /// </summary>
        public virtual int GetRestLineWidth() { return mLineMaxWidth - mCurX; }

        /// <summary>
        /// Reads the object's width and height, so the caller must set its rect before calling. A
        /// null object changes nothing, including the row count.
        /// </summary>
        public virtual void AddObjectInLine(XMObject xmObject)
        {
            if (xmObject == null) { return; }

            mRowCount++;

            UpdateCurLineInfo(xmObject.GetWidth(), xmObject.GetHeight());
        }

        /// <summary>
        /// Moves down by the tallest height on the line plus line spacing. Example: max height 16
        /// and spacing 2 move Y from 0 to 18. A line with height 0 still adds the spacing.
        /// </summary>
        public virtual void CompleteNewLine()
        {
            mLineIndex++;
            mRowCount = 0;

            mCurX = 0;
            mCurY += mCurMaxHeight + mLineSpace;
            mCurLineWidth = 0;
            mCurMaxHeight = 0;
        }

        /// <summary>
        /// Width adds up, while height keeps only the tallest object seen on the line.
        /// </summary>
        public virtual void UpdateCurLineInfo(int width, int height)
        {
            mCurX += width;
            mCurLineWidth += width;

            if (height > mCurMaxHeight) { mCurMaxHeight = height; }
        }

        /// <summary>
        /// Can only raise the line height, never lower it. Line-break elements use this to give
        /// otherwise empty lines a height.
        /// </summary>
        public virtual void UpdateCurLineHeight(int height)
        {
            if (height > mCurMaxHeight) { mCurMaxHeight = height; }
        }

        //----------------------------------------
        // Property

        // Max width of line
        int mLineMaxWidth = 0;

        // Distance between line and line
        int mLineSpace = 0;

        // Current index of line
        int mLineIndex = 0;

        // Count of xmobject in current line
        int mRowCount = 0;

        // For absolute pos
        int mCurX = 0;
        /// <summary>
        /// Top of the current line, relative to the label.
        /// </summary>
        int mCurY = 0;

        // Store width of current line
        int mCurLineWidth = 0;

        // Store height of current line
        int mCurMaxHeight = 0;

        // Is using auto size of specify width
        bool mAutoSizeWidth = false;

        // Store current xm text style
        XMTextStyle mCurXMTextStyle = null;

        // Store current xm texture style
        XMTextureStyle mCurXMTextureStyle = null;
    }

    // Default height of line
    int _DefaultLineHeight = 12;

    // Default space of line and line
    int _DefaultLineSpace = 0;

    // Auto size
    AutoSize _AutoSize = new AutoSize();

    // Align of line
    ELineAlign _LineAlign = ELineAlign.Top;

    // Total align
    TotalAlign _TotalAlign = new TotalAlign();

    // Text show
    string _Text = string.Empty;

    // Font
    UIFont _Font = new UIFont();

    // Text style
    UITextStyle _TextStyle = new UITextStyle();

    // Is multiline
    bool _IsMultiline = false;

    // Texture draw type
    UITexDrawType _TextureDrawType = new UITexDrawType();

    // Texture alpha setting
    UITexAlphaSetting _TextureAlphaSetting = new UITexAlphaSetting();

    // Refresh when size changed
    bool _RefreshWhenSizeChanged = true;

    // Callback
    IXMLabelCallback _Callback = null;

    // Xm parser
    XMParser _XMParser = new XMParser();

    // List of xm object
    List<XMObject> _XMObjectList = new List<XMObject>();

    // List of xm line data
    List<XMLineData> _XMLineDataList = new List<XMLineData>();

    // Default xm text style
    XMTextStyle _DefaultXMTextStyle = null;

    // Default xm texture style
    XMTextureStyle _DefaultXMTextureStyle = null;

    //========================================
    public UIXMLabel()
    {

    }

    /// <summary>
    /// Copies only the settings, building new instances for the reference-type settings. The
    /// parser, object list, line list, default styles and callback are not copied, so the copy
    /// shows nothing until it processes its text, for example in Init. Refresh-on-resize is
    /// switched on whatever the source had.
    /// </summary>
    public UIXMLabel(UIXMLabel other)
        : base(other)
    {
        _DefaultLineHeight = other._DefaultLineHeight;
        _DefaultLineSpace = other._DefaultLineSpace;
        _AutoSize = new AutoSize(other._AutoSize);
        _LineAlign = other._LineAlign;
        _TotalAlign = new TotalAlign(other._TotalAlign);
        _Text = other._Text;
        _Font = new UIFont(other._Font);
        _TextStyle = new UITextStyle(other._TextStyle);
        _IsMultiline = other._IsMultiline;
        _TextureDrawType = new UITexDrawType(other._TextureDrawType);
        _TextureAlphaSetting = new UITexAlphaSetting(other._TextureAlphaSetting);

        _RefreshWhenSizeChanged = true;
    }

    //----------------------------------------
    public virtual void RegisterCallback(IXMLabelCallback callback) { _Callback = callback; }
    /// <summary>
    /// Only one callback is held. Registering again replaces it, and after this call button clicks
    /// reach no one.
    /// </summary>
    public virtual void UnregisterCallback() { _Callback = null; }

    /// <summary>
    /// Every call reparses and rebuilds with auto size, even when the text has not changed.
    /// </summary>
    public virtual void SetText(string text)
    {
        _Text = text;
        ProcessText();
    }

    public virtual string GetText() { return _Text; }

    /// <summary>
    /// Changes only the stored style. Objects already built keep their draw styles until the next
    /// rebuild, when UpdateDefaultTextStyle copies the color into the default style.
    /// </summary>
    public virtual void SetTextColor(Color color)
    {
        _TextStyle.SetColor(color);
    }

    public virtual bool IsMultiline() { return _IsMultiline; }
    /// <summary>
    /// A change rebuilds objects from the already parsed elements. The text is not parsed again.
    /// </summary>
    public virtual void SetMultiline(bool multiline)
    {
        bool multiline_Old = _IsMultiline;
        _IsMultiline = multiline;

        if (multiline_Old != _IsMultiline)
        {
            RefreshTextObject(true);
        }
    }

    /// <summary>
    /// Only moves existing objects. Wrapping and sizes stay as they are.
    /// </summary>
    public virtual void SetLineAlign(ELineAlign align)
    {
        ELineAlign lineAlign_Old = _LineAlign;
        _LineAlign = align;

        if (lineAlign_Old != _LineAlign)
        {
            ProcessAlign();
        }
    }

    /// <summary>
    /// ProcessAlign recomputes every position starting from the origin. Switching back to Left/Top
    /// therefore resets objects to their plain layout and does not add offsets on top of the old
    /// ones.
    /// </summary>
    public virtual void SetTotalAlign(ETotalAlign_H horizontal, ETotalAlign_V vertical)
    {
        ETotalAlign_H hor_Old = _TotalAlign._Horizontal;
        ETotalAlign_V ver_Old = _TotalAlign._Vertical;

        _TotalAlign._Horizontal = horizontal;
        _TotalAlign._Vertical = vertical;

        if (_TotalAlign._Horizontal != hor_Old || _TotalAlign._Vertical != ver_Old)
        {
            ProcessAlign();
        }
    }

    /// <summary>
    /// A change rebuilds with auto size. Turning a flag off leaves the label at the size it was
    /// last given and does not restore an earlier size.
    /// </summary>
    public virtual void SetAutoSize(bool width, bool height)
    {
        if (_AutoSize == null) { return; }

        bool widthOld = _AutoSize._Width;
        bool heightOld = _AutoSize._Height;

        _AutoSize._Width = width;
        _AutoSize._Height = height;

        if (_AutoSize._Width != widthOld || _AutoSize._Height != heightOld)
        {
            RefreshTextObject(true);
        }
    }

    /// <summary>
    /// Height given to an empty line that a line break ends when the break sets no height of its
    /// own.
    /// </summary>
    public virtual int GetDefaultLineHeight() { return _DefaultLineHeight; }
    public virtual int GetDefaultLineSpace() { return _DefaultLineSpace; }

    /// <summary>
    /// Used for every width test while wrapping. Wrapping text calls it once for each character
    /// added.
    /// </summary>
    public static Vector2 CalcTextSize(string text, UIDrawTexFontStyle drawTexFontStyle)
    {
        return UIDraw.CalcTexFontSize(text, drawTexFontStyle);
    }

    //----------------------------------------
    protected virtual void ClearAllContain()
    {
        // Drops the parsed elements first, then the built objects and line records.
        this.ClearParse();
        this.ClearTextObject();
    }

    protected virtual void ClearParse() { _XMParser.ClearParse(); }

    /// <summary>
    /// Both lists must be cleared together, because line records hold indices into the object list.
    /// A line list left over would point at the wrong objects.
    /// </summary>
    protected virtual void ClearTextObject()
    {
        this.ClearChild();

        _XMObjectList.Clear();

        _XMLineDataList.Clear();
    }

    /// <summary>
    /// Rebuilds objects from the current parse result. When every alignment is at its default (Top
    /// line align, Left, Top), ProcessAlign is skipped because CreateTextObject already puts
    /// objects at exactly those positions.
    /// </summary>
    protected virtual void RefreshTextObject(bool autoSize)
    {
        this.ClearTextObject();

        this.CreateTextObject();

        if (autoSize) { this.ProcessAutoSize(); }

        if (_LineAlign != ELineAlign.Top ||
            _TotalAlign._Horizontal != ETotalAlign_H.Left ||
            _TotalAlign._Vertical != ETotalAlign_V.Top)
        {
            this.ProcessAlign();
        }
    }

    protected virtual XMTextStyle GetDefaultTextStyle() { return _DefaultXMTextStyle; }
    /// <summary>
    /// Creates the default style once, then copies the label's font and text style into it on every
    /// rebuild. Shadow and edge colors are copied only when those effects are on. An enabled
    /// underline has its color set to Color.clear.
    /// </summary>
    protected virtual void UpdateDefaultTextStyle()
    {
        if (_DefaultXMTextStyle == null) { _DefaultXMTextStyle = new XMTextStyle(); }
        if (_DefaultXMTextStyle == null) { return; }

        _DefaultXMTextStyle.SetFontSize(_Font.GetFontSize());
        _DefaultXMTextStyle.SetFont(_Font.GetFont());
        _DefaultXMTextStyle.SetFontStyle(_Font.GetFontStyle());

        _DefaultXMTextStyle.SetColor(_TextStyle.GetColor());
        _DefaultXMTextStyle.SetUseShadow(_TextStyle.IsUseShadow());
        if (_TextStyle.IsUseShadow()) { _DefaultXMTextStyle.SetShadow(_TextStyle.GetShadowColor()); }
        _DefaultXMTextStyle.SetUseEdge(_TextStyle.IsUseEdge());
        if (_TextStyle.IsUseEdge()) { _DefaultXMTextStyle.SetEdge(_TextStyle.GetEdgeColor()); }
        _DefaultXMTextStyle.SetUseUnderline(_TextStyle.IsUseUnderline());
        if (_TextStyle.IsUseUnderline()) { _DefaultXMTextStyle.SetUnderline(Color.clear); }
    }

    protected virtual XMTextureStyle GetDefaultTextureStyle() { return _DefaultXMTextureStyle; }
    /// <summary>
    /// Auto alpha blend is the opposite of the force flag, so forcing turns automatic blending off
    /// and applies the explicit blend value.
    /// </summary>
    protected virtual void UpdateDefaultTextureStyle()
    {
        if (_DefaultXMTextureStyle == null) { _DefaultXMTextureStyle = new XMTextureStyle(); }
        if (_DefaultXMTextureStyle == null) { return; }

        _DefaultXMTextureStyle.SetDrawType(_TextureDrawType._DrawType);
        _DefaultXMTextureStyle.SetAlignVertical(_TextureDrawType._TexAlignVertical);
        _DefaultXMTextureStyle.SetAlignHorizontal(_TextureDrawType._TexAlignHorizontal);

        _DefaultXMTextureStyle.SetAutoAlphaBlend(!_TextureAlphaSetting._IsForce);
        _DefaultXMTextureStyle.SetAlphaBlend(_TextureAlphaSetting._AlphaBlend);
    }

    // Complete new line
    protected virtual void CompleteNewLine(ProcessParam processParam)
    {
        // The objects of the current line are always the last GetRowCount entries of the object
        // list, because each add appends one object and bumps the row count. Example: 7 objects
        // with row count 3 give indices 4 to 6. The new line's index equals the number of lines
        // already recorded.
        if (processParam == null) { return; }

        int lineIndex = _XMLineDataList.Count;

        int start_ObjectIndex = _XMObjectList.Count - processParam.GetRowCount();
        int end_objectIndex = _XMObjectList.Count - 1;

        XMLineData xmLineData = new XMLineData();
        xmLineData.SetIndex(lineIndex);
        xmLineData.SetMaxWidth(processParam.GetCurLineWidth());
        xmLineData.SetMaxHeight(processParam.GetCurMaxHeight());
        xmLineData.SetObjectCount(processParam.GetRowCount());

        if (processParam.IsBlankLine())
        {
            xmLineData.SetFirstObjectIndex(-1);
            xmLineData.SetLastObjectIndex(-1);
        }
        else
        {
            xmLineData.SetFirstObjectIndex(start_ObjectIndex);
            xmLineData.SetLastObjectIndex(end_objectIndex);
        }

        _XMLineDataList.Add(xmLineData);

        // Must run after the record is built, because it resets the row count, width and height
        // that the record copies.
        processParam.CompleteNewLine();
    }

    /// <summary>
    /// Parsing has to finish before objects are built, since the build reads the parser's element
    /// list.
    /// </summary>
    protected virtual void ProcessText()
    {
        this.ClearAllContain();

        this.ParserText();

        this.RefreshTextObject(true);
    }

    /// <summary>
    /// Parse results stay in the parser, so later rebuilds such as a resize or a multiline change
    /// reuse them without parsing again.
    /// </summary>
    void ParserText()
    {
        _XMParser.SetText(_Text);

        _XMParser.BeginParse();
    }

    // Create text object
    void CreateTextObject()
    {
        // The defaults are refreshed first so the style lookups below see the label's current font
        // and colors.
        this.UpdateDefaultTextStyle();
        this.UpdateDefaultTextureStyle();

        ProcessParam processParam = new ProcessParam();
        // The wrap width is the label's width at build time. With auto-size width, text and images
        // skip wrapping, so this limit has no effect there.
        processParam.SetLineMaxWidth(this.GetWidth());
        processParam.SetAutoSizeWidth(_AutoSize._Width);
        processParam.SetLineSpace(GetDefaultLineSpace());

        List<XMElement> xmElementList = _XMParser.GetElementList();
        for (int i = 0; i < xmElementList.Count; i++)
        {
            ProcessElement(xmElementList[i], processParam);
        }

        // A trailing line with objects is recorded here. A line already ended by a line break was
        // recorded then. The empty line that follows a final break is not recorded.
        if (!processParam.IsBlankLine())
        {
            this.CompleteNewLine(processParam);
        }

        // Objects become children only after all of them are positioned and every line is
        // recorded.
        this.AddChild(_XMObjectList.ToArray());
    }

    /// <summary>
    /// Picks the style to resolve from. The element's own style comes first and receives the
    /// current and default styles. Next comes the current style from the latest style element, then
    /// the default style, and finally a new empty style. Returns null when processParam is null.
    /// </summary>
    protected virtual UIDrawTexFontStyle CreateUIDrawTexFontStyle(XMTextStyle myStyle, ProcessParam processParam)
    {
        if (processParam == null) { return null; }

        UIDrawTexFontStyle resultStyle = null;

        XMTextStyle defaultStyle = GetDefaultTextStyle();
        XMTextStyle curStyle = processParam.GetCurTextStyle();

        if (myStyle != null)
        {
            resultStyle = myStyle.GetUIDrawTexFontStyle(curStyle, defaultStyle);
        }
        else if (curStyle != null)
        {
            resultStyle = curStyle.GetUIDrawTexFontStyle(defaultStyle);
        }
        else if (defaultStyle != null)
        {
            resultStyle = defaultStyle.ToUIDrawTexFontStyle();
        }
        else
        {
            resultStyle = new UIDrawTexFontStyle();
        }

        return resultStyle;
    }

    /// <summary>
    /// Same lookup as the text-style method above, with the button's normal style placed between
    /// its own style and the current style. Hover and press styles are resolved this way.
    /// </summary>
    protected virtual UIDrawTexFontStyle CreateUIDrawTexFontStyle_FromNormal(XMTextStyle myStyle, XMTextStyle normalStyle, ProcessParam processParam)
    {
        if (processParam == null) { return null; }

        UIDrawTexFontStyle resultStyle = null;

        XMTextStyle defaultStyle = GetDefaultTextStyle();
        XMTextStyle curStyle = processParam.GetCurTextStyle();

        if (myStyle != null)
        {
            resultStyle = myStyle.GetUIDrawTexFontStyle(normalStyle, curStyle, defaultStyle);
        }
        else if (normalStyle != null)
        {
            resultStyle = normalStyle.GetUIDrawTexFontStyle(curStyle, defaultStyle);
        }
        else if (curStyle != null)
        {
            resultStyle = curStyle.GetUIDrawTexFontStyle(defaultStyle);
        }
        else if (defaultStyle != null)
        {
            resultStyle = defaultStyle.ToUIDrawTexFontStyle();
        }
        else
        {
            resultStyle = new UIDrawTexFontStyle();
        }

        return resultStyle;
    }

    /// <summary>
    /// Same lookup order as for text, for images: own style, then current style, then default, then
    /// a new style.
    /// </summary>
    protected virtual UIDrawTextureStyle CreateUIDrawTextureStyle(XMTextureStyle myStyle, ProcessParam processParam)
    {
        if (processParam == null) { return null; }

        UIDrawTextureStyle resultStyle = null;

        XMTextureStyle defaultStyle = GetDefaultTextureStyle();
        XMTextureStyle curStyle = processParam.GetCurTextureStyle();

        if (myStyle != null)
        {
            resultStyle = myStyle.GetUIDrawTextureStyle(curStyle, defaultStyle);
        }
        else if (curStyle != null)
        {
            resultStyle = curStyle.GetUIDrawTextureStyle(defaultStyle);
        }
        else if (defaultStyle != null)
        {
            resultStyle = defaultStyle.ToUIDrawTextureStyle();
        }
        else
        {
            resultStyle = new UIDrawTextureStyle();
        }

        return resultStyle;
    }

    /// <summary>
    /// Texture version of the lookup that includes a normal style, placed second in the order.
    /// </summary>
    protected virtual UIDrawTextureStyle CreateUIDrawTextureStyle_FromStyle(XMTextureStyle myStyle, XMTextureStyle normalStyle, ProcessParam processParam)
    {
        if (processParam == null) { return null; }

        UIDrawTextureStyle resultStyle = null;

        XMTextureStyle defaultStyle = GetDefaultTextureStyle();
        XMTextureStyle curStyle = processParam.GetCurTextureStyle();

        if (myStyle != null)
        {
            resultStyle = myStyle.GetUIDrawTextureStyle(normalStyle, curStyle, defaultStyle);
        }
        else if (normalStyle != null)
        {
            resultStyle = normalStyle.GetUIDrawTextureStyle(curStyle, defaultStyle);
        }
        else if (curStyle != null)
        {
            resultStyle = curStyle.GetUIDrawTextureStyle(defaultStyle);
        }
        else if (defaultStyle != null)
        {
            resultStyle = defaultStyle.ToUIDrawTextureStyle();
        }
        else
        {
            resultStyle = new UIDrawTextureStyle();
        }

        return resultStyle;
    }

    /// <summary>
    /// Dispatches on element type. A null element is ignored, and an unknown type is logged and
    /// skipped, so the rest of the text is still laid out.
    /// </summary>
    protected virtual void ProcessElement(XMElement element, ProcessParam processParam)
    {
        if (element == null) { return; }

        if (element.GetEleType() == XMElement.EType.Text) { ProcessElement_Text(element, processParam); }
        else if (element.GetEleType() == XMElement.EType.TextStyle) { ProcessElement_TextStyle(element, processParam); }
        else if (element.GetEleType() == XMElement.EType.Image) { ProcessElement_Image(element, processParam); }
        else if (element.GetEleType() == XMElement.EType.BR) { ProcessElement_BR(element, processParam); }
        else if (element.GetEleType() == XMElement.EType.TextBtn) { ProcessElement_TextBtn(element, processParam); }
        else { DebugLog.Error("Can not process element type :" + element.GetEleType()); }
    }

    /// <summary>
    /// Builds one or more text objects from a text element. With auto-size width or single-line
    /// mode, the whole string becomes one object. In multiline mode it is cut into runs that fit
    /// the rest of each line. Empty text adds nothing.
    /// </summary>
    protected virtual void ProcessElement_Text(XMElement orgElement, ProcessParam processParam)
    {
        XMElement_Text element = orgElement as XMElement_Text;
        if (element == null) { return; }

        string text = element.GetText();
        if (string.IsNullOrEmpty(text)) { return; }

        XMTextStyle xmStyle = element.GetTextStyle();
        UIDrawTexFontStyle drawStyle = this.CreateUIDrawTexFontStyle(xmStyle, processParam);
        if (drawStyle == null)
        {
            DebugLog.Error("Can not get UIDrawTexFontStyle");
            return;
        }
        
        string curStr = string.Empty;
        Vector2 textSize = new Vector2();
        if (processParam.IsAutoSizeWidth())
        {
            textSize = UIXMLabel.CalcTextSize(text, drawStyle);

            this._AddTextObject(element, text, drawStyle, textSize, processParam);
        }
        else
        {
            // Grows the run one character at a time and measures it after each character. This
            // costs one measurement per character.
            if (this.IsMultiline())
            {
                Vector2 tempSize = new Vector2();

                for (int i = 0; i < text.Length; i++)
                {
                    curStr += text[i];

                    tempSize = UIXMLabel.CalcTextSize(curStr, drawStyle);
                    // The test uses >=, so a run that exactly fills the remaining width also
                    // wraps. Example: with 100 left, if "abc" measures 100, "ab" is placed and "c"
                    // moves to the next line.
                    if (tempSize.x >= processParam.GetRestLineWidth())
                    {
                        if (curStr.Length == 1 && processParam.IsCurLineFirst())            // If is first char of line and need new line, then add this char then continue
                        {
                            this._AddTextObject(element, curStr, drawStyle, textSize, processParam);
                            this.CompleteNewLine(processParam);
                            curStr = string.Empty;
                            textSize = Vector2.zero;
                        }
                        else
                        {
                            // Drops the character that overflowed and places the run that fit,
                            // using the size measured on the previous pass. It then ends the line
                            // and starts the new run with that character. Example: 50 left, "ab" =
                            // 40, "abc" = 55 gives "ab" at width 40, then "c" begins the next
                            // line.
                            curStr = curStr.Remove(curStr.Length - 1, 1);

                            this._AddTextObject(element, curStr, drawStyle, textSize, processParam);
                            this.CompleteNewLine(processParam);
                            curStr = string.Empty;

                            curStr += text[i];
                            textSize = UIXMLabel.CalcTextSize(curStr, drawStyle);
                        }
                    }
                    else
                    {
                        textSize = tempSize;
                    }
                }

                // The last run is placed without ending the line, so the next element continues on
                // the same line.
                if (!string.IsNullOrEmpty(curStr))
                {
                    this._AddTextObject(element, curStr, drawStyle, textSize, processParam);
                }
            }
            else
            {
                // In single-line mode the run is never split and may run past the label's width.
                textSize = UIXMLabel.CalcTextSize(text, drawStyle);

                this._AddTextObject(element, text, drawStyle, textSize, processParam);
            }
        }
    }

    /// <summary>
    /// Places the object at the cursor, adds it to the list, and then advances the cursor. SetRect
    /// must come before AddObjectInLine, because that call reads the object's size. The measured
    /// size is cut to whole pixels. Returns false only when the factory does not give a text
    /// object.
    /// </summary>
    protected virtual bool _AddTextObject(XMElement_Text element, string text, UIDrawTexFontStyle drawStyle, Vector2 textSize, ProcessParam processParam)
    {
        XMObject_Text xmObjText = XMObjectFactory.CreateXMObject(XMObject.EType.Text) as XMObject_Text;
        if (xmObjText == null)
        {
            DebugLog.Error("Can not create XMObject_Text");
            return false;
        }

        xmObjText.SetHost(this);
        xmObjText.SetElement(element);
        xmObjText.SetRect(processParam.GetCurX(), processParam.GetCurY(),
                            (int)textSize.x, (int)textSize.y);

        xmObjText.SetText(text);
        xmObjText.SetDrawTextStyle(drawStyle);

        _XMObjectList.Add(xmObjText);

        processParam.AddObjectInLine(xmObjText);

        return true;
    }

    /// <summary>
    /// Sets the style for all following text and buttons until the next style element. A null or
    /// empty style clears it, so later elements fall back to the defaults.
    /// </summary>
    protected virtual void ProcessElement_TextStyle(XMElement orgElement, ProcessParam processParam)
    {
        XMElement_TextStyle element = orgElement as XMElement_TextStyle;
        if (element == null) { return; }

        XMTextStyle xmStyle = element.GetTextStyle();
        if (XMTextStyle.IsNullOrEmpty(xmStyle))
        {
            processParam.SetCurTextStyle(null);
        }
        else
        {
            processParam.SetCurTextStyle(xmStyle);
        }
    }

    /// <summary>
    /// Images with zero or negative size are skipped. Their size comes from the element, not from
    /// loading the texture.
    /// </summary>
    protected virtual void ProcessElement_Image(XMElement orgElement, ProcessParam processParam)
    {
        XMElement_Image element = orgElement as XMElement_Image;
        if (element == null) { return; }

        if (element.GetTextureWidth() <= 0 || element.GetTextureHeight() <= 0) { return; }

        XMTextureStyle xmStyle = element.GetTextureStyle();
        UIDrawTextureStyle drawStyle = this.CreateUIDrawTextureStyle(xmStyle, processParam);
        if (drawStyle == null)
        {
            DebugLog.Error("Can not get UIDrawTextureStyle");
            return;
        }

        if (processParam.IsAutoSizeWidth())
        {
            this._AddImageObject(element, drawStyle, processParam);
        }
        else
        {
            if (this.IsMultiline())
            {
                // Wraps before an image that does not fit, but only when the line already has
                // objects. An image wider than the whole line is still placed on its own line and
                // overflows. The test uses >, so an image that exactly fills the rest of the line
                // stays on it.
                if (element.GetTextureWidth() > processParam.GetRestLineWidth() && !processParam.IsCurLineFirst())
                {
                    this.CompleteNewLine(processParam);
                }

                this._AddImageObject(element, drawStyle, processParam);
            }
            else
            {
                this._AddImageObject(element, drawStyle, processParam);
            }
        }
    }

    /// <summary>
    /// Uses the element's declared texture size for the rect, so layout does not depend on the
    /// texture being loaded.
    /// </summary>
    protected virtual bool _AddImageObject(XMElement_Image element, UIDrawTextureStyle drawStyle, ProcessParam processParam)
    {
        XMObject_Image xmObjImg = XMObjectFactory.CreateXMObject(XMObject.EType.Image) as XMObject_Image;
        if (xmObjImg == null)
        {
            DebugLog.Error("Can not create XMObject_Image");
            return false;
        }

        int width = element.GetTextureWidth();
        int height = element.GetTextureHeight();
        string texturePath = element.GetTexturePath();

        xmObjImg.SetHost(this);
        xmObjImg.SetElement(element);
        xmObjImg.SetRect(processParam.GetCurX(), processParam.GetCurY(),
                            width, height);

        xmObjImg.SetTexturePath(texturePath);
        xmObjImg.SetDrawTextureStyle(drawStyle);

        _XMObjectList.Add(xmObjImg);

        processParam.AddObjectInLine(xmObjImg);

        return true;
    }


    /// <summary>
    /// Ignored in single-line mode. On an empty line, the break gives the line its own height or
    /// the default 12, so blank lines keep their space. On a line with objects, only an explicit
    /// height can make the line taller. Example: two breaks in a row end the text line and then
    /// record a blank line of height 12.
    /// </summary>
    protected virtual void ProcessElement_BR(XMElement orgElement, ProcessParam processParam)
    {
        XMElement_BR element = orgElement as XMElement_BR;
        if (element == null) { return; }

        if (this.IsMultiline())
        {
            if (processParam.IsCurLineFirst())
            {
                if (element.IsSpecifyHeight())
                {
                    processParam.UpdateCurLineHeight(element.GetSpecifyHeight());
                }
                else
                {
                    processParam.UpdateCurLineHeight(this.GetDefaultLineHeight());
                }
            }
            else
            {
                if (element.IsSpecifyHeight())
                {
                    processParam.UpdateCurLineHeight(element.GetSpecifyHeight());
                }
            }

            this.CompleteNewLine(processParam);
        }
    }

    /// <summary>
    /// Resolves the normal, hover and press styles first. If any of them is missing, nothing is
    /// built. Wrapping then works the same way as for plain text, with widths measured in the
    /// normal style.
    /// </summary>
    protected virtual void ProcessElement_TextBtn(XMElement orgElement, ProcessParam processParam)
    {
        XMElement_TextBtn element = orgElement as XMElement_TextBtn;
        if (element == null) { return; }

        string text = element.GetText();
        if (string.IsNullOrEmpty(text)) { return; }

        XMTextStyle xmStyle_Normal = element.GetTextStyle_Normal();
        UIDrawTexFontStyle drawStyle_Normal = this.CreateUIDrawTexFontStyle(xmStyle_Normal, processParam);
        if (drawStyle_Normal == null)
        {
            DebugLog.Error("Can not get UIDrawTexFontStyle normal");
            return;
        }

        XMTextStyle xmTextStyle_Hover = element.GetTextStyle_Hover();
        UIDrawTexFontStyle drawStyle_Hover = this.CreateUIDrawTexFontStyle_FromNormal(xmTextStyle_Hover, xmStyle_Normal, processParam);
        if (drawStyle_Hover == null)
        {
            DebugLog.Error("Can not get UIDrawTexFontStyle hover");
            return;
        }

        XMTextStyle xmTextStyle_Press = element.GetTextStyle_Press();
        UIDrawTexFontStyle drawStyle_Press = this.CreateUIDrawTexFontStyle_FromNormal(xmTextStyle_Press, xmStyle_Normal, processParam);
        if (drawStyle_Press == null)
        {
            DebugLog.Error("Can not get UIDrawTexFontStyle press");
            return;
        }

        string curStr = string.Empty;
        Vector2 textSize = new Vector2();
        if (processParam.IsAutoSizeWidth())
        {
            textSize = UIXMLabel.CalcTextSize(text, drawStyle_Normal);

            this._AddTextBtnObject(element, text, textSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, null);
        }
        else
        {
            if (this.IsMultiline())
            {
                // Collects the pieces one button is split into, so they can be linked to each
                // other afterwards.
                List<XMObject_TextBtn> sameTextBtnList = new List<XMObject_TextBtn>();

                Vector2 tempSize = new Vector2();

                for (int i = 0; i < text.Length; i++)
                {
                    curStr += text[i];

                    tempSize = UIXMLabel.CalcTextSize(curStr, drawStyle_Normal);
                    if (tempSize.x >= processParam.GetRestLineWidth())
                    {
                        if (curStr.Length == 1 && processParam.IsCurLineFirst())            // If is first char of line and need new line, then add this char then continue
                        {
                            this._AddTextBtnObject(element, curStr, textSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press,
                                                  processParam, sameTextBtnList);
                            this.CompleteNewLine(processParam);
                            curStr = string.Empty;
                            textSize = Vector2.zero;
                        }
                        else
                        {
                            curStr = curStr.Remove(curStr.Length - 1, 1);

                            this._AddTextBtnObject(element, curStr, textSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press,
                                                    processParam, sameTextBtnList);
                            this.CompleteNewLine(processParam);
                            curStr = string.Empty;

                            curStr += text[i];
                            textSize = UIXMLabel.CalcTextSize(curStr, drawStyle_Normal);
                        }
                    }
                    else
                    {
                        textSize = tempSize;
                    }
                }

                if (!string.IsNullOrEmpty(curStr))
                {
                    this._AddTextBtnObject(element, curStr, textSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press,
                                            processParam, sameTextBtnList);
                }

                // Only a button that was split gets brothers. Each piece receives the same array,
                // which includes the piece itself.
                if (sameTextBtnList.Count > 1)
                {
                    XMObject_TextBtn[] sameTextBtnArray = sameTextBtnList.ToArray();
                    for (int i = 0; i < sameTextBtnList.Count; i++)
                    {
                        sameTextBtnList[i].SetBrothers(sameTextBtnArray);
                    }
                }
            }
            else
            {
                textSize = UIXMLabel.CalcTextSize(text, drawStyle_Normal);

                this._AddTextBtnObject(element, text, textSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press,
                                        processParam, null);
            }
        }
    }

    /// <summary>
    /// Same order as for text objects: set the rect, add to the object list, then advance the
    /// cursor. The optional list receives the piece for sibling linking.
    /// </summary>
    protected virtual bool _AddTextBtnObject(XMElement_TextBtn element, string text, Vector2 textSize,
                                            UIDrawTexFontStyle drawStyle_Normal, UIDrawTexFontStyle drawStyle_Hover, UIDrawTexFontStyle drawStyle_Press,
                                            ProcessParam processParam, List<XMObject_TextBtn> xmObjList)
    {
        XMObject_TextBtn xmObjTextBtn = XMObjectFactory.CreateXMObject(XMObject.EType.TextBtn) as XMObject_TextBtn;
        if (xmObjTextBtn == null)
        {
            DebugLog.Error("Can not create XMObject_Text");
            return false;
        }

        xmObjTextBtn.SetHost(this);
        xmObjTextBtn.SetElement(element);
        xmObjTextBtn.SetRect(processParam.GetCurX(), processParam.GetCurY(),
                            (int)textSize.x, (int)textSize.y);

        xmObjTextBtn.SetText(text);
        xmObjTextBtn.SetDrawTextStyle_Normal(drawStyle_Normal);
        xmObjTextBtn.SetDrawTextStyle_Hover(drawStyle_Hover);
        xmObjTextBtn.SetDrawTextStyle_Press(drawStyle_Press);

        // Every piece of a split button gets the same tip text, shown in white.
        if (element.HasTips())
        {
            xmObjTextBtn._TipsInfo._EnableTips = true;
            xmObjTextBtn._TipsInfo._ContainColor = Color.white;
            xmObjTextBtn._TipsInfo._Contain = element.GetTipsText();
        }

        _XMObjectList.Add(xmObjTextBtn);

        if (xmObjList != null)
        {
            xmObjList.Add(xmObjTextBtn);
        }

        processParam.AddObjectInLine(xmObjTextBtn);

        return true;
    }

    /// <summary>
    /// Recomputes every object's position from the line records, starting from the origin. The
    /// result therefore depends only on the current settings and not on earlier calls.
    /// </summary>
    protected virtual void ProcessAlign()
    {
        Vector2 curPos = Vector2.zero;

        // Total vertical align
        int totalLineHeight = 0;
        int lineCount = 0;
        if (_TotalAlign._Vertical != ETotalAlign_V.Top)
        {
            // Example: line heights 16 and 20 with spacing 4 sum to 16+4+20+4, then one spacing is
            // removed to give 40. With a label height of 100, Center starts at y 30 and Bottom at
            // y 60. Content taller than the label gives a negative start, which pushes the top
            // lines above it.
            for (; lineCount < _XMLineDataList.Count; lineCount++)
            {
                totalLineHeight += _XMLineDataList[lineCount].GetMaxHeight() + GetDefaultLineSpace();
            }
            totalLineHeight -= GetDefaultLineSpace();

            if (_TotalAlign._Vertical == ETotalAlign_V.Center)
            {
                curPos.y += (float)(this.GetHeight() - totalLineHeight) * 0.5f;
            }
            else if (_TotalAlign._Vertical == ETotalAlign_V.Bottom)
            {
                curPos.y += (this.GetHeight() - totalLineHeight);
            }
        }

        XMLineData xmLineData = null;
        int offsetX = 0;
        for (lineCount = 0; lineCount < _XMLineDataList.Count; lineCount++)
        {
            xmLineData = _XMLineDataList[lineCount];

            if (!xmLineData.IsBlank())
            {
                if (_TotalAlign._Horizontal != ETotalAlign_H.Left)
                {
                    // Free space is the label's width minus the summed widths of the line's
                    // objects. Example: width 200 and a line of 120 give 80 for Right and 40 for
                    // Center. The offset is negative when the line is wider than the label.
                    offsetX = this.GetWidth() - this.GetLineObjectTotalWidth(lineCount);

                    if (_TotalAlign._Horizontal == ETotalAlign_H.Center)
                    {
                        offsetX = Mathf.RoundToInt((float)offsetX * 0.5f);
                    }
                    else if (_TotalAlign._Horizontal == ETotalAlign_H.Right)
                    {
                        // Such as offsetX += 0
                    }

                    curPos.x += offsetX;
                }


                XMObject xmObject = null;
                // The index check stops the loop on -1 or on an index past the end of the list.
                for (int i = xmLineData.GetFirstObjectIndex(); i <= xmLineData.GetLastObjectIndex(); i++)
                {
                    if (!this.IsObjectIndexValid(i)) { break; }

                    xmObject = _XMObjectList[i];

                    xmObject.SetX((int)curPos.x);

                    if (_LineAlign == ELineAlign.Top)
                    {
                        xmObject.SetY((int)curPos.y);
                    }
                    else if (_LineAlign == ELineAlign.Center)
                    {
                        // Example: line height 20 and object height 15 give 2.5, which the int
                        // cast turns into y+2.
                        xmObject.SetY((int)(curPos.y + (xmLineData.GetMaxHeight() - xmObject.GetHeight()) * 0.5f));
                    }
                    else if (_LineAlign == ELineAlign.Bottom)
                    {
                        xmObject.SetY((int)(curPos.y + (xmLineData.GetMaxHeight() - xmObject.GetHeight())));
                    }

                    curPos.x += xmObject.GetWidth();
                }
            }

            // X is reset for each line, so each line's horizontal offset applies to that line
            // only. Blank lines still move Y down by their height plus spacing, which keeps the
            // gaps made by line breaks.
            curPos.x = 0;
            curPos.y += xmLineData.GetMaxHeight() + GetDefaultLineSpace();
        }
    }

    // Process auto size
    protected virtual void ProcessAutoSize()
    {
        // Width becomes the widest line's summed width. Height becomes the sum of line heights
        // plus the spacing between lines. Example: widths 80 and 120, heights 16 and 16, spacing 2
        // give 120 by 34. With no lines, each enabled dimension becomes 0.
        if (_AutoSize._Width || _AutoSize._Height)
        {
            int maxWidth = 0;
            int maxHeight = 0;
            for (int i = 0; i < _XMLineDataList.Count; i++)
            {
                if (_XMLineDataList[i].GetMaxWidth() > maxWidth)
                {
                    maxWidth = _XMLineDataList[i].GetMaxWidth();
                }

                maxHeight += _XMLineDataList[i].GetMaxHeight() + this.GetDefaultLineSpace();
            }
            if (_XMLineDataList.Count > 0) { maxHeight -= this.GetDefaultLineSpace(); }

            if (_AutoSize._Width) { this.SetWidth(maxWidth); }
            if (_AutoSize._Height) { this.SetHeight(maxHeight); }

            this.SaveState_CurPosition();
        }
    }

    /// <summary>
    /// Range check used by the loops over a line's index range. It also stops the -1 range of blank
    /// lines.
    /// </summary>
    protected virtual bool IsObjectIndexValid(int index)
    {
        if (index < 0) { return false; }
        if (index >= _XMObjectList.Count) { return false; }

        return true;
    }

    /// <summary>
    /// Adds up the current widths of the line's objects rather than reading the stored line width.
    /// Returns 0 for an index out of range or for a blank line.
    /// </summary>
    protected virtual int GetLineObjectTotalWidth(int lineIndex)
    {
        if (lineIndex < 0 || lineIndex >= _XMLineDataList.Count) { return 0; }

        XMLineData lineData = _XMLineDataList[lineIndex];
        if (lineData == null) { return 0; }

        int totalWidth = 0;
        for (int i = lineData.GetFirstObjectIndex(); i <= lineData.GetLastObjectIndex(); i++)
        {
            if (!this.IsObjectIndexValid(i)) { break; }

            if (_XMObjectList[i] != null)
            {
                totalWidth += _XMObjectList[i].GetWidth();
            }
        }

        return totalWidth;
    }

    // Is xm object in host can see
    protected virtual bool IsSeeInHost(XMObject xmObject)
    {
        // Checks only the vertical direction. An object counts as visible if any part of it lies
        // between 0 and the label's height. Example: with height 100, y -10 and height 16 reach 6
        // and count as visible, while y 101 does not.
        if (xmObject == null) { return false; }

        int objBottom = xmObject.GetY() + xmObject.GetHeight();

        if (objBottom < 0) { return false; }

        if (xmObject.GetY() > this.GetHeight()) { return false; }

        return true;
    }

    // Update all xm object is could see in host
    protected virtual void UpdateAllSeeInHost()
    {
        // Tells an object only when its visibility changes, so objects whose visibility stays the
        // same are not notified again each tick.
        bool seeInHostNew = false;

        XMObject xmObject = null;
        for (int i = 0; i < _XMObjectList.Count; i++)
        {
            xmObject = _XMObjectList[i];
            if (xmObject == null) { continue; }

            seeInHostNew = this.IsSeeInHost(xmObject);

            if (xmObject.IsSeeInHost() != seeInHostNew)
            {
                xmObject.ChangeSeeInHost(seeInHostNew);
            }
        }
    }

    /// <summary>
    /// Exceptions thrown by the callback are caught and dropped here. They do not travel back into
    /// the button's click handling.
    /// </summary>
    protected virtual void RaiseTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex)
    {
        try
        {
            if (_Callback != null)
            {
                _Callback.XMLabel_OnTextBtnClick(this, textBtn, fingerIndex);
            }
        }
        catch (System.Exception)
        {
        }
    }

    //========================================
    public override void Init()
    {
        // Builds the full content on init, parsing the stored text and laying it out with auto
        // size.
        this.ProcessText();
    }

    /// <summary>
    /// The group makes object coordinates relative to the label's rect. Objects are drawn only on
    /// repaint and only when visible, using the visibility from the last Tick.
    /// </summary>
    protected override void Draw(UiRenderState renderState)
    {
        GUI.BeginGroup(this.GetRect());

        if (renderState.GetCurEvent() == EventType.Repaint)
        {
            XMObject xmObject = null;
            for (int i = 0; i < _XMObjectList.Count; i++)
            {
                xmObject = _XMObjectList[i];

                if (xmObject.IsSeeInHost())
                {
                    xmObject.Render(renderState);
                }
            }
        }

        GUI.EndGroup();
    }

    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);

        // Visibility is recomputed every tick, so objects moved by alignment or resizing are shown
        // or hidden on the next frame.
        UpdateAllSeeInHost();
    }

    /// <summary>
    /// Passes the resume on to each child, and the base implementation is not called here.
    /// </summary>
    public override void OnProcessResume()
    {
        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].OnProcessResume();
        }
    }

    /// <summary>
    /// Rebuilds without auto size, reusing the parsed elements and re-wrapping to the new width.
    /// </summary>
    protected override void OnSizeChanged()
    {
        if (_RefreshWhenSizeChanged)
        {
            this.RefreshTextObject(false);
        }
    }

    //----------------------------------------
    public virtual XMTextStyle XMObjectHost_GetDefaultTextStyle() { return GetDefaultTextStyle(); }

    /// <summary>
    /// Entry from the host interface for a button piece's click. It goes on to the registered label
    /// callback.
    /// </summary>
    public virtual void XMObjectHost_OnTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex)
    {
        this.RaiseTextBtnClick(textBtn, fingerIndex);
    }
}
