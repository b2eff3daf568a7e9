using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parts screen: entering shows one bottom bar item for each item set; back returns to the
/// workshop.
/// </summary>
public class StateWorkshopParts : MenuState
{
	public class Item
	{
		public Blackboard.ScenarioType scenario;
		public string part;
		public int id;

		public Item(Blackboard.ScenarioType _scenario, string _part, int _id)
		{
			scenario = _scenario;
			part = _part;
			id = _id;
		}
	}

	private List<Item> items = new List<Item>();

	public void Set(List<Item> _items)
	{
		items = _items;
	}

	public override void OnEnter()
	{
		foreach (Transform option in options)
			Destroy(option.gameObject);
		options = new List<Transform>();
		foreach (Item item in items)
		{
			GameObject go = new GameObject(item.part + "_" + item.id);
			go.layer = menuState2.menuBottomBar.gameObject.layer;
			go.transform.parent = menuState2.menuBottomBar.pivot;
			go.AddComponent<exSprite>();
			go.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 0f);
			options.Add(go.transform);
		}
		base.OnEnter();
	}

	public override void OnBack()
	{
		menuState2.fsm.ChangeState(menuState2.stateWorkshop);
	}
}
