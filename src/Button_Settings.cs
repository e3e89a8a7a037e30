/*
 * Settings-popup handlers, each guarded by CheckTransition. The BGM and SE handlers flip a mute
 * flag stored in CommonDataStorage and have ViewSettings apply it, and the alert handler delegates
 * to ViewSettings. All three do nothing until ViewSettings reports initFinished. The remaining
 * handlers open external pages or the review page.
 */
using UnityEngine;

public class Button_Settings : Button_Base 
{
	public void SetBgmVolume()
	{
		if(!CheckTransition()) return;
		
		// Taps before ViewSettings finishes its setup are dropped, leaving the stored flag
		// unchanged.
		if (SingletonBehaviour<ViewSettings>.Instance.initFinished)
		{
			SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
			SingletonBehaviour<ViewSettings>.Instance.SetBgmVolume();
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
		}
	}
	
	public void SetSeVolume()
	{
		if(!CheckTransition()) return;
		
		if (SingletonBehaviour<ViewSettings>.Instance.initFinished)
		{
			SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
			SingletonBehaviour<ViewSettings>.Instance.SetSeVolume();
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
		}
	}
	
	public void SetAlertMute()
	{
		if(!CheckTransition()) return;
		
	    if (SingletonBehaviour<ViewSettings>.Instance.initFinished)
	    {
		    SingletonBehaviour<ViewSettings>.Instance.SetAlertMute();
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
	    }
	}

    public void DalbeZoUrl()
    {
		if(!CheckTransition()) return;

        Application.OpenURL("http://portal.example/r/");
    }

	public void SupportUrl()
    {
		if(!CheckTransition()) return;
		
        Application.OpenURL("http://portal.example/r/support");
	}

	public void ReviewUrl()
	{
		if(!CheckTransition()) return;
		
		SingletonBehaviour<ReviewMeManager>.Instance.OpenReviewPage();
	}
}
