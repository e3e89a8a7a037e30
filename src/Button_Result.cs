/*
 * Result-screen button handlers; each returns early unless CheckTransition allows it, then plays
 * the common button sound. AdMovie then opens the AdMovieDialog popup, Share captures and shares a
 * screenshot, and Ranking does nothing after the sound.
 */
using UnityEngine;
using Dortefen.Analytics;

public class Button_Result : Button_Base 
{
	   public void AdMovie()
    {
        if (!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        PopupManager.CreatePopup("AdMovieDialog", false);
    }

    public void Ranking()
    {
        if (!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
    }

    public void Share()
    {
        if (!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SingletonBehaviour<SocialScreenShot>.Instance.ShareScreenShot();
    }
}
