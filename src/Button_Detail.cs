/*
 * Opens the BuddhaDetail popup with game time frozen and closes it again, restoring time only when
 * the close tween finishes. Both paths run the shared transition guard first, and disablePause
 * makes ShowDetail do nothing after the guard check.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_Detail : Button_PopupCloseAnimation
{

    [HideInInspector]
    public bool disablePause = false;

    public void ShowDetail()
    {
        if(!CheckTransition()) {
            return;
        }

        if (!disablePause)
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
            //ポーズ
            Time.timeScale = 0;
            PopupManager.CreatePopup("BuddhaDetail", true);
        }
    }

    /// <summary>
    /// Closeボタンからのpop画面閉じ
    /// </summary>
    public void CloseDetail()
    {
        if(!CheckTransition()) {
            return;
        }

        CloseAnimation();
    }

    private void CloseAnimation()
    {
        closeAnimation.onFinished.AddListener(() =>
        {
            //ポーズ解除
            Time.timeScale = 1;
        });

        Close( false );
    }
}
