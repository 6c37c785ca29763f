using System;

/// <summary>
/// Which way a touch scroll view scrolls, and so which of its bars takes room from the view.
/// </summary>
[Serializable]
public enum UiScrollType
{
    Vertical,
    Horizontal,
    Both
}
