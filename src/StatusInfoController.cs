/*
 * Static helpers that write the virtue, rank and stamina texts, finding each Text by object name
 * on first use and caching it. GetShareReward raises virtueCreateMax up to its limit and records
 * the claim time, once the share cooldown allows it.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 頑張り、ランクネームの管理をしています　
/// </summary>
public class StatusInfoController : SingletonBehaviour<StatusInfoController> {

    static Text virtueText;
    static Text rankText;
    static Text staminaText;

    void Awake() {

    }

    void Start() {

    }

    void Update() {
    }


    /// <summary>
    /// Looks up only the texts that are still null; the stamina text is found separately in
    /// InitStaminaText.
    /// </summary>
    public static void LazyInit() {
        if (virtueText == null) {
            GameObject VirtueObj = GameObject.Find("VirtueText");
            if (VirtueObj != null)
                virtueText = VirtueObj.GetComponent<Text>();
        }

        if (rankText == null) {
            GameObject rankTextObj = GameObject.Find("RankName");
            if (rankTextObj != null)
                rankText = rankTextObj.GetComponent<Text>();
        }
    }

    /// <summary>
    //どっかから呼んでくる　頑張りを更新する
    /// </summary>
    public static void UpdateVirtueText() {
        LazyInit();

        // A stage index past virtueQuota logs an error and shows "???" as the quota.
        if (UserData.NowStage >= StageManager.virtueQuota.Length) {
            Debug.LogError("NowStage Over:" + UserData.NowStage);
            virtueText.text = UserData.NowVirtueQuantity + " / " + "???";
        } else {
            int visibleVirtue = Mathf.FloorToInt(UserData.NowVirtueQuantity);

            // During training the floored current virtue is shown against the quota, so 12.7 shows
            // as 12. Otherwise the quota is shown over itself, as complete.
            if (UserData.IsTrainingFase) {
                virtueText.text = visibleVirtue + " / " + StageManager.virtueQuota[UserData.NowStage];
            } else {
                virtueText.text = StageManager.virtueQuota[UserData.NowStage] + " / " + StageManager.virtueQuota[UserData.NowStage];
            }
        }
    }


    /// <summary>
    /// ランクネームを再反映します
    /// </summary>
    public static void UpdateRankNameText() {
        LazyInit();

        rankText.text = SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).rankName;
    }

    public static void InitStaminaText() {
        if (staminaText == null) {
            GameObject staminaTextObj = GameObject.Find("StaminaText");
            if (staminaTextObj != null)
                staminaText = staminaTextObj.GetComponent<Text>();
        }
    }

    public static void UpdateStaminaText() {
        InitStaminaText();

        if (staminaText == null)
            return;

        staminaText.text = UserData.NowStamina + " / " + UserData.MaxStamina;
    }


    public void GetShareReward() {
        if (!SingletonBehaviour<TimeManager>.Instance.IsShareRewardAvailable()) {
            // The log shows the end of the cooldown as the last claim time plus 24 hours.
            Debug.Log(UserData.lastShareRewardGetTime.AddHours(24) + "までシェア報酬受け取り不可");
            return;
        }

        SingletonBehaviour<TimeManager>.Instance.UpdateVirtueCureStartTime();

        UserData.virtueCreateMax += TrainingManager.VIRTUE_CREATE_ADD_VALUE;

        // The increase is capped at VIRTUE_CREATE_MAX_LIMIT before saving, so repeated claims stop
        // at the limit.
        if (UserData.virtueCreateMax >= TrainingManager.VIRTUE_CREATE_MAX_LIMIT) {
            UserData.virtueCreateMax = TrainingManager.VIRTUE_CREATE_MAX_LIMIT;
        }

        SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCreateMax(UserData.virtueCreateMax);

        // The claim time is stored in UTC and saved as a string; IsShareRewardAvailable then
        // measures the cooldown from it.
        UserData.lastShareRewardGetTime = System.DateTime.UtcNow;
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastShareRewardGetTime(UserData.lastShareRewardGetTime.ToString());

        // The stamp display is refreshed only while a "UI_Status" object is present in the scene.
        if (GameObject.Find("UI_Status") != null) {
            SingletonBehaviour<StatusPopup>.Instance.ApplyStampActive();
        }
    }
}
