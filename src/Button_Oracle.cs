/*
 * Opens OraclePopup after the transition guard and a click sound. Close runs the guard once and
 * then closes through the base method with its check turned off.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_Oracle : Button_PopupCloseAnimation
{

    /// <summary>
    /// おみくじボタンがタッチされた時の処理
    /// </summary>
    public void ShowOracle()
    {
        if(!CheckTransition()) {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("OraclePopup", true);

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
