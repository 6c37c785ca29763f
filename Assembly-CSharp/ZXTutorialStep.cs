/// <summary>
/// The tutorial steps of the race-ready page (ETutorialStep 24 to 27) as plain numbers, the form
/// TutorialMaskManager passes steps in.
/// </summary>
public class ZXTutorialStep
{
	public const int TutorialStep_24 = (int)ETutorialStep.StepRaceReadyTalk1;
	public const int TutorialStep_25 = (int)ETutorialStep.StepRaceReadyTalk2;
	public const int TutorialStep_26 = (int)ETutorialStep.StepRaceReadyBegin;
	public const int TutorialStep_27 = (int)ETutorialStep.StepTutorialEnd;
}
