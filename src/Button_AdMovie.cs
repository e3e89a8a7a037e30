/*
 * Once the transition guard admits it, plays a click, clears the ad-movie dialog and turns off the
 * footer ad.
 */
using UnityEngine;
using Casual.Advertisements;

public class Button_AdMovie : Button_Base {

    public void AdMovie() {
        if (!CheckTransition()) {
            return;
        }
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        PopupManager.ClearPopup("AdMovieDialog");

        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
    }


}
