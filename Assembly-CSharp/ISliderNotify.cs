/// <summary>
/// Told by a slider when a drawn frame changed its value.
/// </summary>
public interface ISliderNotify
{
    void OnChange(UiSlider slider);
}
