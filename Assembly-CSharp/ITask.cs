/// <summary>
/// Listener of TaskManager: told when a task is finished, when its reward is taken and when the
/// day's tasks are drawn again.
/// </summary>
public interface ITask
{
	void OnTaskFinished(uint id);
	void OnTaskAccepted(uint id);
	void OnTaskOverDue();
}
