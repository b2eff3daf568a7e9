/*
 * Drives a scripted menu tutorial. When ShouldPlay allows it, Start spawns the Tutorial prefab
 * under this object, and Begin shows a mechanic popup and then waits for the career button. The
 * career click handler unsubscribes itself and shows a second popup, after which WaitAnyRaceClick
 * opens only the tier's F1, offroad and boat race buttons. The top-bar buttons, the left and right
 * buttons and the map collider are blocked one frame after Start, and tierNode is set only in that
 * deferred step. Subclasses override ShouldPlay and Begin to change when and how the sequence
 * runs.
 */
using UnityEngine;

public class TutorialBosses2 : MonoBehaviour
{
	public GameObject tutorialPrefab;
	protected Tutorial tutorial;

	public MenuState2 menuState2;
	protected FSM menuState2FSM = null;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;
	public BoxCollider mapCollider;
	public BoundingBoxButton leftButton;
	public BoundingBoxButton rightButton;

	protected TierNode tierNode;

	/// <summary>
	/// The base gate returns false, so Start destroys the object unless a subclass overrides this.
	/// </summary>
	protected virtual bool ShouldPlay()
	{
		return false;
	}

	void Start ()
	{
		if (ShouldPlay())
		{
			// A gas meter at zero units gets one unit, and a meter holding any units is left
			// unchanged.
			if (Blackboard.Instance.gasMeter.GetNumUnits() == 0) Blackboard.Instance.gasMeter.FillOneUnit();

			tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
			tutorial.transform.parent = transform;
			tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");

			// This runs one frame later, while Begin below runs right away, so tierNode stays null
			// until this step executes.
			TRN2Utils.DoOnNextFrame(this, () =>
			{
				tierNode = menuState2.stateCareer.careerMap.tierNodes[menuState2.stateCareer.currentTier];

				foreach (var childButton in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>(true))
				{
					Tutorial.Disable(childButton.transform);
				}

				Tutorial.Disable(leftButton.transform);
				Tutorial.Disable(rightButton.transform);
				mapCollider.enabled = false;
			});
			
			Begin();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Highlights only the career button; the handler stays subscribed until it removes itself, else
	/// each later career click calls it again.
	/// </summary>
	protected void WaitCareerClick(MenuBottomBar.OnOptionClicked _onCareerButtonClicked)
	{
		tutorial.SetTarget(camera2D, menuBottomBar, careerButton);
		Tutorial.Disable(menuBottomBar, careerButton);
		menuBottomBar.onOptionClicked += _onCareerButtonClicked;
	}

	protected void WaitAnyRaceClick()
	{
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			tutorial.gameObject.SetActive(false);
			Tutorial.Disable(tierNode.transform);
			Tutorial.Enable(tierNode.F1Race.transform);
			Tutorial.Enable(tierNode.OffroadRace.transform);
			Tutorial.Enable(tierNode.BoatRace.transform);
		});
	}

	protected virtual void Begin()
	{
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_BOSS2_BEAT_ANOTHER_BOSS", () =>
		{
			WaitCareerClick(OnCareerButtonClicked);
		});
	}

	void OnCareerButtonClicked(int _idx, Transform _option)
	{
		menuBottomBar.onOptionClicked -= OnCareerButtonClicked;
		tutorial.SetTarget(null, null, null);

		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_BOSS2_FOCUS", () =>
		{
			WaitAnyRaceClick();
		});
	}
}
