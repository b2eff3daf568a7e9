/*
 * Runs the race that follows the Shop tutorial step and destroys its own GameObject in any other
 * state or when career settings are ignored. One frame after Start it hides the pause exit and
 * retry buttons and covers the rankings main-menu button, but leaves the rankings retry button
 * alone. Update waits for that retry button to become active and then, once only, shows a mechanic
 * popup. Closing the popup creates an active dummy on Next and fills one gas unit. Touching Next
 * advances and saves the tutorial state.
 */
using UnityEngine;

public class TutorialBossRaceWinning : MonoBehaviour
{
	public RaceState raceState;
	private GameObject buttonRetry;
	private bool popupShown = false;
	
	private void Start()
	{
		if (!Blackboard.Instance.raceConfig.careerSettings.ignoreCareerSettings)
		{
			if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.Shop)
			{
				TRN2Utils.DoOnNextFrame(this, () =>
				{
					Tutorial.Disable(raceState.display.topBar.moneyButton.transform);
					Tutorial.Disable(raceState.display.topBar.money2Button.transform);

					raceState.statePause.pauseMenu.exitButton.gameObject.SetActive(false);
					raceState.statePause.pauseMenu.retryButton.gameObject.SetActive(false);
					Tutorial.CreateDummy(raceState.display.rankings.buttonMainMenu.transform).gameObject.SetActive(false);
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
	
	private void Update()
	{
		// popupShown is set before the popup is shown, so this passes only on the first frame the
		// retry button is active.
		if(raceState.display.rankings.buttonRetry.gameObject.activeSelf && !popupShown)
		{
			popupShown = true;
			CharacterPopUp.ShowCharacterTutorialPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_RACE_LOST", delegate
			{
				Tutorial.CreateDummy(raceState.display.rankings.buttonNext.transform).gameObject.SetActive(true);
				Blackboard.Instance.gasMeter.FillOneUnit ();
			}, 0);
		}
	}
	
	private void OnRaceEnd(BoundingBoxButton _button)
	{
		SaveGame.TutorialInfo info = Blackboard.Instance.saveGame.tutorialInfo;
		info.mainTutorialState++;
		Blackboard.Instance.Save();
		MenuState2.jumpToMap = false;
	}
}
