using System;

/// <summary>
/// The race page's speed dial; the race shows its speed in the data pad instead.
/// </summary>
[Serializable]
public class UiSpeedoMeter : UiControl
{
}
