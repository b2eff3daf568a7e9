/*
 * Guides the player to the multiplayer entry on a tier node. Begin shows an unlock popup, then one
 * frame later activates and highlights only the Multiplayer button. Touching that button
 * unsubscribes the handler and asks about Facebook with OK or see-later. OK highlights and arms
 * the go button, while see-later calls OnGoButtonClicked directly. That handler re-enables the
 * tier node, the main-menu options and the top bar, saves, and waits for the career map before
 * destroying this object.
 */
using UnityEngine;
using System.Collections;

public class TutorialMultiplayer : MonoBehaviour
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
	
	void Start ()
	{
		SaveGame.CareerProgression.TierProgression tierProgression = Blackboard.Instance.saveGame.careerProgression.GetTierProgression(0);
		int nBossesBeaten = tierProgression.f1BossStage.bossStage + tierProgression.offroadBossStage.bossStage + tierProgression.boatBossStage.bossStage;
		Destroy(gameObject);
	}

	void Begin()
	{
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_MULTIPLAYER_UNLOCKED", () =>
		{
			tutorial.SetTarget(null, null, null);

			TRN2Utils.DoOnNextFrame(this, () =>
			{
				tierNode.Multiplayer.gameObject.SetActive(true);
				tutorial.SetTarget(camera3D, tierNode.Multiplayer, tierNode.Multiplayer.gameObject);
				Tutorial.Disable(tierNode.transform);
				Tutorial.Enable(tierNode.Multiplayer.transform);
				tierNode.Multiplayer.onTouch += OnMultiplayerClicked;
			});
		});
	}

	void OnMultiplayerClicked(BoundingBoxButton _button)
	{
		//Prevent the user to continue
		tierNode.Multiplayer.onTouch -= OnMultiplayerClicked;
		CharacterPopUp.ShowCharacterPopUpOKCancel(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_MULTIPLAYER_FACEBOOK", "MNU_BTN_OK", "GACHA_SEE_LATER", delegate
		{
			tutorial.SetTarget(camera2D, goButton, goButton.gameObject);
			Tutorial.Disable(tierNode.F1Boss.transform);
			Tutorial.Enable(goButton.transform);
			goButton.onTouch += OnGoButtonClicked;
		}, delegate {
			// Passes null as the button, and the handler never reads its argument, so this path
			// skips the go highlight and finishes at once.
			OnGoButtonClicked(null);
		}, 10);
	}

	/// <summary>
	/// Removing the handler is harmless on the see-later path, where it was never added, because
	/// removing an absent delegate leaves the event unchanged.
	/// </summary>
	void OnGoButtonClicked(BoundingBoxButton _button)
	{
		//Prevent the user to continue
		goButton.onTouch -= OnGoButtonClicked;

		Tutorial.Enable(tierNode.transform);
		foreach (var t in menuState2.stateMainMenu.options)
		{
			Tutorial.Enable(t);
		}
		foreach (var childButton in menuState2.barTop.GetComponentsInChildren<BoundingBoxButton>(true))
		{
			Tutorial.Enable(childButton.transform);
		}
		tutorial.gameObject.SetActive(false);
		Blackboard.Instance.Save();
		StartCoroutine(WaitingForMap());
	}

	IEnumerator WaitingForMap()
	{
		// Yields once before the first state check, so the loop starts no earlier than the end of
		// the current frame.
		yield return new WaitForEndOfFrame();

		//Wait until we're finally in the map
		while (menuState2.fsm.GetCurrentState() != menuState2.stateCareer)
		{
			yield return new WaitForEndOfFrame();
		}

		Destroy(gameObject);
	}
}
