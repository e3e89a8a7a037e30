/*
 * Drives the status popup. Start records an analytics event and shows debug controls according to
 * the debug mode. It then refreshes the notice icons, the share stamps and the virtue, rank and
 * rebirth texts, shows the ad banner chosen in DebugManager and enables interstitials; OnDestroy
 * hides the banner again. Update calls ApplyStampActive about once a minute to keep the countdown
 * text current. ApplyStampActive itself resets timer to 0, so any call restarts that minute.
 */
using System;
using UnityEngine;
using Casual.Advertisements;
using DG.Tweening;
using UnityEngine.UI;

public class StatusPopup : SingletonBehaviour<StatusPopup>
{
    #region Serialize Fields
    [SerializeField]
    private Text totalVirtueText;
    [SerializeField]
    private Text nowRankText;
    [SerializeField]
    private GameObject[] transmigrationCountTextObjectArray;
    [SerializeField]
    private Text transmigrationCountText;
    [SerializeField]
    public GameObject[] debugButtonObjectArray;
    [SerializeField]
    private Image bonzeImage;
    [SerializeField]
    private GameObject[] noticeObjects;
    [SerializeField]
    private GameObject[] stampObjects;
    [SerializeField]
    private GameObject[] stampTextImageObjects;
    [SerializeField]
    private Text stampTextObject;
    [SerializeField]
    public GameObject bigHideButtonObj;
    #endregion

    float timer;

    // デバッグボタンを有効にするかどうかをシーンごとに制御します。
    [SerializeField]
    private GameObject showDebugPopupButtonObject;

    void Awake()
    {
    }
    
    void Start()
    {
        CommonUtil.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Status);

        // デバッグモードが有効なら、デバッグ用の画像のアクティブを操作できるボタンをオンにする
        if (DebugManager.Instance.IsDebugMode())
        {
            showDebugPopupButtonObject.SetActive(true);
        }

        timer = 0;
        ApplyNoticeIconActive(); // ステータス画面のアイコンのアクティブを反映する
        ApplyStampActive();
        ApplyStatusData();

        // デバッグモードの機能みせるモードの場合、デバッグ用ボタンを表示する
        if (DebugManager.Instance.IsDebugVisibleMode())
        {
            foreach (var g in debugButtonObjectArray)
                g.SetActive(true);
        }
        else
        {
            foreach (var g in debugButtonObjectArray)
                g.SetActive(false);
        }

