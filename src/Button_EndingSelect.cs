/*
 * Asks the player to confirm an ending choice. It stores the chosen id in EndingSelectManager,
 * opens DialogPopup and fills it as a SelectEnding confirm dialog whose name line depends on the
 * id.
 */
using UnityEngine;

public class Button_EndingSelect : Button_PopupCloseAnimation
{

    /// <summary>
    /// 処理実行Button 確認ダイアログを出す
    /// </summary>
    public void ShowEndingSelectDialog(int id)
    {
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        if(!CheckTransition()) {
            return;
        }

        EndingSelectManager.nowSelectingEndingID = id;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.CreatePopup("DialogPopup", true);
        // Ids other than 0, 1 and 2 leave the name line empty.
        string nameText = string.Empty;
        switch (EndingSelectManager.nowSelectingEndingID)
        {
            case 0:
                nameText = "元カノに復縁を迫る";
                break;
            case 1:
                nameText = "新しい恋をする";
                break;
            case 2:
                nameText = "修行に励む";
                break;
        }

        string dialogText = "本当にこの道で良いのか？";
        SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.SelectEnding, dialogText, nameText, false, true);
    }
}
