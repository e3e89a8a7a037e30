/*
 * Opens the SettingPopup with an open sound, skipping while an interstitial ad is active or
 * CheckTransition refuses. It closes the popup through the inherited Close(false) behind the same
 * transition guard.
 */
using UnityEngine;

using Dortefen.Debugger;
using Casual.Advertisements;

public class Button_Setting : Button_PopupCloseAnimation 
{
	public void ShowSetting()
	{
		if(AdfurikunUtility.isInterSticialActive) return;
		if(!CheckTransition()) return;
		
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeOpen();
		
		PopupManager.CreatePopup("SettingPopup", true);
	}
	
	public void Close()
	{
		if(!CheckTransition()) return;
		
		CloseAnimation();
	}
	
	void CloseAnimation()
	{
		Close(false);
	}
}
