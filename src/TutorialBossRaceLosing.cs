/*
 * Guides the boss race of the Bosses tutorial step. If career settings are ignored, or the saved
 * tutorial is in another state, the object destroys itself. Otherwise it waits one frame, hides or
 * covers the race's exit and retry controls, and hooks OnRaceEnd to the rankings Next button,
 * which moves the saved tutorial on one state.
 */
using UnityEngine;

public class TutorialBossRaceLosing : MonoBehaviour
{
	public RaceState raceState;

	private void Start()
	{
		if (!Blackboard.Instance.raceConfig.careerSettings.ignoreCareerSettings)
		{
			if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Bosses)
			{
				TRN2Utils.DoOnNextFrame(this, () =>
				{
					Tutorial.Disable(raceState.display.topBar.moneyButton.transform);
					Tutorial.Disable(raceState.display.topBar.money2Button.transform);

					raceState.statePause.pauseMenu.exitButton.gameObject.SetActive(false);
					raceState.statePause.pauseMenu.retryButton.gameObject.SetActive(false);
					Tutorial.CreateDummy(raceState.display.rankings.buttonMainMenu.transform).gameObject.SetActive(false);
					Tutorial.CreateDummy(raceState.display.rankings.buttonRetry.transform).gameObject.SetActive(false);
					// Takes VehicleFeedback off the user's car for this race.
					Destroy (raceState.carUser.GetComponent<VehicleFeedback>());

					raceState.display.rankings.buttonNext.onTouch += OnRaceEnd;
				});
			}
			else
			{
				Destroy(gameObject);
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void OnRaceEnd(BoundingBoxButton _button)
	{
		SaveGame.TutorialInfo info = Blackboard.Instance.saveGame.tutorialInfo;
		// Increments mainTutorialState on info to the enum's next member, then saves the
		// blackboard.
		info.mainTutorialState++;
		Blackboard.Instance.Save();
		MenuState2.jumpToMap = false;
	}
}
