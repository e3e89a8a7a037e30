/*
 * After the transition guard, plays a click and opens DialogPopup as a Memory confirm dialog.
 * Close runs the guard once and then uses the inherited close without a second check.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_Memory : Button_PopupCloseAnimation
{

    /// <summary>
    /// 見る を実行 確認Dialog表示
    /// </summary>
    public void ShowMemoryConfirmDialog()
    {
        if(!CheckTransition()) {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("DialogPopup", true);
        string dialogText = "俺達の思い出見る？///";
        SingletonBehaviour<DialogPopup>.Instance.
                ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.Memory, dialogText, string.Empty, false, true);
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
        // Passing false skips the guard in the base method, since Close already ran it.
        Close( false );
    }
}
