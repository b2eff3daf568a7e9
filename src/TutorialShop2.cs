/*
 * A shop tutorial made as a chain of handlers. Begin creates the tutorial from tutorialPrefab and
 * shows a popup. Each later handler highlights one control and stores the next handler in
 * onBottomBarClicked, onBuyButtonClicked or onBackButtonClicked. The chain runs: workshop, chassis
 * option, bottom-bar item at index 1, buy, back to the main menu, career map, offroad boss button,
 * then Go. Start destroys this object's GameObject on the first frame it runs.
 */
using UnityEngine;
using System;

public class TutorialShop2 : MonoBehaviour
{
	public GameObject tutorialPrefab;
	private Tutorial tutorial;
	
	//---
	
	public MenuState2 menuState2;
	private FSM menuState2FSM;
	
	public Camera camera2D;
	public MenuBottomBar menuBottomBar;
	public GameObject workshopButton;
	public GameObject carSelectOk;
	public GameObject chassisButton;
	public GameObject customizeButton;
	public GameObject decalButton;
	public BoundingBoxButton buyButton;
	public BoundingBoxButton buyButton2;
	public BoundingBoxButton equipButton;
	public BoundingBoxButton backButon;
	public GameObject careerButton;
	public BoundingBoxButton offroadBossButton;
	public BoundingBoxButton goButton;
	
	public Camera camera3D;
	public Transform tierNode;
	public BoundingBoxButton f1RacesButton;
	
	public MenuCameraController menuCameraController;
	
	private GameObject chassis1Button;
	
	//---
	
	private Action onBottomBarClicked;
	private Action onBuyButtonClicked;
	private Action onBackButtonClicked;
	
	//---
	
	private void Start()
	{
		// Destroys the GameObject whatever the save state; Unity carries out the destruction after
		// the current Update loop.
		Destroy(gameObject);
	}
	
	public void Begin()
	{
		// The tutorial is created here in Begin, so every other handler needs Begin to have run
		// first.
		tutorial = Instantiate(tutorialPrefab).GetComponent<Tutorial>();
		tutorial.transform.parent = transform;
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_2_GOOD_JOB", delegate
		{
			tutorial.SetTarget(camera2D, menuBottomBar, workshopButton);
			Tutorial.Disable(menuBottomBar, workshopButton);
			
			// When the popup closes, selectedCar is set to the first entry of carParts.
			menuState2.selectedCar = menuState2.carParts[0];
			
			onBottomBarClicked = OnWorkshopClicked;
		});
	}
	
	public void OnWorkshopClicked()
	{
		tutorial.SetTarget(camera2D, menuBottomBar, chassisButton);
		TRN2Utils.DoOnNextFrame(this, () => {
			Tutorial.Disable (menuBottomBar, chassisButton);
		});
		
		onBottomBarClicked = OnChassisOptionClicked;
	}
	
	public void OnChassisOptionClicked()
	{
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			tutorial.SetTarget(camera2D, menuBottomBar, menuBottomBar.GetItem(1).gameObject);
			Tutorial.Disable(menuBottomBar, menuBottomBar.GetItem(1).gameObject);
			
			onBottomBarClicked = OnChassisClicked;
		});
	}
	
	public void OnChassisClicked()
	{
		// The buy target is set at once. Disabling the bar and enabling buy wait a frame, so the
		// bar stays usable until then.
		tutorial.SetTarget(camera2D, buyButton, buyButton.gameObject);
		TRN2Utils.DoOnNextFrame(this, () => {
			Tutorial.Disable (menuBottomBar.transform);
			Tutorial.Enable (buyButton.transform);
		});

		onBuyButtonClicked = OnBuyChassisClicked;	
	}
	
	public void OnBuyChassisClicked()
	{
		tutorial.ShowCharacterPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_SHOP_2_SHOWTIME", delegate
		{
			tutorial.SetTarget(camera2D, backButon, backButon.gameObject);
			Tutorial.Disable(equipButton.transform);
			Tutorial.Disable(menuBottomBar.transform);
			Tutorial.Enable(backButon.transform);
			
			// Disabling equip and the bar leaves back as the only enabled control in this step.
			onBackButtonClicked = OnBackClicked;
		});
	}
	
	public void OnBackClicked()
	{
		// One frame later the career button is highlighted only if the FSM has reached
		// stateMainMenu. Otherwise onBackButtonClicked still holds this method, so a further back
		// touch tries again.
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
		TRN2Utils.DoOnNextFrame(this, () => {
			tutorial.SetTarget (camera3D, offroadBossButton, offroadBossButton.gameObject);
			Tutorial.Disable (tierNode.transform);
			Tutorial.Enable (offroadBossButton.transform);
		});

		// The subscription is made at once, although the highlight waits a frame. The handler
		// removes itself on its first touch, so the boss button fires it only once.
		offroadBossButton.onTouch += OnOffroadBossButtonClicked;	
	}
	
	public void OnOffroadBossButtonClicked(BoundingBoxButton _button)
	{
		offroadBossButton.onTouch -= OnOffroadBossButtonClicked;
		tutorial.SetTarget (camera2D, goButton, goButton.gameObject);
		Tutorial.Enable (goButton.transform);
		Tutorial.Disable (tierNode);
		
		goButton.onTouch += OnGoClicked;
	}
	
	public void OnGoClicked(BoundingBoxButton _button)
	{
		// Both handicap offsets are set to -6 in the race config; no other setting changes.
		Blackboard.Instance.raceConfig.handicapSettings.handicapOffset = -6;
		Blackboard.Instance.raceConfig.handicapSettings.hardPathOffset = -6;
	}
}
