/*
 * Base for buttons that close a popup. Close(bool) can run the transition guard first, then plays
 * the close sound and enables closeAnimation. When the tween finishes, it destroys closePopupObj
 * and runs callBack once before clearing it. isPopupCreated is cleared even when there is no popup
 * object or tween.
 */
using UnityEngine;
using uTools;
using Dortefen.PageFlow;

public class Button_PopupCloseAnimation :Button_Base {

    public delegate void CloseAfterEvent();

    public GameObject closePopupObj;

    public uTweener closeAnimation;

    public CloseAfterEvent callBack;

	
    public virtual void Close() {
        Close( true );
    }

    public virtual void Close(bool isCheckTransition) {

        if(isCheckTransition && !CheckTransition()) {
            return;
        }

        if (closePopupObj != null)
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlayPopupClose();
            if (closeAnimation != null)
            {
                closeAnimation.enabled = true;
                closeAnimation.onFinished.AddListener(() =>
                {
                    Destroy(closePopupObj);
                });
                if (callBack != null)
                {
                    closeAnimation.onFinished.AddListener(() =>
                    {
                        callBack();
                        callBack = null;
                    });

                }
            }
        }

        PopupManager.isPopupCreated = false;
    }
}
