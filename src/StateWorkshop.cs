using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The workshop: its chassis and decal options open the parts screen with that part's items; the
/// customize option shows the customize options, and back leaves them before the workshop.
/// </summary>
public class StateWorkshop : MenuState
{
	public BoundingBoxButton nextCar;
	public BoundingBoxButton previousCar;
	public BoundingBoxButton screenshotButton;
	public Transform chassisOption;
	public Transform chassisBoatOption;
	public Transform customizeOption;
	public Transform decalOption;
	public List<Transform> customizeOptions = new List<Transform>();
	private bool customize;

	public override void OnEnter()
	{
		base.OnEnter();
		if (customize)
			menuState2.menuBottomBar.Show(customizeOptions);
	}

	public override void OnOption(Transform _option)
	{
		if (_option == chassisOption || _option == chassisBoatOption)
			OpenParts("chassis");
		else if (_option == decalOption)
			OpenParts("decal");
		else if (_option == customizeOption)
		{
			customize = true;
			menuState2.menuBottomBar.Show(customizeOptions);
		}
	}

	private void OpenParts(string _part)
	{
		Blackboard.ScenarioType scenario = (Blackboard.ScenarioType)BuildManager.Instance.GetIntBuild();
		List<StateWorkshopParts.Item> items = new List<StateWorkshopParts.Item>();
		foreach (VehicleSpecs.PartSpec spec in Blackboard.Instance.vehicleSpecs.GetPartSpecs(scenario, _part))
			items.Add(new StateWorkshopParts.Item(scenario, _part, spec.id));
		menuState2.stateWorkshopParts.Set(items);
		menuState2.fsm.ChangeState(menuState2.stateWorkshopParts);
	}

	public override void OnBack()
	{
		if (customize)
		{
			customize = false;
			menuState2.menuBottomBar.Show(options);
		}
		else
			base.OnBack();
	}
}
