/*
 * Handles the Play choice of the ad-movie dialog. ShowAdMovie records the screen orientation and,
 * in debug-visible mode, hands off to ShowDummyAdMovie. Otherwise, behind the transition guard, it
 * closes the popup and hides the charge button in training or the power-unleash button in
 * sculpting. It then destroys DialogPopup and starts the reward movie. The dummy path does the
 * same hiding but opens DummyAdMoviePopup instead.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_PlayAdMovie : Button_PopupCloseAnimation {

    /// <summary>
    /// 見る　　広告動画取得
    /// </summary>
    public void ShowDummyAdMovie()
    {
        if(!CheckTransition()) {
            return;
        }

        
        Close(false);
        // IsTrainingFase chooses which screen's button to hide, so the same ad can't be started
        // again from it.
        if (UserData.IsTrainingFase)
        {
            SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(false);
        }
        else
        {
            SingletonBehaviour<SculptureManager>.Instance.SetActiveBuddhaPowerUnleashButton(false);
        }
        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("DummyAdMoviePopup", true);
     }

    /// <summary>
    /// 動画広告を行うかの判定
    /// </summary>
    public void ShowAdMovie()
    {
        CommonUtil.nowScreenOrientation = Screen.orientation;
        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            // Returns right after, so the guard runs only inside ShowDummyAdMovie, not twice.
            ShowDummyAdMovie();
            return;
        }

        if(!CheckTransition()) {
            return;
        }

        Close(false);

        if (UserData.IsTrainingFase)
        {
            SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(false);
        }
        else
        {
            SingletonBehaviour<SculptureManager>.Instance.buddhaPowerUnleashButtonObject.SetActive(false);
        }

        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;

        //広告動画実行
        SingletonBehaviour<AdfurikunManager>.Instance.adfurikunMovieRewardUtilityObject.playMovieReward();


    }

    /// <summary>
    /// Closeボタンからのpop画面閉じ
    /// </summary>
    public void Close()
    {
        if(!CheckTransition()) {
            return;
        }

        CloseAnimation();
    }

    private void CloseAnimation()
    {
        Close( false );
    }

}
