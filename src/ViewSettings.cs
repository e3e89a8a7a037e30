/*
 * Settings toggles for BGM and sound effects, where a toggle is on when the matching mute flag in
 * CommonDataStorage is off. Start copies the stored flags into the toggles and then sets
 * initFinished. SetBgmVolume and SetSeVolume let SoundPlayManager apply the change, save the
 * resulting mute flag and resync the toggle to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewSettings : SingletonBehaviour<ViewSettings> {
	
	public Toggle bgmButton;
	public Toggle seButton;
	public Toggle alertButton;

	/// <summary>
	/// 初期化が終完了しているかどうか
	/// </summary>
	[HideInInspector] public bool initFinished = false;
	
	public void Start () {

		bgmButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
		seButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
		initFinished = true;
	}
	
	public void SetBgmVolume () {
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
		SingletonBehaviour<SaveDataManager>.Instance.SaveBgmIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
		bgmButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
	}
	
	public void SetSeVolume () {
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
		SingletonBehaviour<SaveDataManager>.Instance.SaveSeIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);
		seButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
	}

	public void SetAlertMute(){
	}
}
