/*
 * Opens the StatusPopup with the common button sound and closes it through the inherited
 * Close(false), both only when CheckTransition allows.
 */
using UnityEngine;

using Dortefen.Debugger;
using Casual.Advertisements;

public class Button_Status : Button_PopupCloseAnimation 
{
	public void ShowStatus()
	{
		if(!CheckTransition()) return;
		
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		PopupManager.CreatePopup("StatusPopup", true);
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
