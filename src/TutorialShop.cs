/*
 * Walks the player through the Shop tutorial step as a chain of handlers. Each step points the
 * tutorial highlight at one control, shows a mechanic popup where needed, and stores the next
 * handler in onBottomBarClicked, onBuyButtonClicked, onBuyButton2Clicked or onBackButtonClicked.
 * Start subscribes fixed lambdas to the bottom bar, buy, second buy and back events; each lambda
 * calls whatever its field holds at touch time. The chain buys a chassis, buys a decal, returns to
 * the main menu, opens the career map and ends at the boss race's Go button, logging each step as
 * an analytics design event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialShop : MonoBehaviour
{
	public GameObject tutorialPrefab;
	/// <summary>
	/// Made from tutorialPrefab in Start and parented to this object; every step uses it for the
	/// highlight target, the character popups, the blocker and the camera switch.
	/// </summary>
	private Tutorial tutorial;

	//---

	public MenuState2 menuState2;
	private FSM menuState2FSM;
	
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public GameObject workshopButton;
	public GameObject carSelectOk;
	public GameObject chassisButton;
	public GameObject chassisButtonBoat;
	public GameObject customizeButton;
	public GameObject decalButton;
	public BoundingBoxButton buyButton;
	public BoundingBoxButton buyButton2;
	public BoundingBoxButton equipButton;
	public BoundingBoxButton backButon;
	public GameObject careerButton;
	public BoundingBoxButton f1BossButton;
	public BoundingBoxButton dirtBossButton;
	public BoundingBoxButton boatBossButton;
	public BoundingBoxButton goButton;
	
	public Camera camera3D;
	public Transform tierNode;
	public BoundingBoxButton f1RacesButton;

	public MenuCameraController menuCameraController;
	
	private GameObject chassis1Button;

	//---
	
	private Action onBottomBarClicked;
	private Action onBuyButtonClicked;
	private Action onBuyButton2Clicked;
	private Action onBackButtonClicked;
	/// <summary>
	/// Counts touches handled by OnBackFromDecalClicked; only its values 0, 1 and 2 choose an
	/// analytics event.
	/// </summary>
	private int backPressCount = 0;
	
	//---
	
	private void Start()
	{
		if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Shop)
		{
			menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;

			// Guarantees a gas unit for the race at the end: a count of 0 becomes 1, and any other
			// count is left as it is.
			if (Blackboard.Instance.gasMeter.GetNumUnits() == 0)
				Blackboard.Instance.gasMeter.FillOneUnit ();

			tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
			tutorial.transform.parent = transform;
			// Puts the menu camera on the tutorial's own camera under "Tutorial". The decal reward
			// popup later returns it to "Default", and OnDecalPurchased sets "Tutorial" again.
			tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");
			
			// Begin below runs in this same Start, so its popup is already up before this deferred
			// block locks the UI and subscribes the forwarding lambdas.
			TRN2Utils.DoOnNextFrame(this, () =>
			{
				Tutorial.Disable(menuState2.barTop.transform);
				Tutorial.Disable(menuState2.stateWorkshop.nextCar.transform);
				Tutorial.Disable(menuState2.stateWorkshop.previousCar.transform);
				Tutorial.Disable(menuState2.stateWorkshop.screenshotButton.transform);

				// Resets tier 0's F1 boss stage to 0 whatever the build type.
				Blackboard.Instance.saveGame.careerProgression.GetTierProgression(0).f1BossStage.bossStage = 0;
				
				// The build's int value is cast directly to ScenarioType, so the parts reset below
				// belong to this build's scenario.
				Blackboard.ScenarioType scenario = (Blackboard.ScenarioType)BuildManager.Instance.GetIntBuild();

				// Equips chassis 0 and decal 0 and puts chassis 1 and decals 1, 2 and 27 back to
				// level 0, so the parts the player is led to buy start from level 0 each time this
				// step begins.
				Blackboard.Instance.saveGame.selectedPart.Set(scenario, "chassis", 0);
				Blackboard.Instance.saveGame.vehiclePartsStatus.Get(scenario, "chassis", 1).level = 0;
				Blackboard.Instance.saveGame.selectedPart.Set(scenario, "decal", 0);
				Blackboard.Instance.saveGame.vehiclePartsStatus.Get(scenario, "decal", 1).level = 0;
				Blackboard.Instance.saveGame.vehiclePartsStatus.Get(scenario, "decal", 2).level = 0;
				Blackboard.Instance.saveGame.vehiclePartsStatus.Get(scenario, "decal", 27).level = 0;

				// Each lambda reads its delegate field when touched, so steps move on by assigning
				// the field with no re-subscribing.
				menuBottomBar.onOptionClicked += (_idx, option) =>
				{
					onBottomBarClicked();
				};

				buyButton.onTouch += (_button) =>
				{
					onBuyButtonClicked();
				};

				buyButton2.onTouch += (_button) =>
				{
					onBuyButton2Clicked();
				};
				backButon.onTouch += (_button) =>
				{
					onBackButtonClicked();
				};
			});

			Begin ();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void Begin()
	{
		// First link of the chain. Closing the popup highlights the workshop button and routes the
		// next bottom-bar touch to OnWorkshopClicked.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:50:ShowPopUp_8");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_BUY_CHASIS_V2", delegate
		{			
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:51:PushPopUp_8");
			tutorial.SetTarget(camera2D, menuBottomBar, workshopButton);
			Tutorial.Disable(menuBottomBar, workshopButton);

			onBottomBarClicked = OnWorkshopClicked;
		});
	}
	
	public void OnWorkshopClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:52:PushButtonWorkShop");
		// Boat builds target chassisButtonBoat and every other build targets chassisButton. In
		// both branches the target is set at once and the Disable call waits a frame.
		if (BuildManager.Instance.GetTypeBuild() == TypeBuild.Boat) {
			tutorial.SetTarget (camera2D, menuBottomBar, chassisButtonBoat);
			TRN2Utils.DoOnNextFrame (this, () => {
				Tutorial.Disable (menuBottomBar, chassisButtonBoat);
			});
		} 

		else {
			tutorial.SetTarget (camera2D, menuBottomBar, chassisButton);
			TRN2Utils.DoOnNextFrame (this, () => {
				Tutorial.Disable (menuBottomBar, chassisButton);
			});
		}
		
		onBottomBarClicked = OnChassisOptionClicked;
	}
	
	public void OnChassisOptionClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:53:PushButtonChassis");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:54:ShowSelectChassis");
		// onBottomBarClicked switches to OnChassisClicked only inside this deferred block, so a
		// bar touch in the same frame would still run this method.
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			// Highlights the bottom bar's item at index 1.
			tutorial.SetTarget(camera2D, menuBottomBar, menuBottomBar.GetItem(1).gameObject);
			Tutorial.Disable(menuBottomBar, menuBottomBar.GetItem(1).gameObject);
			
			onBottomBarClicked = OnChassisClicked;
		});
	}
	
	public void OnChassisClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:55:SelectChassis");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:56:ShowPopUp_9");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_GIVE_MONEY", delegate
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:57:PushPopUp_9");
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:58:ShowBuyChassis");
			// Money is assigned, not added. It becomes exactly prize1 of F1 chassis 1 at level 0,
			// whatever the build's scenario. If that cost were 500, money would be 500 however
			// much the save held.
			int amount = Blackboard.Instance.vehicleSpecs.GetPartSpec(Blackboard.ScenarioType.F1, "chassis", 1).levels[0].cost.prize1;
			Blackboard.Instance.saveGame.money = amount;
			tutorial.SetTarget(camera2D, buyButton, buyButton.gameObject);
			Tutorial.Enable(buyButton.transform);
			
			onBuyButtonClicked = OnBuyChassisClicked;
		});
	}
	
	public void OnBuyChassisClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:59:BuyChassis");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:60:ShowPopUp_10");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_TRY_AGAIN", delegate
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:61:PushPopUp_10");
			tutorial.SetTarget(camera2D, backButon, backButon.gameObject);
			// Equip is disabled and back enabled, so back is the only control this step opens.
			Tutorial.Disable(equipButton.transform);
			Tutorial.Enable(backButon.transform);
			
			onBackButtonClicked = OnBackFromChassisClicked;
		});
	}
	
	public void OnBackFromChassisClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:62:PushGoBack_1");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:63:ShowPopUp_11");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_GIVE_DECAL", delegate
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:64:PushPopUp_11");
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:65:ShowSelectTunning");
			// Moves the bottom bar's pivot 600 units left before customizeButton is highlighted.
			menuBottomBar.pivot.Translate(Vector3.left*600);
			tutorial.SetTarget(camera2D, menuBottomBar, customizeButton);
			Tutorial.Disable(backButon.transform);
			Tutorial.Disable(menuBottomBar, customizeButton);
			
			onBottomBarClicked = OnCustomizeButtonClicked;
		});
	}
	
	public void OnCustomizeButtonClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:66:PushButtonTunning");
		tutorial.SetTarget (camera2D, menuBottomBar, decalButton);
		// As in the chassis step, the target is set at once and the bar lock waits a frame.
		TRN2Utils.DoOnNextFrame(this, () => {
			Tutorial.Disable (menuBottomBar, decalButton);
		});
		
		onBottomBarClicked = OnDecalOptionClicked;
	}
	
	public void OnDecalOptionClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:67:PushButtonSticker");
		// One frame later this builds the list of decals 1, 2 and 27 for the build's scenario:
		// DIRT for Dirt, WATER for Boat and F1 for every other build. It hands that list to
		// stateWorkshopParts and switches the menu FSM there. The popup below is shown in this
		// same call, without waiting.
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			List<StateWorkshopParts.Item> items = new List<StateWorkshopParts.Item> ();
			switch (BuildManager.Instance.GetTypeBuild()) {
			case TypeBuild.Dirt:
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.DIRT, "decal", 1));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.DIRT, "decal", 2));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.DIRT, "decal", 27));
				break;
			case TypeBuild.Boat:
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.WATER, "decal", 1));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.WATER, "decal", 2));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.WATER, "decal", 27));
				break;
			default:
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.F1, "decal", 1));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.F1, "decal", 2));
				items.Add(new StateWorkshopParts.Item (Blackboard.ScenarioType.F1, "decal", 27));
				break;
			}
			menuState2.stateWorkshopParts.Set (items);

			menuState2.fsm.ChangeState (menuState2.stateWorkshopParts);
		});
		
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:68:ShowPopUp_12");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_GIVE_DECAL_REWARD", delegate
		{
			// money2 is assigned, not added: it becomes prize2 of F1 decal 1 at level 0, whatever
			// the build.
			Blackboard.Instance.saveGame.money2 = Blackboard.Instance.vehicleSpecs.GetPartSpec (Blackboard.ScenarioType.F1, "decal", 1).GetLevel (0).cost.prize2;
			tutorial.SetMenuCamera(menuCameraController, menuState2.menuCamera.transform, "Default");
			// The highlight, blocker and tutorial camera are all released and the whole bottom bar
			// is enabled, so the player can browse. A bar touch only moves the highlight to
			// buyButton2, and does not advance the chain.
			tutorial.SetTarget (null,null,null);
			tutorial.blocker.enabled = false;

			Tutorial.Enable (menuBottomBar.transform);
			Tutorial.Enable (buyButton2.transform);

			onBottomBarClicked = delegate {
				tutorial.SetTarget (camera2D,buyButton2,buyButton2.gameObject);	
			};

			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:69:PushPopUp_12");
			// Touching buyButton2 is the only way on from the free browsing step.
			onBuyButton2Clicked = OnDecalPurchased;
		});
	}
	
	public void OnDecalPurchased()
	{
		// Undoes the release made by the decal reward popup: the blocker is on again and the
		// tutorial camera is back.
		tutorial.blocker.enabled = true;
		tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:70:BuySticker");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:71:ShowPopUp_13");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_GIVE_DECAL_LOOKS_AWESOME", delegate
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:72:PushPopUp_13");
			tutorial.SetTarget(camera2D, backButon, backButon.gameObject);
			Tutorial.Enable(backButon.transform);
			
			onBackButtonClicked = OnBackFromDecalClicked;
		});
	}
	
	public void OnBackFromDecalClicked()
	{
		// Touches 0, 1 and 2 log events 73, 74 and 75. From the fourth touch on, nothing is
		// logged, but the counter still grows.
		switch (backPressCount) {
		case 0:
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:73:PushButtonGoBack_2");
			break;
		case 1:
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:74:PushButtonGoBack_3");
			break;
		case 2:
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:75:PushButtonGoBack_4");
			break;
		}
		backPressCount++;
		// One frame later the career button is highlighted only if the FSM has reached
		// stateMainMenu. Otherwise onBackButtonClicked keeps this method, and each further back
		// touch returns here.
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			Tutorial.Disable(menuBottomBar.transform);

			if(menuState2.fsm.GetCurrentState() == menuState2.stateMainMenu)
			{
				tutorial.SetTarget(camera2D, menuBottomBar, careerButton);
				Tutorial.Disable(backButon.transform);
				Tutorial.Disable(menuBottomBar, careerButton);
				
				onBottomBarClicked = OnCareerClicked;
			}
		});
	}
	
	public void OnCareerClicked()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:76:PushButtonMap_3");

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:77:ShowMap_3");
		TRN2Utils.DoOnNextFrame(this, () => {
			// Dirt builds highlight dirtBossButton, Boat builds boatBossButton and all others
			// f1BossButton. Whichever is chosen gets OnF1BossButtonClicked.
			switch (BuildManager.Instance.GetTypeBuild()) {
			case TypeBuild.Dirt:
				tutorial.SetTarget (camera3D, dirtBossButton, dirtBossButton.gameObject);
				Tutorial.Disable (tierNode.transform);
				Tutorial.Enable (dirtBossButton.transform);
				dirtBossButton.onTouch += OnF1BossButtonClicked;
				break;
			case TypeBuild.Boat:
				tutorial.SetTarget (camera3D, boatBossButton, boatBossButton.gameObject);
				Tutorial.Disable (tierNode.transform);
				Tutorial.Enable (boatBossButton.transform);
				boatBossButton.onTouch += OnF1BossButtonClicked;
				break;
			default:
				tutorial.SetTarget (camera3D, f1BossButton, f1BossButton.gameObject);
				Tutorial.Disable (tierNode.transform);
				Tutorial.Enable (f1BossButton.transform);
				f1BossButton.onTouch += OnF1BossButtonClicked;
				break;
			}
		});
	}
	
	public void OnF1BossButtonClicked(BoundingBoxButton _button)
	{
		// Unsubscribes from the button passed in, so it detaches correctly from whichever of the
		// three boss buttons fired.
		_button.onTouch -= OnF1BossButtonClicked;
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:78:PushBossRace_2");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:79:ShowComeOn_3");
		tutorial.SetTarget (camera2D, goButton, goButton.gameObject);
		Tutorial.Enable (goButton.transform);
		Tutorial.Disable (tierNode);
		
		goButton.onTouch += OnGoClicked;
	}
	
	public void OnGoClicked(BoundingBoxButton _button)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:80:PushComeOn_3");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Tutorial:81:StartLoading_8");
		
		// Both handicap offsets are set to -6 in the race config; no other race setting is touched
		// here.
		Blackboard.Instance.raceConfig.handicapSettings.handicapOffset = -6;
		Blackboard.Instance.raceConfig.handicapSettings.hardPathOffset = -6;
	}
}
