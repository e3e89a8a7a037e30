/*
 * Title-screen handlers, each guarded by CheckTransition except the debug console, which opens
 * only in debug builds. Character select opens its popup and hides disabledBaseObj. Settings and
 * the free-gift button first disable the footer ad, then open their popups.
 */
using UnityEngine;

using Casual.Advertisements;

public class Button_Top : Button_Base
{
	/// <summary>
	/// Hidden when the character select popup opens; nothing here shows it again.
	/// </summary>
	public GameObject disabledBaseObj;
	
    public void CharacterSelect()
    {
		if(!CheckTransition()) return;

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		
		PopupManager.CreatePopup("CharacterSelect", true);
		
		disabledBaseObj.SetActive(false);
    }

	public void Settings()
	{
		if(!CheckTransition()) return;
		
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		
        SingletonBehaviour<AdManager>.Instance.DisableAd(AdManager.AdType.Footer);
        PopupManager.CreatePopup("Settings", true);
	}

    public void CoinGet()
    {
		if(!CheckTransition()) return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SingletonBehaviour<AdManager>.Instance.DisableAd(AdManager.AdType.Footer);
        PopupManager.CreatePopup("FreeGift", true);
    }

	public void ShowDebugConsoleWindow()//for debug only
	{
        if (!Debug.isDebugBuild) return;
		
		SingletonBehaviour<DebugManager>.Instance.debugConsole.Show();
	}
}
