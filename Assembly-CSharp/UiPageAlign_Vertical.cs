/// <summary>
/// Where a page sits and how it sizes on a screen of another shape (UiPageResolution).
/// </summary>
public enum UiPageAlign_Vertical
{
	Top,
}
