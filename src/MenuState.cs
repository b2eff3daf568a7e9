using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen of the menu: entering shows its objects and its options in the bottom bar, leaving
/// hides them; back returns to the main menu.
/// </summary>
public class MenuState : MonoBehaviour
{
	public MenuState2 menuState2;
	public List<GameObject> screen = new List<GameObject>();
	public List<Transform> options = new List<Transform>();

	public virtual void OnEnter()
	{
		foreach (GameObject go in screen)
			go.SetActive(true);
		menuState2.menuBottomBar.Show(options);
	}

	public virtual void OnExit()
	{
		foreach (GameObject go in screen)
			go.SetActive(false);
	}

	public virtual void OnOption(Transform _option)
	{
	}

	public virtual void OnBack()
	{
		menuState2.fsm.ChangeState(menuState2.stateMainMenu);
	}
}
