/*
 * Pauses by setting Time.timeScale to 0 and opening the Pause popup. Resume closes it and sets
 * timeScale back to 1 only when the close tween reports that it has finished.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_Pause : Button_PopupCloseAnimation
{

    [HideInInspector]
    public bool disablePause = false;

    public void Pause()
    {
        if(!CheckTransition()) {
            return;
        }

        if (!disablePause)
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
            //ポーズ
            Time.timeScale = 0;
            PopupManager.CreatePopup("Pause", true);
        }
    }

    /// <summary>
    /// 再開ボタンからのpop画面閉じ
    /// </summary>
    public void Resume()
    {
        if(!CheckTransition()) {
            return;
        }

        CloseAnimation();
    }

    private void CloseAnimation()
    {
        // Registered before Close enables the tween, so the listener is already in place when the
        // tween finishes.
        closeAnimation.onFinished.AddListener(() =>
        {
            //ポーズ解除
            Time.timeScale = 1;
        });

        Close( false );
    }
}
