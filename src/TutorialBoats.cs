/*
 * Runs the boat-race step of the main tutorial, and only when the saved tutorial state is Boats;
 * otherwise it destroys itself. The step is a chain of callbacks: a pop-up, then the career button
 * in the bottom bar, a second pop-up, the boat race node on the 3D map, and finally the go button.
 * Each handler unsubscribes itself on its first call, so every step fires once. A GameAnalytics
 * design event marks each step.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TutorialBoats : MonoBehaviour
{
	public GameObject tutorialPrefab;
	private Tutorial tutorial;

	public MenuState2 menuState2;
	private FSM menuState2FSM;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;
	private TierNode tierNode;

	private void SetMenuCamera( Transform _parent, string _layer )
	{
		menuCameraController.transform.parent = _parent;
		menuCameraController.transform.localRotation = Quaternion.identity;
		menuCameraController.transform.localPosition = Vector3.forward * 300f;
		menuCameraController.gameObject.layer = LayerMask.NameToLayer( _layer );
	}

	void Start()
	{
		if( Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Boats )
		{
			// Turns off auto-select on the first tier node and makes sure at least one gas unit is
			// available, so the race can be entered.
			menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;
			if( Blackboard.Instance.gasMeter.GetNumUnits() == 0 )
				Blackboard.Instance.gasMeter.FillOneUnit();
			tutorial = Instantiate( tutorialPrefab ).GetComponent<Tutorial>();
			tutorial.transform.parent = transform;
			tutorial.SetMenuCamera( menuCameraController, tutorial.tutorialCamera.transform, "Tutorial" );
			// Deferred one frame; tierNode stays null until then. It is only read after later
			// clicks, which come through the callbacks.
			TRN2Utils.DoOnNextFrame( this, () =>
			{
				tierNode = menuState2.stateCareer.careerMap.tierNodes[menuState2.stateCareer.currentTier];
				foreach( BoundingBoxButton buttonInHierarchy in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>( true ) )
					Tutorial.Disable( buttonInHierarchy.transform );
				// Leaves only the BoatRace child active under the current tier node, so that race
				// is the only choice on the map.
				foreach( Transform hierarchyItem in tierNode.transform )
					hierarchyItem.gameObject.SetActive( hierarchyItem == tierNode.BoatRace.transform );
			});
			// Begin runs right away, before the deferred setup above.
			Begin ();
		} 
		else
			Destroy( gameObject );
	}

	private void Begin()
	{
		GameAnalytics.NewDesignEvent("Tutorial:9:ShowPupUp_3");
		tutorial.ShowCharacterPopUp( CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_LADDER_REAL_EVENT", () => 
		{
			tutorial.SetTarget( camera2D, menuBottomBar, careerButton );
			Tutorial.Disable( menuBottomBar, careerButton );
			GameAnalytics.NewDesignEvent("Tutorial:10:PushPupUp_3");
			menuBottomBar.onOptionClicked += OnCareerButtonClicked;
		});
	}

	private void OnCareerButtonClicked( int _idx, Transform _option )
	{
		// Unsubscribed first, so a second click on the bar does not restart this step.
		menuBottomBar.onOptionClicked -= OnCareerButtonClicked;
		GameAnalytics.NewDesignEvent("Tutorial:11:PushButtonMap_1");
		tutorial.SetTarget( null, null, null );
		GameAnalytics.NewDesignEvent("Tutorial:12:ShowPupUp_4");
		tutorial.ShowCharacterPopUp( CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_BOAT_READY", () => 
		{
			GameAnalytics.NewDesignEvent("Tutorial:13:PushPupUp_4");
			// The boat race is highlighted one frame after the pop-up closes. The whole tier node
			// is dimmed, and then only BoatRace is restored.
			TRN2Utils.DoOnNextFrame( this, () =>
			{
				tutorial.SetTarget( camera3D, tierNode.BoatRace, tierNode.BoatRace.gameObject );
				Tutorial.Disable( tierNode.transform );
				Tutorial.Enable( tierNode.BoatRace.transform );
				GameAnalytics.NewDesignEvent("Tutorial:14:ShowMap_1");
				tierNode.BoatRace.onTouch += OnBoatRacesButtonClicked;
			});
		});
	}


	private void OnBoatRacesButtonClicked( BoundingBoxButton _button )
	{
		tierNode.BoatRace.onTouch -= OnBoatRacesButtonClicked;
		GameAnalytics.NewDesignEvent("Tutorial:15:PushFirstRace");
		GameAnalytics.NewDesignEvent("Tutorial:16:ShowComeOn_1");
		// The go button is highlighted next. No handler is attached to it here.
		tutorial.SetTarget( camera2D, goButton, goButton.gameObject );
		Tutorial.Enable( goButton.transform );
	}
}
