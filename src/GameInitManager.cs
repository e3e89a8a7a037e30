/*
 * Boots the game: sets the frame rate and loads CSV data, then loads or resets save data and
 * clears the three screen parents. Next it sets up sound, notifications and ads. Finally it starts
 * page flow with a logic object built from the flowLogic asset's name.
 */
using UnityEngine;
using Casual;
using Casual.Advertisements;
using UnityEngine.SceneManagement;
using System;
using Dortefen.PageFlow;

public class GameInitManager : MonoBehaviour
{
    public string verNo;
    public string nextSceenId;
    public TextAsset flowLogic;

    void Awake()
    {
        Debug.Log("GameInitManager:Awake");
        Application.targetFrameRate = 60;
        // Awake runs before Start, so the 60 fps cap and this environment variable are set before
        // any data is read.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    // Use this for initialization
    void Start()
    {
        // Zucksの設定
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The conversion call is made on iPhone only: here at start, and again in
            // OnApplicationPause when the app resumes.
            ZucksMeasurePlugin.setConversionWithcode("YOUR_ZUCKS_CONVERSION_KEY", "YOUR_ZUCKS_CONVERSION_CODE");
        }

        UserData.Init();
        SingletonBehaviour<RankManager>.Instance.LoadRankData();
        SingletonBehaviour<BuddhaDataManager>.Instance.LoadBuddhaData();

        // Saved data is loaded only if it exists and its version matches CommonDataStorage.verNo.
        // Otherwise the save is reset, and UserData is reinitialised and written in full.
        if (SingletonBehaviour<SaveDataManager>.Instance.HasSaveData() &&
            !SingletonBehaviour<SaveDataManager>.Instance.DifferentVersionNo(SingletonBehaviour<CommonDataStorage>.Instance.verNo))
        {
            SingletonBehaviour<SaveDataManager>.Instance.Load();
        }
        else
        {
            SingletonBehaviour<SaveDataManager>.Instance.InitSave();
            SingletonBehaviour<SaveDataManager>.Instance.Save();
            UserData.Init();
            UserData.SaveAllUserData();
        }

        // Children of the UI, background and main screen parents are destroyed before the first
        // page flow.
        foreach (Transform curObj in GameObjectManager.GetUiScreenParentObj().transform)
        {
            Destroy(curObj.gameObject);
        }

        foreach (Transform curObj in GameObjectManager.GetBgScreenParentObj().transform)
        {
            Destroy(curObj.gameObject);
        }

        foreach (Transform curObj in GameObjectManager.GetMainScreenParentObj().transform)
        {
            Destroy(curObj.gameObject);
        }

        InitSound();
        InitNotification();

        // Ads may be requested only outside official mode and outside review mode. CanRequest is
        // set before AdManager.Init runs.
        AdManager.Instance.CanRequest = !SingletonBehaviour<DebugManager>.Instance.IsOfficialMode();

        // 審査モードの場合は広告を表示しない
        if (SingletonBehaviour<DebugManager>.Instance.IsReviewMode())
        {
            AdManager.Instance.CanRequest = false;
        }
        AdManager.Instance.Init();

        AbstractFlowLogic flowLogicObj = null;
        if (flowLogic != null)
        {
            // The asset's name must be a type name that Type.GetType can resolve, for an
            // AbstractFlowLogic subclass with a parameterless constructor. Otherwise GetType
            // returns null and CreateInstance throws.
            flowLogicObj = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(flowLogic.name));
            if (flowLogicObj != null)
            {
                flowLogicObj.NextScreenId = nextSceenId;
            }
        }

        // Flow is called even when no flowLogic asset is set, passing a null logic object.
        PageFlowManager.Instance.Flow(
            flowLogicObj,
            PageFlowConst.PageFlowFadePattern.None,
            PageFlowConst.PageFlowPattern.Normal
        );
    }

    public void OnApplicationPause(bool pause) {

        // トグラルメジャー用処理
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            if (!pause) {
                ZucksMeasurePlugin.setConversionWithcode("YOUR_ZUCKS_CONVERSION_KEY", "YOUR_ZUCKS_CONVERSION_CODE");
            }
        }
    }

    private void InitNotification()
    {
        SingletonBehaviour<NotificationManager>.Instance.ClearLocalNotification();
    }

    private void InitSound()
    {
        SoundManager.Instance.Init();

        SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = SingletonBehaviour<SaveDataManager>.Instance.LoadBgmIsMute();
        SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = SingletonBehaviour<SaveDataManager>.Instance.LoadSeIsMute();
        SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
        SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
    }

    public void ResourceChache()
    {

    }
}
