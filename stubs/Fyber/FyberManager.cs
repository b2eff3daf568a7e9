// Stand-in for the Fyber rewarded-video ad service: no ad is shown; a video "plays" at once and
// is reported watched, or, when a test sets videoAvailable to false, reported failed.
using System;
using UnityEngine;

public class FyberManager : MonoBehaviour
{
	public bool videoAvailable = true;

	public void LoadVideoReward(Action _onWatched, Action _onFailed)
	{
		if (videoAvailable)
			_onWatched();
		else
			_onFailed();
	}
}
