/// <summary>
/// How a page background texture is drawn: Normal stretches it over the page rect.
/// </summary>
public enum TexDrawType
{
	Normal,
}
