using UnityEngine;

public class StateMainMenu : MenuState
{
	/// <summary>
	/// options[0] opens the workshop, options[1] the career map.
	/// </summary>
	public override void OnOption(Transform _option)
	{
		if (_option == options[0])
			menuState2.fsm.ChangeState(menuState2.stateWorkshop);
		else if (_option == options[1])
			menuState2.fsm.ChangeState(menuState2.stateCareer);
	}
}
