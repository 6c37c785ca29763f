/// <summary>
/// The system page that the About and Help pages lie over and fade back to.
/// </summary>
[System.Serializable]
public class UipSystem : UiPage
{
}
