/// <summary>
/// Told by a left/right picker when one of its arrows stepped the value.
/// </summary>
public interface IUiLRSelection
{
    void OnChange(UiLRSelection selection);
}
