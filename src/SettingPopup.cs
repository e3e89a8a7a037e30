/*
 * Maps two sliders to BGM and SE mute flags. Awake finds both sliders by name, sets each to 0 or 1
 * from the stored flags, and only then marks loading complete. ApplyVolumeChange turns a slider at
 * exactly 0 into mute and anything else into unmute, applies the volumes, plays a select sound and
 * saves both flags.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingPopup : MonoBehaviour {
    [SerializeField]
    public GameObject closeButton;

    [SerializeField]
    Slider BGMSlider;
    [SerializeField]
    Slider SESlider;

    bool isLoadComplete;

    #region API
    void Awake() {
        // The scene lookup by name overwrites whatever reference was serialized.
        BGMSlider = GameObject.Find("BGMSlider").GetComponent<Slider>();

        if (SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute) {
            BGMSlider.value = 0;
        } else {
            BGMSlider.value = 1;
        }

        SESlider = GameObject.Find("SESlider").GetComponent<Slider>();

        if (SingletonBehaviour<CommonDataStorage>.Instance.isSeMute) {
            SESlider.value = 0;
        } else {
            SESlider.value = 1;
        }

        // Setting slider values above can raise change events; until this flag is set
        // ApplyVolumeChange returns at once, so the initial setup neither saves nor plays a sound.
        isLoadComplete = true;
    }

    void Start() {
        // Each opening of the popup counts down the interstitial ad interval.
        Casual.Advertisements.AdManager.Instance.InterstitialIntervalDecrement();
    }

    void Update() {
        CommonUtil.CheckEscapeKey(closeButton);
    }
    #endregion

    /// <summary>
    /// サウンド設定が変わったら
    /// </summary>
    public void ApplyVolumeChange() {
        //初期化完了前は何もしない
        if (!isLoadComplete)
            return;

        if (Debug.isDebugBuild)
            Debug.Log("[ApplyVolumeChange] BGM:" + BGMSlider.value + "SE:" + SESlider.value);
        
        //値のみ変更
        if (BGMSlider.value == 0.0f) {
            SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = true;
        } else {
            SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = false;
        }

        if (SESlider.value == 0.0f) {
            SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = true;
        } else {
            SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = false;
        }



        SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
        SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
        SingletonBehaviour<SaveDataManager>.Instance.SaveBgmIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
        SingletonBehaviour<SaveDataManager>.Instance.SaveSeIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);

    }


}
