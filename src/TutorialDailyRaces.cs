/*
 * Introduces daily races on the career map once the main tutorial is done, daily races are still
 * off and enough tier-0 bosses are beaten. Start is a coroutine that polls each frame until the
 * menu FSM exists and is in the career state, then spawns the Tutorial prefab and calls Begin.
 * Begin chains two mechanic popups and then exposes only the tier node's daily race button.
 * Clicking that button moves the highlight to the go button, and clicking the go button saves the
 * game.
 */
using UnityEngine;
using System.Collections;

public class TutorialDailyRaces : MonoBehaviour
{
	public GameObject tutorialPrefab;
	private Tutorial tutorial;

	public MenuState2 menuState2;
	private FSM menuState2FSM = null;
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public Camera camera3D;
	public GameObject careerButton;
	public TierNode tierNode;
	public BoundingBoxButton goButton;
	public MenuCameraController menuCameraController;

	IEnumerator Start ()
	{
		// Both checks are needed, because the FSM can still be null on the first frames and
		// comparing its state then would throw.
		while (menuState2.fsm == null || menuState2.fsm.GetCurrentState() != menuState2.stateCareer)
		{
			yield return null;
		}

		//Check if the tutorial should play
		SaveGame.CareerProgression.TierProgression tierProgression = Blackboard.Instance.saveGame.careerProgression.GetTierProgression(0);
		// Sums the three boss stages of tier 0; for example, stages 1, 0 and 2 give 3, which
		// passes when numBossesToUnlockDailyRaces is 3 or less.
		int nBossesBeaten = tierProgression.f1BossStage.bossStage + tierProgression.offroadBossStage.bossStage + tierProgression.boatBossStage.bossStage;
		if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Done &&
			!Blackboard.Instance.saveGame.dailyRacesEnabled && nBossesBeaten >= Blackboard.Instance.gameParams.numBossesToUnlockDailyRaces)
		{
			menuState2.stateCareer.careerMap.tierNodes[0].autoSelect = false;
			if (Blackboard.Instance.gasMeter.GetNumUnits() == 0) Blackboard.Instance.gasMeter.FillOneUnit();

			tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
			tutorial.transform.parent = transform;
			tutorial.SetMenuCamera(menuCameraController, tutorial.tutorialCamera.transform, "Tutorial");

			menuState2.stateCareer.skipHardRaceWarning = true;
			//Prevent autoselection and put the buttons disabled
			TRN2Utils.DoOnNextFrame(this, () =>
			{
				menuState2.fsm.ChangeState(menuState2.stateCareer);

				foreach (var childButton in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>(true))
				{
					Tutorial.Disable(childButton.transform);
				}

				// Setting the flag makes the Start condition false on later runs once the save
				// game keeps it, and this class saves only in OnGoButtonClicked.
				Blackboard.Instance.saveGame.dailyRacesEnabled = true;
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
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_DAILY_RACES_LET_ME", () =>
		{
			tutorial.SetTarget(null, null, null);

			tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_DAILY_RACES_INFO", () =>
			{
				tierNode.DailyRace.gameObject.SetActive(true);
				tutorial.SetTarget(camera3D, tierNode.DailyRace, tierNode.DailyRace.gameObject);
				Tutorial.Disable(tierNode.transform);
				Tutorial.Enable(tierNode.DailyRace.transform);
				tierNode.DailyRace.onTouch += OnDailyRacesClicked;
			});
		});
	}

	void OnDailyRacesClicked(BoundingBoxButton _button)
	{
		tierNode.DailyRace.onTouch -= OnDailyRacesClicked;
		tutorial.SetTarget(camera2D, goButton, goButton.gameObject);
		Tutorial.Disable(tierNode.F1Boss.transform);
		Tutorial.Enable(goButton.transform);
		goButton.onTouch += OnGoButtonClicked;
	}

	void OnGoButtonClicked(BoundingBoxButton _button)
	{
		Blackboard.Instance.Save();
	}
}
