using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// This class cotains the logic to check if the race has been complete just one time
/// and to generate the right design event for analytics. 
/// </summary>
sealed class CheckCurves : MonoBehaviour
{
	/// <summary>
	/// Base analytics step number; each lap adds 9 to it.
	/// </summary>
	[SerializeField]
	int nTutorial;

	[SerializeField]
	string nomenclature;

	#region PRIVATE_MEMBERS
	private LapCounter lapCounter;
	private int lap;
	private int wrongWayCount;
	private int position;
	private bool lapCompleted;
	#endregion

	#region UNITY
	void Start()
	{
		lapCounter = FindObjectOfType<LapCounter>();
		lapCounter.onLapCompleted += OnLapCompleted;
		lapCounter.onWrongWayChanged += OnWrongWayChanged;
		lapCounter.onPositionChanged += OnPositionChanged;
	}

	void OnDisable()
	{
		lapCounter.onLapCompleted -= OnLapCompleted;
		lapCounter.onWrongWayChanged -= OnWrongWayChanged;
		lapCounter.onPositionChanged -= OnPositionChanged;
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the player object named "You" counts, once per lap, and only for the first three
		// laps.
		if( !lapCompleted && other.gameObject.name == "You" && lap < 3 )
		{
			// Example: nTutorial 5 on the second lap (lap 1) gives step 14 and "Lap_2".
			GameAnalytics.NewDesignEvent("Tutorial:" + ( nTutorial + 9 * lap ) + ":Lap_" + ( lap + 1 ) + "_" + nomenclature + ":OppositeDirection", wrongWayCount );
			// Position is sent as one-based.
			GameAnalytics.NewDesignEvent("Tutorial:" + ( nTutorial + 9 * lap ) + ":Lap_" + ( lap + 1 ) + "_" + nomenclature + ":Position", position + 1 );
			lapCompleted = true;
		}
	}

	void OnLapCompleted( LapCounter.TargetData _data, int _nLaps )
	{
		// Only a higher lap count re-arms the trigger, so repeated or lower counts are ignored.
		if( _data.target.gameObject.name == "You" && _nLaps > lap )
		{
			lap = _nLaps;
			lapCompleted = false;
		}
	}

	void OnWrongWayChanged( LapCounter.TargetData _data, bool _value )
	{
		// Counts every switch of the player into wrong-way, and never resets.
		if( _data.target.gameObject.name == "You" && _value )
			wrongWayCount++;
	}

	void OnPositionChanged( LapCounter.TargetData _data, int _position )
	{
		if( _data.target.gameObject.name == "You" )
			position = _position;
	}
    #endregion
}
