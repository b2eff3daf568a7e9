using UnityEngine;

/// <summary>
/// The menu scene's screens: the bottom bar's options and the back button move between them.
/// </summary>
public class MenuState2 : MonoBehaviour
{
	/// <summary>
	/// Set for a menu that should open on the career map, as after a career race.
	/// </summary>
	public static bool jumpToMap;

	public FSM fsm;
	public StateMainMenu stateMainMenu;
	public StateCareer stateCareer;
	public StateWorkshop stateWorkshop;
	public StateWorkshopParts stateWorkshopParts;
	public GameObject barTop;
	public Camera menuCamera;
	public GameObject[] carParts;
	public GameObject selectedCar;
	public MenuBottomBar menuBottomBar;
	public BoundingBoxButton backButton;

	private void Start()
	{
		fsm = new FSM();
		fsm.ChangeState(jumpToMap ? (MenuState)stateCareer : stateMainMenu);
		menuBottomBar.onOptionClicked += (_idx, _option) =>
		{
			fsm.GetCurrentState().OnOption(_option);
		};
		backButton.onTouch += (_button) =>
		{
			fsm.GetCurrentState().OnBack();
		};
	}
}
