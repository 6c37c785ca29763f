/// <summary>
/// Listener of TutorialMaskManager: told each time the first-run tutorial moves to a step.
/// </summary>
public interface ITutorial
{
	void OnTutorialAction(int step);
}
