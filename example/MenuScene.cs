/*
 * Builds the menu scene in code with Scene's helpers. Each key given to Obj or Add lands in the
 * named table, so the aliases below and the closing Wire call can hand objects to scripts' public
 * fields of the same name. Build makes the managers, two cameras, the bottom bar with eleven
 * option items, the top bar and screen buttons, a career map with one tier node of eight race
 * buttons, and four menu states that each own a slice of those objects. The tutorial prefab and
 * tutorial objects come last, before Wire, so their fields get wired too.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Scene;

/// <summary>
/// The menu scene as the game's scene holds it: the 2D menu camera with the bars and buttons, the
/// career map's camera with one tier node, the menu's states, and every menu tutorial with the
/// tutorial prefab.
/// </summary>
public static class MenuScene
{
	public static void Build(TypeBuild _build)
	{
		// Must run first: it declares the Tutorial, Map and PopUp layers that Obj looks up by
		// name, and empties the named and created lists that Wire reads.
		New();
		// The flag is static and RaceScene sets it true, so it is reset here; MenuState2.Start
		// then enters stateMainMenu instead of stateCareer.
		MenuState2.jumpToMap = false;
		Add<BuildManager>(Obj(null, "BuildManager", null, 0f, 0f)).typeBuild = _build;
		Add<DeliveryManager>(Obj(null, "DeliveryManager", null, 0f, 0f));
		Add<NewPartsChecker>(Obj(null, "NewPartsChecker", null, 0f, 0f));
		Add<MenuCameraController>(Obj(null, "MenuCameraController", null, 0f, 0f), "menuCameraController");
		// Cam culls only its own layer, so camera2D draws UI at depth 1, and the map camera at x
		// 5000 draws only Map, where the career map sits.
		Cam("camera2D", 0f, 1f, "UI");
		named["menuCamera"] = Cam("camera3D", 5000f, 0f, "Map");

		// The bottom bar: its collider lies in front of the option items under the pivot.
		GameObject bar = Sprite("menuBottomBar", "BottomBar", null, 0f, -270f, 960f, 120f);
		bar.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, -1f);
		Add<MenuBottomBar>(bar, "menuBottomBar");
		Transform pivot = Obj("pivot", "Pivot", bar.transform, 0f, 0f).transform;
		// keys and names are parallel arrays; a null key leaves that item out of named, so no
		// field is wired to it.
		string[] keys = { "workshopButton", "careerButton", null, "chassisButton", "chassisButtonBoat", null, null, null, "customizeButton", null, "decalButton" };
		string[] names = { "Workshop", "Career", "Settings", "Chassis", "ChassisBoat", "Engine", "Wheels", "Spoiler", "Customize", "Paint", "Decal" };
		// Item order drives the Take and Skip calls below: 0 to 2 belong to the main menu, 3 to 8
		// to the workshop, and 9 to 10 to customizing.
		List<Transform> items = keys.Select((k, i) => Sprite(k, names[i], pivot, 0f, 0f, 200f, 100f).transform).ToList();
		named["chassisOption"] = named["chassisButton"];
		named["chassisBoatOption"] = named["chassisButtonBoat"];
		named["customizeOption"] = named["customizeButton"];
		named["decalOption"] = named["decalButton"];

		GameObject barTop = Obj("barTop", "TopBar", null, 0f, 280f);
		Button(null, "Money", barTop.transform, -300f, 0f);
		Button(null, "Money2", barTop.transform, -100f, 0f);
		Button(null, "Gas", barTop.transform, 100f, 0f);
		GameObject[] workshop = { Button("nextCar", "NextCar", null, 400f, 0f).gameObject, Button("previousCar", "PreviousCar", null, -400f, 0f).gameObject, Button("screenshotButton", "Screenshot", null, 0f, 180f).gameObject };
		GameObject[] parts = { Button("buyButton", "Buy", null, 300f, -150f).gameObject, Button("buyButton2", "Buy2", null, 300f, -60f).gameObject, Button("equipButton", "Equip", null, 100f, -150f).gameObject };
		GameObject back = Button("backButton", "Back", null, -400f, 180f).gameObject;
		named["backButon"] = named["backButton"];
		GameObject go = Button("goButton", "Go", null, 350f, -150f).gameObject;

		GameObject map = Obj("careerMap", "CareerMap", null, 5000f, 0f, "Map");
		CareerMap careerMap = Add<CareerMap>(map, "careerMap");
		TierNode tierNode = Add<TierNode>(Obj(null, "TierNode", map.transform, 0f, 0f, "Map"), "tierNode");
		careerMap.tierNodes.Add(tierNode);
		string[] buttons = { "F1Race", "OffroadRace", "BoatRace", "F1Boss", "OffroadBoss", "BoatBoss", "DailyRace", "Multiplayer" };
		// Buttons are laid out in two rows of four: for example i = 5 (BoatBoss) gets x = -300 +
		// 200 * 1 = -100 and y = -100.
		for (int i = 0; i < buttons.Length; i++)
			Button(buttons[i], buttons[i], tierNode.transform, -300f + 200f * (i % 4), i < 4 ? 100f : -100f, "Map");
		// Button registers the key first for the GameObject and then for the BoundingBoxButton, so
		// these entries hold the button component, which is why the DailyRace cast below works.
		named["f1RacesButton"] = named["F1Race"];
		named["f1BossButton"] = named["F1Boss"];
		named["dirtRacesButton"] = named["OffroadRace"];
		named["dirtBossButton"] = named["offroadBossButton"] = named["OffroadBoss"];
		named["boatRacesButton"] = named["BoatRace"];
		named["boatBossButton"] = named["BoatBoss"];
		((BoundingBoxButton)named["DailyRace"]).gameObject.SetActive(false);

		GameObject menu = Obj(null, "Menu", null, 0f, 0f);
		Add<MenuState2>(menu, "menuState2");
		Add<StateMainMenu>(Obj(null, "MainMenu", menu.transform, 0f, 0f), "stateMainMenu").options = items.Take(3).ToList();
		// These are set before Wire, and Wire fills only null fields, so it leaves them alone.
		Add<StateCareer>(Obj(null, "Career", menu.transform, 0f, 0f), "stateCareer").screen = new List<GameObject> { map, go, back };
		StateWorkshop stateWorkshop = Add<StateWorkshop>(Obj(null, "Workshop", menu.transform, 0f, 0f), "stateWorkshop");
		stateWorkshop.screen = workshop.Append(back).ToList();
		stateWorkshop.options = items.Skip(3).Take(6).ToList();
		stateWorkshop.customizeOptions = items.Skip(9).ToList();
		Add<StateWorkshopParts>(Obj(null, "Parts", menu.transform, 0f, 0f), "stateWorkshopParts").screen = parts.Append(back).ToList();
		// All screen objects start hidden so each state's OnEnter shows only its own. Back is in
		// three screens; because FSM runs OnExit before OnEnter, leaving Workshop hides it and
		// entering Career shows it again.
		foreach (GameObject hidden in workshop.Concat(parts).Concat(new[] { back, go, map }))
			hidden.SetActive(false);

		GameObject prefab = TutorialPrefab();
		// Each tutorial type is looked up by name in Tutorial's assembly and gets its own root
		// object.
		foreach (string type in new[] { "TutorialRacingSeries", "TutorialOffroad", "TutorialBoats", "TutorialBosses", "TutorialShop", "TutorialShop2", "TutorialEnd", "TutorialDailyRaces", "TutorialMultiplayer", "TutorialEarnMoney", "TutorialBosses2" })
			Obj(null, type, null, 0f, 0f).AddComponent(typeof(Tutorial).Assembly.GetType(type));
		// Runs last because it scans every created object and needs every key already registered.
		Wire();
	}

	/// <summary>
	/// The tutorial prefab, outside the scene: its camera over the menu's, the blocker behind the
	/// touch box, the pointer and the rectangle's four corners.
	/// </summary>
	static GameObject TutorialPrefab()
	{
		GameObject root = Obj("tutorialPrefab", "Tutorial", null, 0f, 0f, "Tutorial");
		Engine.MakeAsset(root);
		// Depth 50 puts it above camera2D and the map camera; Framed compares against the cameras
		// below this depth.
		Cam("tutorialCamera", 0f, 50f, "Tutorial", root.transform);
		// The touch box is at z 0 and the blocker behind it at z 10, seen from the camera at z
		// -100. A touch that misses the box hits the blocker, which has no UIControl, so that
		// manager's TouchDown still returns true and lower cameras get nothing.
		Add<BoxCollider>(Obj(null, "Blocker", root.transform, 0f, 0f, "Tutorial"), "blocker").size = new Vector3(4000f, 4000f, 0f);
		((BoxCollider)named["blocker"]).center = new Vector3(0f, 0f, 10f);
		Add<TutorialUIControl>(Obj(null, "TouchBox", root.transform, 0f, 0f, "Tutorial"), "tutorialUIControl");
		GameObject pointer = Obj(null, "Pointer", root.transform, 0f, 0f, "Tutorial");
		// Wire matches by field name in every script, so any empty public field named sprite gets
		// this pointer sprite.
		Add<exSprite>(Obj(null, "PointerSprite", pointer.transform, 0f, 0f, "Tutorial"), "sprite");
		Add<TutorialPointer>(pointer, "tutorialPointer");
		GameObject rectangle = Obj(null, "Rectangle", root.transform, 0f, 0f, "Tutorial");
		foreach (string corner in new[] { "topLeft", "topRight", "bottomLeft", "bottomRight" })
			Obj(corner, corner, rectangle.transform, 0f, 0f, "Tutorial");
		named["rectangle"] = Add<RectangleMarker>(rectangle, "rectangleMarker");
		// Its tutorialCamera, tutorialUIControl and tutorialPointer fields are filled later by
		// Wire from the keys above.
		root.AddComponent<Tutorial>();
		return root;
	}
}
