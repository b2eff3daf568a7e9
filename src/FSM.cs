/// <summary>
/// The menu's state machine: changing state leaves the current screen and enters the new one.
/// </summary>
public class FSM
{
	private MenuState current;

	public MenuState GetCurrentState()
	{
		return current;
	}

	public void ChangeState(MenuState _state)
	{
		if (current != null)
			current.OnExit();
		current = _state;
		current.OnEnter();
	}
}
