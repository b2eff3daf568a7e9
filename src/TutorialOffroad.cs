/*
 * Runs the offroad step of the main tutorial when the saved state is Offroad. Start spawns the
 * Tutorial prefab, and one frame later it blocks the top-bar buttons and hides every child of the
 * current tier node except the offroad race. Begin shows a popup and highlights the career button.
 * The career click handler shows a second popup and, a frame later, highlights and arms the
 * offroad race, whose click moves the highlight to the go button. The GameAnalytics design events
 * use the same keys as TutorialRacingSeries.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TutorialOffroad : MonoBehaviour
{
    public GameObject tutorialPrefab;
    private Tutorial tutorial;

	public MenuState2 menuState2;
	private FSM menuState2FSM = null;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;
    TierNode tierNode;

    /// <summary>
    /// Parents the menu camera controller to _parent, zeroes its local rotation, places it 300
    /// units along the parent's forward axis and moves it to the named layer.
    /// </summary>
    void SetMenuCamera(Transform _parent, string _layer)
    {
        menuCameraController.transform.parent = _parent;
        menuCameraController.transform.localRotation = Quaternion.identity;
        menuCameraController.transform.localPosition = Vector3.forward * 300f;
        menuCameraController.gameObject.layer = LayerMask.NameToLayer(_layer);
    }
    
    void Start ()
	{
		if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Offroad)
        {
            // Turns off auto-selection on the first tier node only, while the node this tutorial
            // drives is picked from currentTier below.
            menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;
            if (Blackboard.Instance.gasMeter.GetNumUnits() == 0) Blackboard.Instance.gasMeter.FillOneUnit();

            tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
            tutorial.transform.parent = transform;
            tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");

            //Prevent autoselection and put the buttons disabled
            TRN2Utils.DoOnNextFrame(this, () =>
            {
                tierNode = menuState2.stateCareer.careerMap.tierNodes[menuState2.stateCareer.currentTier];

                foreach (var childButton in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>(true))
                {
                    Tutorial.Disable(childButton.transform);
                }

                foreach (Transform childTransform in tierNode.transform)
                {
                    // Keeps the offroad race active and deactivates each of its siblings, so it is
                    // the only child left visible.
                    childTransform.gameObject.SetActive(childTransform == tierNode.OffroadRace.transform);
                }
            });

            Begin();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Begin()
	{
        GameAnalytics.NewDesignEvent("Tutorial:9:ShowPupUp_3");
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_LADDER_REAL_EVENT", () =>
		{
			tutorial.SetTarget(camera2D, menuBottomBar, careerButton);
			Tutorial.Disable(menuBottomBar, careerButton);
            GameAnalytics.NewDesignEvent("Tutorial:10:PushPupUp_3");
            menuBottomBar.onOptionClicked += OnCareerButtonClicked;
		});
	}

	void OnCareerButtonClicked(int _idx, Transform _option)
	{
        // Unsubscribing first keeps later career clicks from re-running this step.
        menuBottomBar.onOptionClicked -= OnCareerButtonClicked;
        GameAnalytics.NewDesignEvent("Tutorial:11:PushButtonMap_1");
        tutorial.SetTarget(null, null, null);
        GameAnalytics.NewDesignEvent("Tutorial:12:ShowPupUp_4");
        tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_OFFROAD_READY", () =>
		{
            GameAnalytics.NewDesignEvent("Tutorial:13:PushPupUp_4");
            TRN2Utils.DoOnNextFrame(this, () =>
            {
			    tutorial.SetTarget(camera3D, tierNode.OffroadRace, tierNode.OffroadRace.gameObject);
                // The whole node is disabled before the offroad race is enabled, so the enable
                // call comes last.
                Tutorial.Disable(tierNode.transform);
                Tutorial.Enable(tierNode.OffroadRace.transform);
                GameAnalytics.NewDesignEvent("Tutorial:14:ShowMap_1");
				tierNode.OffroadRace.onTouch += OnOffroadRacesButtonClicked;
            });
		});
	}

    //When the racing button is pressed, and we're waiting for a click on "GO"
    void OnOffroadRacesButtonClicked(BoundingBoxButton _button)
    {
        tierNode.OffroadRace.onTouch -= OnOffroadRacesButtonClicked;
        GameAnalytics.NewDesignEvent("Tutorial:15:PushFirstRace");
        GameAnalytics.NewDesignEvent("Tutorial:16:ShowComeOn_1");
        tutorial.SetTarget(camera2D, goButton, goButton.gameObject);
        Tutorial.Enable(goButton.transform);
    }
}
