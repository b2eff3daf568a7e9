using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Brings the career map to a tier, then reports that it has finished and removes itself.
/// </summary>
public class TierIntro : MonoBehaviour
{
	public void Begin(MenuState2 _menuState2, int _tier, bool _skipAnimation, Action _onFinished)
	{
		_menuState2.stateCareer.currentTier = _tier;
		StartCoroutine(Finish(_skipAnimation ? 1 : 30, _onFinished));
	}

	private IEnumerator Finish(int _frames, Action _onFinished)
	{
		for (int i = 0; i < _frames; i++)
			yield return null;
		_onFinished();
		Destroy(gameObject);
	}
}
