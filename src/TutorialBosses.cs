/*
 * Runs the boss step of the main tutorial, and only when the saved tutorial state is Bosses. It
 * has the same setup and first steps as the boat step, and it also skips the hard race warning.
 * After the career click, the three boss nodes are hidden behind a pop-up and then shown again,
 * and a TierIntro plays. The build type then decides the text and which boss button is
 * highlighted: Dirt uses the offroad boss, Boat uses the boat boss, and any other type uses F1.
 * The chain ends on the go button, where the handicap offsets are set.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TutorialBosses : MonoBehaviour
{
	public GameObject tutorialPrefab;
	private Tutorial tutorial;

	public MenuState2 menuState2;
	private FSM menuState2FSM;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
	public TierNode tierNode;
	public BoundingBoxButton f1RacesButton;
	public BoundingBoxButton f1BossButton;
	public BoundingBoxButton dirtRacesButton;
	public BoundingBoxButton dirtBossButton;
	public BoundingBoxButton boatRacesButton;
	public BoundingBoxButton boatBossButton;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;


	void Start()
	{
		if( Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Bosses )
		{
			menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;
			if( Blackboard.Instance.gasMeter.GetNumUnits() == 0 )
				Blackboard.Instance.gasMeter.FillOneUnit();
			tutorial = Instantiate( tutorialPrefab ).GetComponent<Tutorial>();
			tutorial.transform.parent = transform;
			tutorial.SetMenuCamera( menuCameraController, tutorial.tutorialCamera.transform, "Tutorial" );
			// Ensure to skip the high risk race
			menuState2.stateCareer.skipHardRaceWarning = true;
			// Deferred one frame. It dims every top-bar button, inactive ones included, so none
			// can be touched during the tutorial.
			TRN2Utils.DoOnNextFrame( this, () =>
			{
				foreach( BoundingBoxButton buttonInHierarchy in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>( true ) )
					Tutorial.Disable( buttonInHierarchy.transform );
			});
			Begin ();
		}
		else
			Destroy( gameObject );
	}

	private void Begin()
	{
		GameAnalytics.NewDesignEvent("Tutorial:30:ShowPopUp_5");
		tutorial.ShowCharacterPopUp( CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_BOSSES_LETS_GO_TO_MAP", () => 
		{
			GameAnalytics.NewDesignEvent("Tutorial:31:PushPopUp_5");
			tutorial.SetTarget( camera2D, menuBottomBar, careerButton );
			Tutorial.Disable( menuBottomBar, careerButton );
			menuBottomBar.onOptionClicked += OnCareerButtonClicked;
		});
	}

	private void OnCareerButtonClicked( int _idx, Transform _option )
	{
		menuBottomBar.onOptionClicked -= OnCareerButtonClicked;
		GameAnalytics.NewDesignEvent("Tutorial:32:PushButtonMap_2");
		tutorial.SetTarget( null, null, null );
		// The boss nodes are hidden one frame later. They come back when the next pop-up is
		// dismissed.
		TRN2Utils.DoOnNextFrame( this, () =>
		{
			tierNode.F1Boss.gameObject.SetActive( false );
			tierNode.OffroadBoss.gameObject.SetActive( false );
			tierNode.BoatBoss.gameObject.SetActive( false );
		});
		GameAnalytics.NewDesignEvent("Tutorial:33:ShowPopUp_6");
		tutorial.ShowCharacterPopUp( CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_BOSSES_READY", () =>
		{
			GameAnalytics.NewDesignEvent("Tutorial:34:PushPopUp_6");
			tierNode.F1Boss.gameObject.SetActive( true );
			tierNode.OffroadBoss.gameObject.SetActive( true );
			tierNode.BoatBoss.gameObject.SetActive( true );
			// Creates a fresh TierIntro object. OnBossIntroFinished continues the chain once the
			// intro reports it has finished.
			TierIntro tierIntro = new GameObject("TierIntro").AddComponent<TierIntro>();
			tierIntro.Begin( menuState2, 0, true, OnBossIntroFinished );
		});
	}

	private void OnBossIntroFinished()
	{
		string text;
		// The build type is read again inside the deferred callback below, so the text and the
		// highlighted boss button always match.
		switch( BuildManager.Instance.GetTypeBuild() )
		{
		case TypeBuild.Dirt:
			text = "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS_OFFROAD";
			break;

		case TypeBuild.Boat:
			text = "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS_BOAT";
			break;

		default:
			text = "MESSAGE_TUTORIAL_BOSSES_TRY_BOSS";
			break;
		}
		tutorial.ShowCharacterPopUp( CharacterPopUp.Character.Mechanic, text, () => 
			{
				TRN2Utils.DoOnNextFrame( this, () =>
				{
					GameAnalytics.NewDesignEvent("Tutorial:38:PushPopUp_7");
					GameAnalytics.NewDesignEvent("Tutorial:39:ShowMap_2");
					switch( BuildManager.Instance.GetTypeBuild() )
					{
					case TypeBuild.Dirt:
						tutorial.SetTarget( camera3D, dirtBossButton, dirtBossButton.gameObject );
						Tutorial.Disable( tierNode.transform );
						Tutorial.Enable( tierNode.OffroadBoss.transform );
						// Each build type wires its own boss button to the same handler. The
						// handler unsubscribes from whichever button it receives.
						dirtBossButton.onTouch += OnF1RacesButtonClicked;
						break;

					case TypeBuild.Boat:
						tutorial.SetTarget( camera3D, boatBossButton, boatBossButton.gameObject );
						Tutorial.Disable( tierNode.transform );
						Tutorial.Enable( tierNode.BoatBoss.transform );
						boatBossButton.onTouch += OnF1RacesButtonClicked;
						break;

					default:
						tutorial.SetTarget( camera3D, f1BossButton, f1BossButton.gameObject );
						Tutorial.Disable( tierNode.transform );
						Tutorial.Enable( tierNode.F1Boss.transform );
						f1BossButton.onTouch += OnF1RacesButtonClicked;
						break;
					}
				});
			}
		);
	}

	private void OnF1RacesButtonClicked( BoundingBoxButton _button )
	{
		_button.onTouch -= OnF1RacesButtonClicked;
		GameAnalytics.NewDesignEvent("Tutorial:40:PushBossRace_1");
		GameAnalytics.NewDesignEvent("Tutorial:41:ShowComeOn_2");
		tutorial.SetTarget( camera2D, goButton, goButton.gameObject );
		// Dims the boss node that was just chosen, which also disables its collider, so it cannot
		// be touched again while the go button is highlighted.
		switch( BuildManager.Instance.GetTypeBuild() )
		{
		case TypeBuild.Dirt:
			Tutorial.Disable( tierNode.OffroadBoss.transform );
			break;
			
		case TypeBuild.Boat:
			Tutorial.Disable( tierNode.BoatBoss.transform );
			break;
			
		default:
			Tutorial.Disable( tierNode.F1Boss.transform );
			break;
		}
		Tutorial.Enable( goButton.transform );
		// Last link of the chain. The go click only logs events and sets the handicap values.
		goButton.onTouch += OnGoButtonClicked;
	}

	private void OnGoButtonClicked( BoundingBoxButton _button )
	{
		GameAnalytics.NewDesignEvent("Tutorial:42:PushComeOn_2");
		GameAnalytics.NewDesignEvent("Tutorial:43:StartLoading_6");
		// To ensure the data in case the user plays the game in the same session
		Blackboard.Instance.raceConfig.handicapSettings.handicapOffset = 10f;
		Blackboard.Instance.raceConfig.handicapSettings.hardPathOffset = 10f;
	}

}
