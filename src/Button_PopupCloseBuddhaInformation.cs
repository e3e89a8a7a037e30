/*
 * Restores DetailViewManager's buttons, then runs the guarded base close of the information popup.
 */
using UnityEngine;

public class Button_PopupCloseBuddhaInformation : Button_PopupCloseAnimation {

	void Awake () {
	
	}

    /// <summary>
    /// 情報を消す
    /// </summary>
    public override void Close()
    {
        SingletonBehaviour<DetailViewManager>.Instance.ShowButtons();
        base.Close();
    }
	
}
