/*
 * Runs the TutorialBosses2 steps without popups, so a career click leads straight to opening the
 * race buttons.
 */
using UnityEngine;

public class TutorialEarnMoney : TutorialBosses2
{
	protected override bool ShouldPlay()
	{
		return false;
	}

	protected override void Begin ()
	{
		TRN2Utils.DoOnNextFrame(this, () =>
		{
			WaitCareerClick(delegate
			{
				WaitAnyRaceClick();
			});
		});
	}
}
