using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.PageFlow.Utility;
using Dortefen.PageFlow.Business;
using System;

public class Button_Dialog :Button_PopupCloseAnimation {

    public TextAsset flowLogic;

    /// <summary>
    /// 現在開いているダイアログがReviewかSelectEndingか判定
    /// </summary>
    public void DetectAndExecute()
    {
        switch (DialogPopup.nowDialogFunctionKind)
        {
            case DialogPopup.DialogFunctionKind.Memory:
                ShowStory();
                break;

            case DialogPopup.DialogFunctionKind.SelectEnding:
                ShowSelectEndingEffect(EndingSelectManager.nowSelectingEndingID);
                break;

            case DialogPopup.DialogFunctionKind.Review:
            case DialogPopup.DialogFunctionKind.StaffRollReview:
                ShowReviewPage();
                break;
            case DialogPopup.DialogFunctionKind.Default:
                break;
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void ShowStory()
    {
        if(!CheckTransition()) {
            return;
        }

        Close(false);

        Destroy(GameObject.Find("DialogPopup"));

        PopupManager.isPopupCreated = false;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        ChangeScreen();
    }

    /// <summary>
    /// Reviewページに移動
    /// </summary>
    private void ShowReviewPage()
    {
        bool isStaffRollDialog = false;
        if (DialogPopup.nowDialogFunctionKind == DialogPopup.DialogFunctionKind.StaffRollReview)
        {
            isStaffRollDialog = true;
        }

        if (isStaffRollDialog)
        {
            SingletonBehaviour<StaffRollManager>.Instance.isReviewDialogEnd = true;
            UserData.neverShowStaffRollReviewDialog = true;
            SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowStaffRollReviewDialog(UserData.neverShowStaffRollReviewDialog);
        }
        else
        {
            UserData.neverShowReviewDialog = true;
            SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowReviewDialog(UserData.neverShowReviewDialog);
        }

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;

        if (GameObject.Find("UI_Story"))
        {
            //マンガを次に進める
            SingletonBehaviour<StoryManager>.Instance.ProgressPage();
        }

        if (isStaffRollDialog)
        {
            //スタッフロールを次に進める
            SingletonBehaviour<StoryManager>.Instance.MoveToNextScene();
        }
        else if(CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Training])
        {
            TrainingManager.isGetRewardByReview = true;
            //ガチャを作成
            SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.ShowBuddhaPowerUnleash();
        }
    }
    /// <summary>
    /// あとでレビューを書くを選択したときの処理
    /// </summary>
    public void ReviewLater()
    {
        Close();
    }

    /// <summary>
    /// レビューは書かないを選択したときの処理
    /// </summary>
    public void NeverReview()
    {
        bool isStaffRollDialog = false;
        if (DialogPopup.nowDialogFunctionKind == DialogPopup.DialogFunctionKind.StaffRollReview)
        {
            isStaffRollDialog = true;
        }

        if (isStaffRollDialog)
        {
            SingletonBehaviour<StaffRollManager>.Instance.isReviewDialogEnd = true;
            Destroy(GameObject.Find("DialogPopup"));
            PopupManager.isPopupCreated = false;
            SingletonBehaviour<StoryManager>.Instance.MoveToNextScene();
            UserData.neverShowStaffRollReviewDialog = true;
            SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowStaffRollReviewDialog(UserData.neverShowStaffRollReviewDialog);
        }
        else
        {
            UserData.neverShowReviewDialog = true;
            SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowReviewDialog(UserData.neverShowReviewDialog);
            Close();
        }
    }

    /// <summary>
    /// flow_logicを用いて遷移
    /// </summary>
    public void ChangeScreen()
    {
        Debug.Log("ChangeScreen:" + DialogPopup.nowDialogFunctionKind);
        //ゲームの状態を、思い出に変更してもらうために必要
        switch (DialogPopup.nowDialogFunctionKind)
        {
            case DialogPopup.DialogFunctionKind.Memory:
                MainGameManager.NowGameState = MainGameManager.GameState.Memory;
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
                UserData.NowStoryMinorID = DetailViewManager.nowStatueID;
                break;
            case DialogPopup.DialogFunctionKind.SelectEnding:
                MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
                UserData.NowStoryMinorID = EndingSelectManager.nowSelectingEndingID;

                UserData.lastExitFromNormalEnding = EndingSelectManager.nowSelectingEndingID;
                SingletonBehaviour<SaveDataManager>.Instance.SaveLastExitFromNormalEnding(UserData.lastExitFromNormalEnding);
                break;
        }

        AbstractFlowLogic nextFlowLogic = null;
        if (flowLogic != null)
        {
            nextFlowLogic = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(flowLogic.name));

            if (nextFlowLogic != null)
            {
                nextFlowLogic.NextScreenId = "Story";
                nextFlowLogic.IsVisibleCommonHeader = true;
                nextFlowLogic.IsVisibleCommonMenu = true;

                Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Footer);
            }
            else {
                Debug.LogError("null");
            }
        }

        PageFlowManager.Instance.IsPageFlowExecute = false;
        PageFlowManager.Instance.Flow(nextFlowLogic, PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
    }

    private void ShowSelectEndingEffect(int endingId)
    {
        if(!CheckTransition()) {
            return;
        }

        Close(false);

        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
        SingletonBehaviour<EndingSelectManager>.Instance.ShowEndingSelectEffect(endingId);
    }

    /// <summary>
    /// Closeボタンからのpop画面閉じ
    /// </summary>
    public void Close()
    {
        if(!CheckTransition()) {
            return;
        }

        CloseAnimation();
    }

    private void CloseAnimation()
    {
        Close(false);
    }

    public void ShareWithTwitter()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Twitter);
    }

    public void ShareWithFacebook()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Facebook);
    }

    public void ShareWithLine()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Line);
    }

    public void ExecuteShareFixedImage(SocialConnector.ServiceType shareType)
    {
        //投稿メッセージ
        String message = "出家なう。　#出家なう。\n";

        //画像をSNSで共有(デフォルト：FixedImage)
        ShareFixedImage(shareType, message);

        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;

        if (GameObject.Find("UI_Story"))
        {
            //マンガを次に進める
            SingletonBehaviour<StoryManager>.Instance.ProgressPage();
        }

        SingletonBehaviour<StatusInfoController>.Instance.GetShareReward();
    }

    private void ShareFixedImage(SocialConnector.ServiceType shareType, string shareMessage)
    {
        string imagePath = Application.persistentDataPath + "/" + "share_image.png";

        //OS間で実装が異なるため切り替えます
#if UNITY_ANDROID && !UNITY_EDITOR
		//Android
        SocialConnectorAndroid.Share(shareMessage,
                                     "[iOS] https://share.example/ios\n"
                                     + "[Android] https://share.example/android\n"
                                     + "[公式] http://share.example/official"
                                     , imagePath);
#endif
    }
}
