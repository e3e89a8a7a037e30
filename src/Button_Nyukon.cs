/*
 * Runs the get-new-statue sequence. ShowGetNewBuddha sits behind the transition guard. It switches
 * the UI name, updates rank data and saves an exit flag. It then fills SculptureManager's statue
 * and name sprites from the last obtained statue and shows the new marker when this is the first
 * copy in that material. Finally it activates the result object and resets sculpting progress. The
 * other handlers remove the effect object, hide the full-screen button and play the effect's
 * disappear animation, re-enable that button, or close the popup.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_Nyukon : Button_PopupCloseAnimation {


    [SerializeField]
    private GameObject screenSizeButton;

    /// <summary>
    /// 入魂ボタンがタッチされた時の処理
    /// </summary>
    public void ShowGetNewBuddha()
    {
        if(!CheckTransition()) {
            return;
        }

        CommonUtil.nowUIName = "GetNewBuddha";
        RankManager.DataUpdateForGetNewBuddha();

        // Saved as true before the result screen is filled in, so the flag is stored while this
        // screen is up.
        UserData.isIllegalExitFromGetBuddha = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsIllegalExitFromGetBuddha(UserData.isIllegalExitFromGetBuddha);

        //仏像画像変更
        SingletonBehaviour<SculptureManager>.Instance.getNewBuddhaImage.sprite = 
            SingletonBehaviour<BuddhaDataManager>.Instance.GetDetailStatueSpriteFromImageName
            (SingletonBehaviour<BuddhaDataManager>.Instance.
            GetData(UserData.lastGetStatueID).imageName + DetailViewManager.materialName[UserData.lastGetStatueMaterialID]);

        //仏像名画像変更
        string nameImageName = "GetNewBuddha_name" + SingletonBehaviour<BuddhaDataManager>.Instance.GetData(UserData.lastGetStatueID).imageName;
        // Removes the last character of the combined name; for example, if imageName were abc1,
        // the result would be GetNewBuddha_nameabc.
        nameImageName = nameImageName.Remove(nameImageName.Length - 1, 1);
        SingletonBehaviour<SculptureManager>.Instance.buddhaNameImage.sprite =
            SingletonBehaviour<BuddhaDataManager>.Instance.GetBuddhaNameSpriteFromImageName(nameImageName);

        //仏像名画像の下に表示する文字を変更

        if (UserData.lastGetStatueMaterialID == 0)
        {
            // Material 0 reads WoodBuddhaQuantity and any other id reads GoldBuddhaQuantity; a
            // count of exactly 1 for this statue turns the new marker on.
            if (UserData.WoodBuddhaQuantity[UserData.lastGetStatueID] == 1)
            {
                SingletonBehaviour<SculptureManager>.Instance.SetNewTextImageObjectActive(true);
            }
            else
            {
                SingletonBehaviour<SculptureManager>.Instance.SetNewTextImageObjectActive(false);
            }
        }
        else
        {
            if (UserData.GoldBuddhaQuantity[UserData.lastGetStatueID] == 1)
            {
                SingletonBehaviour<SculptureManager>.Instance.SetNewTextImageObjectActive(true);
            }
            else
            {
                SingletonBehaviour<SculptureManager>.Instance.SetNewTextImageObjectActive(false);
            }
        }
        SingletonBehaviour<SculptureManager>.Instance.SetNewBuddhaTextImage(UserData.lastGetStatueMaterialID);

        SingletonBehaviour<SculptureManager>.Instance.getNewBuddhaObject.SetActive(true);
        SingletonBehaviour<SculptureManager>.Instance.InitSculpProgress();

        UserData.NowStoryMajorID = 4;
        DetailViewManager.nowStatueID = UserData.lastGetStatueID;

        SingletonBehaviour<BuddhaInfoController>.Instance.UpdateText();
    }

    /// <summary>
    /// 仏像生成エフェクト削除
    /// </summary>
    public void DestroyGetBuddhaEffect()
    {
        //生命を下す
        Destroy(SingletonBehaviour<SculptureManager>.Instance.breatheLifeEffectObj);
    }

    /// <summary>
    /// 次のエフェクトへ
    /// </summary>
    public void ProgressEffect()
    {

        screenSizeButton.SetActive(false);


        // Needs an active object named GetBuddhaEffect that carries an Animator.
        GameObject.Find("GetBuddhaEffect").GetComponent<Animator>().Play("GetBuddhaEffect03Disappear");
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
        Close( false );
    }

    public void SetScreenSizeButtonActive()
    {
        screenSizeButton.SetActive(true);
    }

}
