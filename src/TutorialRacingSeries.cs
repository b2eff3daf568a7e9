/*
 * Runs the racing-series step of the main tutorial when the saved state is RacingSeries. Start
 * spawns the Tutorial prefab, and one frame later it blocks the top-bar buttons and deactivates
 * every child of the tierNode transform except f1RacesButton. Begin shows a popup and highlights
 * the career button. The career click handler shows the F1 popup and a frame later highlights and
 * arms f1RacesButton, whose click moves the highlight to the go button.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TutorialRacingSeries : MonoBehaviour
{
	public GameObject tutorialPrefab;
    private Tutorial tutorial;

	public MenuState2 menuState2;
	private FSM menuState2FSM = null;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
    /// <summary>
    /// Assigned in the inspector as a plain Transform, unlike the tier node that other tutorials
    /// look up from currentTier.
    /// </summary>
    public Transform tierNode;
    public BoundingBoxButton f1RacesButton;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;
    
    /// <summary>
    /// Reparents the menu camera controller, resets its local rotation, offsets it 300 units along
    /// the parent's forward axis and sets its layer by name.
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
		if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.RacingSeries)
        {
            // Auto-selection is switched off on tier node 0, whatever tierNode is set to.
            menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;
            if (Blackboard.Instance.gasMeter.GetNumUnits() == 0) Blackboard.Instance.gasMeter.FillOneUnit();

            tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
            tutorial.transform.parent = transform;
            tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");

            //Prevent autoselection and put the buttons disabled
            TRN2Utils.DoOnNextFrame(this, () =>
            {
                foreach (var childButton in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>(true))
                {
                    Tutorial.Disable(childButton.transform);
                }

                // Iterating a Transform walks only its direct children, so deeper objects keep
                // their own active flag and are hidden only through a deactivated parent.
                foreach (Transform childTransform in tierNode)
                {
                    childTransform.gameObject.SetActive(childTransform == f1RacesButton.transform);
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
		// Reuses the popup text and analytics event keys of TutorialOffroad; only the next popup
		// and the target button differ.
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
        menuBottomBar.onOptionClicked -= OnCareerButtonClicked;
        GameAnalytics.NewDesignEvent("Tutorial:11:PushButtonMap_1");
        tutorial.SetTarget(null, null, null);
        GameAnalytics.NewDesignEvent("Tutorial:12:ShowPupUp_4");
        tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_LADDER_TRY_F1", () =>
		{
            GameAnalytics.NewDesignEvent("Tutorial:13:PushPupUp_4");
            TRN2Utils.DoOnNextFrame(this, () =>
            {
			    tutorial.SetTarget(camera3D, f1RacesButton, f1RacesButton.gameObject);
                // Only the F1 button is re-enabled, and the tierNode transform itself is not
                // disabled first here.
                Tutorial.Enable(f1RacesButton.transform);
                GameAnalytics.NewDesignEvent("Tutorial:14:ShowMap_1");
				f1RacesButton.onTouch += OnF1RacesButtonClicked;
            });
		});
	}

    //When the racing button is pressed, and we're waiting for a click on "GO"
    void OnF1RacesButtonClicked(BoundingBoxButton _button)
    {
        f1RacesButton.onTouch -= OnF1RacesButtonClicked;
        GameAnalytics.NewDesignEvent("Tutorial:15:PushFirstRace");
        GameAnalytics.NewDesignEvent("Tutorial:16:ShowComeOn_1");
        tutorial.SetTarget(camera2D, goButton, goButton.gameObject);
        Tutorial.Enable(goButton.transform);
    }
}