        Debug.Log("selectedNendAd:" + (DebugManager.AdType)DebugManager.Instance.selectedNendAd);
        // NENDバナー
        switch (DebugManager.Instance.selectedNendAd)
        {
            case (int)DebugManager.AdType.None:
                AdManager.Instance.nendDummyAdBanner.SetActive(false);
                break;
            case (int)DebugManager.AdType.Dummy:
                AdManager.Instance.nendDummyAdBanner.SetActive(true);
                break;
            case (int)DebugManager.AdType.NendBanner:
            case (int)DebugManager.AdType.NendMovie:
            AdManager.Instance.nendAdBanner.Show();
                break;
        }
        AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
    }
    
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 60)
        {
            // ApplyStampActive sets timer to 0 right after this, so the subtraction does not carry
            // over.
            timer -= 60;
            ApplyStampActive();
        }
    }
    
    void OnDestroy()
    {
        switch (DebugManager.Instance.selectedNendAd)
        {
            case (int)DebugManager.AdType.None:
                AdManager.Instance.nendDummyAdBanner.SetActive(false);
                break;
            case (int)DebugManager.AdType.Dummy:
                AdManager.Instance.nendDummyAdBanner.SetActive(false);
                break;
            case (int)DebugManager.AdType.NendBanner:
            case (int)DebugManager.AdType.NendMovie:
                AdManager.Instance.nendAdBanner.Hide();
                break;
        }
    }
    
    /// <summary>
    /// 各ユーザーの現在の徳の個数や輪廻回数を反映させる
    /// </summary>
    public void ApplyStatusData()
    {
        // 徳の個数を反映
        // Floors the fractional total before formatting, so 1234.9 shows as "1,234 徳".
        totalVirtueText.text = string.Format("{0:#,0} 徳", Mathf.FloorToInt(UserData.TotalVirtueQuantity));

        // 現在のランクを反映
        nowRankText.text = SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).rankName;
        // bonzeSprites is indexed by rank, so it needs an entry for every rank value.
        bonzeImage.sprite = SingletonBehaviour<RankManager>.Instance.bonzeSprites[UserData.NowRank];

        // 輪廻回数を反映
        if (UserData.TransmigrationCount > 0)
        {
            foreach (var g in transmigrationCountTextObjectArray)
                g.SetActive(true);
            transmigrationCountText.text = string.Format("{0:#,0} 回", UserData.TransmigrationCount);
        }
        else
        {
            foreach (var g in transmigrationCountTextObjectArray)
                g.SetActive(false);
            transmigrationCountText.text = string.Empty;
        }
    }

    //              S E L F   F U N C T I O N

    /// <summary>
    /// ランキング画面を見せるボタンに該当させる関数です。
    /// </summary>
    public void ShowRanking()
    {
        if (AdfurikunUtility.isInterSticialActive)
        {
            return;
        }

        Debug.Log("ShowRanking");
        MyGameCenterManager.Instance.SubmitTotalVirtue();
        MyGameCenterManager.Instance.ShowLeaderboard();
    }

    //              S E L F   F U N C T I O N

    /// <summary>
    /// ステータス画面のアイコンを必要に応じてアクティブにする処理です
    /// </summary>
    public void ApplyNoticeIconActive()
    {
        // Both notices start hidden. The loop does not stop early, so any single owned statue that
        // has not yet been shown turns on the first notice.
        noticeObjects[0].SetActive(false);
        noticeObjects[1].SetActive(false);

        // 新しく獲得できる仏像があるならアイコン表示
        for (int n = 0; n < BuddhaData.BUDDHA_ID_MAX; n++)
        {
            if (UserData.WoodBuddhaQuantity[n] > 0 && !UserData.isBuddhaInformationShowed[n])
            {
                noticeObjects[0].SetActive(true);
            }
        }

        // デイリーミッションシェア報酬が取れるならアイコン表示
        if (UserData.virtueCreateMax == 10 ||
            (TimeManager.Instance.IsShareRewardAvailable() && UserData.virtueCreateMax < 30))
        {
            noticeObjects[1].SetActive(true);
        }
    }

    /// <summary>
    /// 朱印のボタンを押したときの処理を行う
    /// </summary>
    public void ShowVermilionSealInfoDialog()
    {
        if (AdfurikunUtility.isInterSticialActive)
        {
            return;
        }

        SoundPlayManager.Instance.PlayCommonButton();

        PopupManager.CreatePopup("DialogPopup");
        DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, DialogPopup.DialogFunctionKind.Default,
"24時間ごとにゲーム中のどっかで\n" +
"「Twitter」「Facebook」にシェアしたら\n" +
"この「朱印」を1個ずつ押してやるよ。\n" +
"徳詰みが少しだけ楽になるかもな。");
    }

    //              S E L F   F U N C T I O N

    /// <summary>
    /// ステータス画面のスタンプ部分を必要に応じてアクティブにする処理です
    /// </summary>
    public void ApplyStampActive()
    {
        timer = 0;
        int stampCount = 0;
        // Integer division counts the whole reward steps above the default maximum. stampObjects
        // needs at least that many entries.
        stampCount = (UserData.virtueCreateMax - TrainingManager.VIRTUE_CREATE_MAX_DEFAULT)/TrainingManager.VIRTUE_CREATE_ADD_VALUE;

        // All stamps are hidden first, then the first stampCount are shown, so stamps from an
        // earlier higher count do not stay visible.
        foreach (var item in stampObjects)
        {
            item.SetActive(false);
        }

        for (int n = 0; n < stampCount; n++)
        {
            stampObjects[n].SetActive(true);
        }

        // At the 30 maximum, the second text image is shown. If a reward is available, the first
        // is shown. Otherwise both are hidden and a countdown is shown instead.
        if (UserData.virtueCreateMax == 30)
        {
            // 押せるだけ押した場合は、テキストを変更
            stampTextObject.text = string.Empty;

            stampTextImageObjects[0].SetActive(false);
            stampTextImageObjects[1].SetActive(true);

        }
        else if (TimeManager.Instance.IsShareRewardAvailable())
        {
            // 朱印を押せる場合は、テキストを通常テキストへ変更
            stampTextObject.text = string.Empty;
            stampTextImageObjects[0].SetActive(true);
            stampTextImageObjects[1].SetActive(false);
        }
        else
        {
            UpdateStampTextObject();

            stampTextImageObjects[0].SetActive(false);
            stampTextImageObjects[1].SetActive(false);
        }
    }

    private void UpdateStampTextObject()
    {
        // Elapsed time is measured against UtcNow, so lastShareRewardGetTime must hold a UTC time
        // for the result to be right.
        TimeSpan timeSpan = DateTime.UtcNow - UserData.lastShareRewardGetTime;
        Debug.Log("lastShareRewardGetTime:" + UserData.lastShareRewardGetTime + ", UtcNow:" + DateTime.UtcNow + "\n" +
            ", timeSpan.Sec:" + (int)timeSpan.TotalSeconds + ", timeSpan.Min:" + (int)timeSpan.TotalMinutes + ", timeSpan.Hour:" + timeSpan.TotalHours + "\n" +
            ", 1日は" + 24 * 60 * 60 + "秒");
        Debug.Log("次のシェア報酬獲得可能時間まで：" + (23 - (int)timeSpan.TotalHours) + "時間" + (60 - timeSpan.Minutes - 1) + "分");
        // Shows 23 minus the whole hours elapsed, and 59 minus the elapsed minute part. For
        // example, 5 h 20 m elapsed gives "18時間39分".
        stampTextObject.text = "次のシェアまで" + (23 - (int)timeSpan.TotalHours) + "時間" + (60 - timeSpan.Minutes - 1) + "分";
    }

}
