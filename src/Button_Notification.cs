/*
 * After the transition guard, closes the popup through the base close without rechecking it.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_Notification : Button_PopupCloseAnimation {

    public void EnableAlert()
    {
        if(!CheckTransition()) {
            return;
        }

        base.Close( false );
    }
}
