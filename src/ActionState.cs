/// <summary>
/// Four states an action can be in: not running, running, paused, complete.
/// </summary>
public enum ActionState
{
	ActionNotRunning,
	ActionRun,
	ActionPause,
	ActionComplete
};
