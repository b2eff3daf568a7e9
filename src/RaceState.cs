using UnityEngine;

/// <summary>
/// The race scene's screens; when the user's car has done the race's laps the rankings show Next
/// and Main menu, and Retry only when the race was lost.
/// </summary>
public class RaceState : MonoBehaviour
{
	public class TopBar
	{
		public BoundingBoxButton moneyButton;
		public BoundingBoxButton money2Button;
	}

	public class Rankings
	{
		public BoundingBoxButton buttonMainMenu;
		public BoundingBoxButton buttonRetry;
		public BoundingBoxButton buttonNext;
	}

	public class Display
	{
		public TopBar topBar = new TopBar();
		public Rankings rankings = new Rankings();
	}

	public class PauseMenu
	{
		public BoundingBoxButton exitButton;
		public BoundingBoxButton retryButton;
	}

	public class StatePause
	{
		public PauseMenu pauseMenu = new PauseMenu();
	}

	public Display display = new Display();
	public StatePause statePause = new StatePause();
	public GameObject carUser;
	public int laps = 3;

	private void Start()
	{
		FindObjectOfType<LapCounter>().onLapCompleted += OnLapCompleted;
	}

	private void OnLapCompleted(LapCounter.TargetData _data, int _laps)
	{
		if (_data.target.gameObject == carUser && _laps == laps)
		{
			display.rankings.buttonNext.gameObject.SetActive(true);
			display.rankings.buttonMainMenu.gameObject.SetActive(true);
			display.rankings.buttonRetry.gameObject.SetActive(_data.position != 0);
		}
	}
}
