/*
 * Registers at Awake a close callback that re-enables the footer ad once the close tween finishes.
 */
using UnityEngine;
using Casual.Advertisements;

public class Button_PopupCloseSettings : Button_PopupCloseAnimation
{

    void Awake()
    {
        callBack += new CloseAfterEvent(() =>
        {
            Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
        });
    }
}
