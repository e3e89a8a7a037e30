/*
 * Shared helpers that run as a scene singleton. On Start it writes a share image to persistent
 * storage. Its static methods turn br markers into newlines and handle the Android back key for
 * popups. Its instance methods record the current screen and send a page-view name built from
 * UserData, and open the review and share dialogs through PopupManager and DialogPopup.
 * ShowBoseLogo and DestroyBoseLogo work as a pair: they share logoObject and wasBannerAdShowing to
 * hide the footer banner and detail buttons while the logo shows, then restore them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.IO;
using Casual.Advertisements;
using Dortefen.Analytics;
using Dortefen.PageFlow;
using Casual;

public class CommonUtil : SingletonBehaviour<CommonUtil> {

    /**カスケードシートで利用する画面名配列*/
    public enum UINameType {
        /// <summary>
        /// CallAnalyticsMethod casts these values to int and uses them as indexes into UINames, so
        /// the enum and that array must keep the same order and count.
        /// </summary>
        Collection = 0,
        DetailView,
        EndingSelect,
        RankUp,
        Sculpture,
        Status,
        Story,
        Training,
        GetNewBuddha,
        OraclePopup
    }

    /// <summary>
    /// Ten names, one for each UINameType member in the same order. CallAnalyticsMethod copies one
    /// into nowUIName and into the page-view name.
    /// </summary>
    public static string[] UINames = new string[]
    {
        "Collection",
        "DetailView",
        "EndingSelect",
        "RankUp",
        "Sculpture",
        "Status",
        "Story",
        "Training",
        "GetNewBuddha",
        "OraclePopup",
    };

    /*現在表示しているUI名*/
    public static string nowUIName;

    //ボーズロゴの複製
    GameObject logoObject;

    public static ScreenOrientation nowScreenOrientation;

    /// <summary>
    /// Static, and set only by ShowBoseLogo. DestroyBoseLogo reads it to decide whether to turn the
    /// footer banner back on.
    /// </summary>
    static bool wasBannerAdShowing = false;
    /// <summary>
    /// Awake関数
    /// </summary>
    void Awake()
    {
    }

	// Use this for initialization
	void Start () 
    {
        nowUIName = string.Empty;

        //シェアイメージを生成
        Sprite shareSprite = Resources.Load<Sprite>("Sprite/Social/share_image");
        // Resources.Load returns null when the asset is missing, and this line would then throw.
        Texture2D tex = shareSprite.texture;
        byte[] data = tex.EncodeToPNG();
        // Overwrites share_image.png in Application.persistentDataPath on every Start.
        File.WriteAllBytes(Application.persistentDataPath + "/share_image.png", data);
	}

	// Update is called once per frame
	void Update () 
    {

	}

    /// <summary>
    /// <br>, <BR>で囲まれるスペース、改行
    /// </summary>
    /// <param name="srcString">元の文字列</param>
    /// <returns>変換後の文字列</returns>
    public static string ParseLinebreak( string srcString )
    {
        string result = string.Empty;
        //<br>又は<BR>が無い場合は処理しません
        if( !srcString.Contains( "<br>" ) && !srcString.Contains( "<BR>" ) )
        {
            // When neither the lowercase br marker nor the uppercase BR marker is present, the
            // same string comes back unchanged. Mixed-case forms are never converted, and a null
            // srcString throws at Contains.
            return srcString;
        }

        //以下変換

        result = srcString.Replace( "<br>", "\n" );
        // Example: A, lowercase br, B, uppercase BR, C becomes A, B and C on three separate lines.
        result = result.Replace( "<BR>", "\n" );

        return result;
    }
    
    /// <summary>
    /// textの<br>や禁則処理などを実施する
    /// </summary>
    /// <param name="srcString">元string</param>
    /// <param name="srcText">元Text</param>
    /// <param name="useHyphenation">禁則処理を行うか。trueならば行う</param>
    /// <returns>成形後のstring</returns>
    public static string TextForming( string srcString, Text srcText, bool useHyphenation = true )
    {
        string dstString = string.Empty;

        // Line breaks are converted first, so HyphenationJpn.SetText receives text with real
        // newlines. With useHyphenation set to false, only this conversion is applied.
        dstString = CommonUtil.ParseLinebreak( srcString );
        if( useHyphenation == true )
        {
            //テキスト成形
            dstString = HyphenationJpn.SetText( srcText, dstString );
        }

        return dstString;
    }

    /// <summary>
    /// エスケープキーの処理
    /// </summary>
    /// <param name="closeButton"></param>
    public static void CheckEscapeKey(GameObject closeButton)
    {
        // Only Android gets this back-key handling; every other platform returns before any input
        // is read.
        if(Application.platform != RuntimePlatform.Android){ return; }

        if(PopupManager.isPopupCreated == true)
        {
            // GetKeyUp is true only in the frame the key is released, so this method must be
            // called every frame, for example from Update, to catch the press.
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                // closeButton must carry a Button_PopupCloseAnimation component. Otherwise
                // GetComponent returns null and this call throws.
                closeButton.GetComponent<Button_PopupCloseAnimation>().Close();
            }
        }
    }



    /// <summary>
    /// BackButtonで前のScreenにもどる
    /// </summary>
    /// <param name="flowLogic"></param>
    public static void BackWithFlowLogic(TextAsset flowLogic , GameObject obj)
    {
        AbstractFlowLogic flowLogicObj = null;

        // When flowLogic is null, no object is built, and Flow below is still called with null.
        if(flowLogic != null)
        {
            // The asset's name is used as a type name, so the asset must be named exactly after an
            // AbstractFlowLogic subclass that Type.GetType can resolve. An unknown name gives
            // null, which CreateInstance rejects with an ArgumentNullException. A type that is not
            // an AbstractFlowLogic fails the cast.
            flowLogicObj = (AbstractFlowLogic)System.Activator.CreateInstance(System.Type.GetType(flowLogic.name));
            
            if(flowLogicObj != null)
            {
                // Back navigation always goes to the Collection screen with the common header and
                // menu visible, whatever flow logic type was created.
                flowLogicObj.NextScreenId = "Collection";
                flowLogicObj.IsVisibleCommonHeader = true;
                flowLogicObj.IsVisibleCommonMenu = true;
                flowLogicObj.ButtonObject = obj;
            }
        }

        //遷移処理
        PageFlowManager.Instance.Flow(flowLogicObj, Dortefen.PageFlow.PageFlowConst.PageFlowFadePattern.AllFade, Dortefen.PageFlow.PageFlowConst.PageFlowPattern.BackScreenDontDestroy);            
    }

    /// <summary>
    /// カスケードシートが各UIの開始位置で呼ばれるメソッド。
    /// ゲームの利用状況を把握するためGoogleAnalyticsのPVトラッキング用の処理が記載されています。
    /// </summary>
    /// <param name="uiName">ユーザが利用している最新の画面名</param>
    public void CallAnalyticsMethod(UINameType uiName)
    {
        // The screen is recorded before the name is built. The cast only works while UINames keeps
        // UINameType's order.
        nowUIName = UINames[(int)uiName];//現在のUIを記憶

        string screenViewName = string.Empty;

        //TransmigrationCountの値が0,1の場合は、返却する文字を変えています。
        switch (UserData.TransmigrationCount)
        {
            // A count of two or more, and any negative count, falls through to the default prefix
            // 2_.
            case 0:
                screenViewName += "0_";
                break;
            case 1:
                screenViewName += "1_";
                break;
               default:
                screenViewName += "2_";
                break;
        }
        // Example: TransmigrationCount 3 and Sculpture with NowRank 4 give 2_Sculpture_4. Count 0
        // and Story at chapter 2, episode 5 give 0_Story_2_5.
        screenViewName += UINames[(int)uiName];
        //「彫刻」「しごき」に入った時はランク数値を付加します
        if (uiName == UINameType.Sculpture || uiName == UINameType.Training)
        {
            screenViewName += "_" + UserData.NowRank;
        }
        //ストーリーに入った場合は章と話を付加します
        else if (uiName == UINameType.Story)
        {
            screenViewName = screenViewName + "_" + UserData.NowStoryMajorID.ToString() + "_" + UserData.NowStoryMinorID.ToString();
        }
        //ログを送信します
        SimpleGoogleAnalytics.Instance.TrackScreenview(screenViewName);
    }




    #region ShowPopup

    /// <summary>
    /// レビュー依頼のポップアップを表示
    /// </summary>
    public void ShowReviewDialog()
    {
        // The popup is created before DialogPopup.Instance is read, because that lookup searches
        // the scene and returns null until the component exists.
        PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);
        //メソッドを判別できるように文字列を取得

        SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.Review,
                                                            DialogPopup.DialogFunctionKind.Review,
                                                            CommonConst.ShowReviewDialogText,
                                                            string.Empty,
                                                            false,
                                                            false);
    }

    /// <summary>
    /// ストーリーシェアのポップアップを表示
    /// </summary>
    public void ShowStoryShare()
    {
        // Same sequence as ShowReviewDialog, using the Share button and function kinds, the story
        // share text, and true in place of the first false flag.
        PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);
        //メソッドを判別できるように文字列を取得

        SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.Share,
                                                            DialogPopup.DialogFunctionKind.Share,
                                                            CommonConst.ShowStoryShareText,
                                                            string.Empty,
                                                            true,
                                                            false);
    }

    #endregion

    /// <summary>
    /// Must be paired with DestroyBoseLogo. The logo clone goes under the popup parent at y -421.
    /// It is shifted to x -205 when any of the three singletons exists, and centered at x 0
    /// otherwise. The banner state is recorded before the footer ad is disabled, so DestroyBoseLogo
    /// can restore it. A second call before DestroyBoseLogo replaces both logoObject and the
    /// recorded state.
    /// </summary>
    public void ShowBoseLogo()
    {
        //プレファブをロード
        GameObject prefab = (GameObject) Resources.Load("Prefabs/Common/BoseLogoIcon");


        // A missing prefab only skips the logo; the ad and button hiding below still runs.
        if (prefab != null) {

            logoObject = InstantiateManager.Instantiate (GameObjectManager.GetUiPopupParentObj (), prefab);

            logoObject.name = "BoseLogoIcon";

            if(DetailViewManager.Instance != null || Button_GetNewBuddhasInfomation.Instance != null || OracleController.Instance != null){
                logoObject.transform.localPosition = new Vector3(-205f, -421f, 0f);
            }else{
                logoObject.transform.localPosition = new Vector3(0f, -421f, 0f);
            }
        }

        //バナー広告表示確認
        wasBannerAdShowing = AdManager.isBannerAdShowing;

        //バナー広告非表示
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        
        // DetailViewManager passes false to HideButtons and Button_GetNewBuddhasInfomation passes
        // true. DestroyBoseLogo undoes each of these with ShowButtons.
        if (DetailViewManager.Instance != null) {
            DetailViewManager.Instance.HideButtons (false);
        }
        
        if (Button_GetNewBuddhasInfomation.Instance != null) {
            Button_GetNewBuddhasInfomation.Instance.HideButtons (true);
        }
    }
    
    
    /// <summary>
    /// This should be called after ShowBoseLogo, because it relies on logoObject and
    /// wasBannerAdShowing, which were set there.
    /// </summary>
    public void DestroyBoseLogo(){
        // Destroys the clone made by ShowBoseLogo; the field itself is not cleared.
        Destroy(logoObject);
        
        // The banner comes back only if it was showing when ShowBoseLogo ran, so a banner that was
        // hidden beforehand stays hidden.
        if(wasBannerAdShowing){
            AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        }

        if(DetailViewManager.Instance != null){
            Debug.Log ("DetailViewManager.Instance != null");
            DetailViewManager.Instance.ShowButtons();
        }
        
        if (Button_GetNewBuddhasInfomation.Instance != null) {
            Button_GetNewBuddhasInfomation.Instance.ShowButtons (true);
        }

        
    }
}
