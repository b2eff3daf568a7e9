/*
 * Closes the main tutorial when its saved state is End, with two chained mechanic popups leading
 * to a special-reward offer. Watching the rewarded video grants 20 money2 and advances the
 * tutorial state. A cancelled video re-opens the offer. Discarding the offer asks Question, and a
 * NO answer there re-opens the offer too.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TutorialEnd : MonoBehaviour
{
	void Start ()
	{
		if (Blackboard.Instance.saveGame.tutorialInfo.mainTutorialState == SaveGame.TutorialInfo.MaintutorialState.End)
        {
            GameAnalytics.NewDesignEvent("Tutorial:94:ShowPopUp_14");
			CharacterPopUp.ShowCharacterTutorialPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_END_0", delegate
			{
                GameAnalytics.NewDesignEvent("Tutorial:95:PushPopUp_14");
                GameAnalytics.NewDesignEvent("Tutorial:96:ShowPopUp_15");
				CharacterPopUp.ShowCharacterTutorialPopUp(CharacterPopUp.Character.Mechanic, "MESSAGE_TUTORIAL_END_1", SpecialReward, 10);
			}, 10);
		}
		else
        {
			Destroy(gameObject);
		}
	}

	private void SpecialReward()
	{
        GameAnalytics.NewDesignEvent("Tutorial:97:PushPopUp_15");
        CharacterPopUp.ShowCharacterPopUpOKCancel(CharacterPopUp.Character.Mechanic, "SPECIAL_REWARD", "WATCH VIDEO", "DISCARD", delegate
		{
            LoadingPopUp loading = TRN2Utils.ShowLoadingPopUp("Loading...");
            Singleton<FyberManager>.Instance.LoadVideoReward(() =>
            {
                OnVideoWatched();
                loading.Dismiss(delegate { });
            },
            delegate
            {
				OnVideoCanceled();
                loading.Dismiss(delegate { });
            });
		}, Question, 10);
	}

	private void Question()
	{
        CharacterPopUp.ShowCharacterPopUpOKCancel(CharacterPopUp.Character.Mechanic, "SPECIAL_Q", "YES", "NO", delegate
        {
        }, SpecialReward, 10);
	}

	private void OnVideoWatched()
	{
		Blackboard.Instance.saveGame.money2 += 20;
		Finish();
	}

	private void OnVideoCanceled()
	{
		SpecialReward();
	}

	private void Finish()
	{
		SaveGame.TutorialInfo tutorialInfo = Blackboard.Instance.saveGame.tutorialInfo;
		// Casts the state to int, adds one and casts back, so the saved state becomes whichever
		// member follows End numerically, since Start only continues from End.
		tutorialInfo.mainTutorialState = (SaveGame.TutorialInfo.MaintutorialState)((int)tutorialInfo.mainTutorialState + 1);
		Blackboard.Instance.Save();
		Destroy(gameObject);
	}
}
