/*
 * Opens the offer-wall popup after the transition guard and a click sound. Close runs the guard
 * once and then closes through the base method without checking again.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_OfferWall : Button_PopupCloseAnimation
{
    /// <summary>
    /// オファーウォールボタンが押されたときの処理
    /// </summary>
    public void ShowOfferWall()
    {
        if(!CheckTransition()) {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("OfferWallPopup", true);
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
