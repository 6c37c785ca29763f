using System;

/// <summary>
/// The axis a slider runs along.
/// </summary>
[Serializable]
public enum UiSliderDir
{
    Horizontal,
    Vertical
}
