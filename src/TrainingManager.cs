using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
#if UNITY_ANDROID && !UNITY_EDITOR
using Adfurikun;
#endif
using Casual.Advertisements;

public class TrainingManager : SingletonBehaviour<TrainingManager>
{
    private const int VIRTUE_ITEM_DEFAULT_POS_Y = 255;
    private const int VIRTUE_ITEM_DEFAULT_RANDOM_RANGE_Y = 45;
    private const int VIRTUE_ITEM_DEFAULT_POS_X_RANGE = 200;
    private const int VIRTUE_ITEM_MIN_POS_X = -280;
    private const int VIRTUE_ITEM_MAX_POS_X = 280;
    private const int VIRTUE_ITEM_MIN_POS_Y = 170;
    private const int VIRTUE_ITEM_MAX_POS_Y = 425;
    
    private const int VIRTUE_ITEM_FEVER_POS_Y = 620;
    private const int VIRTUE_ITEM_FEVER_RANDOM_RANGE_Y = 700;
    private const int FEVER_TIME_LAG = 500;
    


    //virtue
    public const int VIRTUE_CREATE_MAX_DEFAULT = 10;
    public const int VIRTUE_CREATE_MAX_LIMIT = 30;
    public const int VIRTUE_CREATE_ADD_VALUE = 5;
    public const int VIRTUE_CREATE_INTERVAL = 10;

    private const int VIRTUE_SPACE = 80;

    [SerializeField]
    private GameObject virtueItemParentObj;
    private static string lastVirtueCreateTimeTxt;

    [SerializeField]
    private GameObject oracleImageObject;
    [SerializeField]
    private GameObject debugButtonObject;
    [SerializeField]
    public GameObject chargeButtonObject;
    [SerializeField]
    private Sprite[] chargeButtonSprites;

    [SerializeField]
    private GameObject[] ItemCatcher;

	[SerializeField]
	public GameObject[] stage2BackgroundObjects;
	[SerializeField]
	public GameObject[] stage4BackgroundObjects;
	public enum Stage2ObjectType {
		Parent,
		Paper,
		Assistant,
		Sutra
	}
	public enum Stage4ObjectType {
		Waterfall,
		SplashOnly,
		SplashWithHuman
	}

	public static bool isGetRewardByInactiveTime = false;
    public static bool isGetRewardByReview = false;
    private string debugText = string.Empty;

    [SerializeField]
    private GameObject[] noticeObjects;

    private GUIStyle style;

    [SerializeField]
    public GameObject inputGuardObject;

    [SerializeField]
    private Text virtueText;

    private static bool isFirst = true;

    [ContextMenu("DebugFever")]
    public void DebugFever()
    {
        Button_Fever.isFeverNow = true;
        Button_Fever.nowVirtueCreateCount = 0;
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeLotToku();

        inputGuardObject.SetActive(true);
        
    }

    void Start()
    {
        Debug.Log("TrainingManager Start");
        style = new GUIStyle();
        style.normal.textColor = Color.red;
        style.fontSize = 16; // set font size
        style.fontStyle = FontStyle.Bold; // set font style
        style.alignment = TextAnchor.UpperLeft; // set alignment
        style.wordWrap = true; // set word wrapping

        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Training);

        ApplyNoticeIconActive();

        Init();

        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            debugButtonObject.SetActive(true);
        }
        else
        {
            debugButtonObject.SetActive(false);
        }

        if(!UserData.isTutorialShowed[5] &&  UserData.NowRank == 1)
        {
            SingletonBehaviour<TutorialManager>.Instance.StartTutorial(5);

        }
        //タイミングインタースティシャル広告積極的出稿
        //チュートリアルが表示されていない&&ポップアップが表示されていなければ表示
        else if(UserData.IsTrainingTutorialAlreadyShowed && (!PopupManager.isPopupCreated))
        {
			AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
        }

        AdManager.Instance.EnableAd(AdManager.AdType.Footer);

        if (!AdfurikunManager.isAdMovieCanPlay)
        {
            //一度も視聴できていない場合のみ、メソッドを呼ぶ。メソッド内部で、覚願の再計算は行う
            SingletonBehaviour<AdfurikunManager>.Instance.adfurikunMovieRewardUtilityObject.reloadMovieReward();
        }

        if (isGetRewardByInactiveTime)
        {
            Debug.Log("LastActiveTime:" + UserData.LastActiveTime);
            TimeManager.SaveNowTime();

            SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.ShowBuddhaPowerUnleash();

            isGetRewardByInactiveTime = false;
        }
        else
        {
            if (Dortefen.PageFlow.SoundManager.Instance.GetPlayingBGMID() != Dortefen.PageFlow.SoundManager.Instance.ConvertStringBgmIdToInt("bg_maintheme_toku"))
            {
                Dortefen.PageFlow.SoundManager.Instance.StopBGM();
            }

            StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeTokuBGM(0.3f));
            
            if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
            {
                if (!UserData.isTutorialShowed[4])
                {
                    SingletonBehaviour<TutorialManager>.Instance.StartTutorial(4);
                }
                SetActiveChargeButton(true);
            }
            else
            {
                SetActiveChargeButton(false);
            }

        }
    }

    void Update()
    {
        if (Button_Fever.isFeverNow && UserData.IsTrainingFase == true)
        {
            Button_Fever.timer += Time.deltaTime;
            if (Button_Fever.timer > Button_Fever.WAIT_TIME)
            {
                Button_Fever.timer -= Button_Fever.WAIT_TIME;
                for (int i = 0; i < 20; i++)
                {
                    if (SingletonBehaviour<TrainingManager>.Instance == null)
                    {
                        return;
                    }
                    SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObjInFever();
                }

                Button_Fever.nowVirtueCreateCount++;

                if (Button_Fever.nowVirtueCreateCount >= Button_Fever.BONUS_VIRTUE_SPLIT_QUANTITY)
                {
                    Button_Fever.isFeverNow = false;

                    inputGuardObject.SetActive(false);

                }

            }
        }

        if (!Button_Fever.isFeverNow 
            && UserData.IsTrainingFase == true
            && Button_Fever.isFeverJinglePlaying)
        {

            if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity)) {
                Button_Fever.isFeverJinglePlaying = false;
            }
            else if (!SoundManager.Instance.IsPlayingSE(SoundManager.Instance.ConvertStringSEIdToInt("se_lottoku")))
            {
                Button_Fever.isFeverJinglePlaying = false;

                if (!StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
                {
                    StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeTokuBGM(5f));
                }
            }
        }
    }

    private void OnApplicationQuit()
    {
        SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("<color=#ff6666ff>pauseStatus:" + pauseStatus + "</color>");
        if (pauseStatus)
        {
            SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
        }
        
    }

    void Init()
    {
        if (UserData.NowRank == RankManager.RANK_MAX)
        {
            virtueText.text = "悟";
        }
        else
        {
            virtueText.text = "徳";
        }

        MainGameManager.NowGameState = MainGameManager.GameState.Training;
        isGetRewardByInactiveTime = false;
        int lastVirtueQuantityOnField = 0;
        int createCount = 0;
        int addCount = 0;
        
        Debug.Log("NowVirtueQuantityOnField:" + UserData.NowVirtueQuantityOnField);
        if (UserData.NowVirtueQuantityOnField == -1)
        {
            addCount = UserData.virtueCreateMax;

            //段位が参段になっていた場合
            if (UserData.NowRank == 2 && UserData.neverShowReviewDialog==false)
            {
                SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
            }
            // 薬師如来を授かったかどうかの判定
            UserData.lastGetStatueID = -1;
            SingletonBehaviour<SaveDataManager>.Instance.SaveLastGetStatueID(UserData.lastGetStatueID);
        }
        else
        {
            if (UserData.NowVirtueQuantityOnField > 0)
            {
                lastVirtueQuantityOnField = UserData.NowVirtueQuantityOnField;
                UserData.NowVirtueQuantityOnField = 0;
            }

            int inactiveSpan = SingletonBehaviour<TimeManager>.Instance.GetTimeSpanFromVirtueCureStartTime();

            if (Debug.isDebugBuild)
            {
                Debug.Log("inactiveSpan:" + inactiveSpan);
            }

            if (inactiveSpan > 0)
            {
                addCount = inactiveSpan / VIRTUE_CREATE_INTERVAL;
            }
            Debug.Log("inactiveSpan:" + inactiveSpan + ", addCount:" + addCount + "\n");

            SingletonBehaviour<DebugManager>.Instance.debugOnGUIText5 = "非アクティブ時間:" + inactiveSpan + "秒, 生成された徳:" + addCount + "\n";

            if (UserData.NowRank != 0 || UserData.NowVirtueQuantity != 0)
            {
                Debug.Log("inactiveSpan:" + inactiveSpan + ", GET_REWARD_INACTIVE_TIME:" + LevelDesignConst.GET_REWARD_INACTIVE_TIME);
                if (SingletonBehaviour<DebugManager>.Instance.isNotificationFastMode)
                {
                    if (TimeManager.GetInactiveSpan() > 120)
                    {
                        isGetRewardByInactiveTime = true;
                    }
                }
                else {
                    if (TimeManager.GetInactiveSpan() > LevelDesignConst.GET_REWARD_INACTIVE_TIME)
                    {
                        isGetRewardByInactiveTime = true;
                    }
                }
            }
        }

        createCount = Mathf.Min(UserData.virtueCreateMax, addCount + lastVirtueQuantityOnField);

        if (UserData.NowRank == RankManager.RANK_MAX)
        {
            createCount = 1;
        }

        Debug.Log("TM 369 lastVirtueQuantityOnField:" + lastVirtueQuantityOnField);
        for (int i = 0; i < lastVirtueQuantityOnField; i++)
        {
            if(i>= UserData.NowVirtuePositionsOnField.Length)
            {
                return;
            }

            CreateVirtueItemObj((int)UserData.NowVirtuePositionsOnField[i].x, (int)UserData.NowVirtuePositionsOnField[i].y);
        }
        Debug.Log("TM 377 createCount:" + createCount + ", lastVirtueQuantityOnField:" + lastVirtueQuantityOnField);
        for (int i = 0; i < createCount - lastVirtueQuantityOnField; i++)
        {
            CreateVirtueItemObj();      //ランダムなポジションで生成される
        }


        TimeManager.SaveNowTime();

        if (addCount > 0)
        {
            int inactiveSpan = SingletonBehaviour<TimeManager>.Instance.GetTimeSpanFromVirtueCureStartTime();
            int surplus = inactiveSpan % VIRTUE_CREATE_INTERVAL;

            System.TimeSpan surplusTimeSpan = new System.TimeSpan(0, 0, surplus);
            UserData.virtueCureStartTime = System.DateTime.UtcNow - surplusTimeSpan;

            SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());
        }

        if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
        {
            StageManager.ShowStageClear();
        }

        foreach (var item in ItemCatcher)
        {
            item.SetActive(false);
        }

        switch (UserData.NowRank) {
            case 0: ItemCatcher[0].SetActive(true); break;
            case 1: ItemCatcher[1].SetActive(true); break;
            case 2: ItemCatcher[2].SetActive(true); break;
            case 3: ItemCatcher[3].SetActive(true); break;
            case 4: ItemCatcher[4].SetActive(true); break;
            case 5: ItemCatcher[5].SetActive(true); break;
            case 6: ItemCatcher[6].SetActive(true); break;
            default: ItemCatcher[0].SetActive(true); break;
        }
		
	}


    public void CreateVirtueItemObj(int tx = 0, int ty = 0)
    {
        //清の段で、徳または悟の所持数が1の場合、生成しない
        if (UserData.NowRank == RankManager.RANK_MAX && UserData.NowVirtueQuantityOnField >= 1)
        {
            return;
        }

        if (UserData.NowVirtueQuantityOnField >= UserData.virtueCreateMax)
        {
            return;
        }
        GameObject prefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Training/VirtueItem");
        GameObject gameObj = InstantiateManager.Instantiate(virtueItemParentObj, prefab);

        if (tx == 0 && ty == 0)
        {
            tx = UnityEngine.Random.Range(-VIRTUE_ITEM_DEFAULT_POS_X_RANGE, VIRTUE_ITEM_DEFAULT_POS_X_RANGE);
            ty = VIRTUE_ITEM_DEFAULT_POS_Y + UnityEngine.Random.Range(-VIRTUE_ITEM_DEFAULT_RANDOM_RANGE_Y, VIRTUE_ITEM_DEFAULT_RANDOM_RANGE_Y);
        }
        float diff = 0;
        for (int i = 0; i < UserData.NowVirtueQuantityOnField; i++)
        {
            diff = Mathf.Abs(tx - UserData.NowVirtuePositionsOnField[i].x);
            if (diff < VIRTUE_SPACE)
            {
                if (tx < UserData.NowVirtuePositionsOnField[i].x)
                {
                    tx -= VIRTUE_SPACE;
                }
                else
                {
                    tx += VIRTUE_SPACE;
                }
            }

            diff = Mathf.Abs(ty - UserData.NowVirtuePositionsOnField[i].y);
            if (diff < VIRTUE_SPACE)
            {
                if (ty < UserData.NowVirtuePositionsOnField[i].y)
                {
                    ty -= VIRTUE_SPACE;
                }
                else
                {
                    ty += VIRTUE_SPACE;
                }
            }
        }

        tx = Mathf.Max(VIRTUE_ITEM_MIN_POS_X, tx);
        tx = Mathf.Min(VIRTUE_ITEM_MAX_POS_X, tx);
        ty = Mathf.Max(VIRTUE_ITEM_MIN_POS_Y, ty);
        ty = Mathf.Min(VIRTUE_ITEM_MAX_POS_Y, ty);

        if (UserData.NowRank == RankManager.RANK_MAX) {
            tx = 0;
        }

        gameObj.transform.localPosition = new Vector3(tx, ty);

        if (UserData.NowVirtueQuantityOnField >= 0 && UserData.NowVirtueQuantityOnField < UserData.NowVirtuePositionsOnField.Length)
        {
            UserData.NowVirtuePositionsOnField[UserData.NowVirtueQuantityOnField] = new Vector2(tx, ty);
        }
        else
        {
            Debug.Log("error. out of array length" + UserData.NowVirtueQuantityOnField);
        }
        
        if (UserData.NowVirtueQuantityOnField < 0)
        {
            UserData.NowVirtueQuantityOnField = 0;
        }
        UserData.NowVirtueQuantityOnField++;
        SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);

        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の徳の数:"+ UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;
    }

	/// <summary>
	/// 発展、参段→弐段、肆段→参段で大当たり発生時に呼ばれる
	/// </summary>
	public void CreateVirtueItemObjInFever()
    {
        GameObject prefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Training/VirtueItem");
        GameObject gameObj = InstantiateManager.Instantiate(virtueItemParentObj, prefab);

        float x;
        float y;
        float offset;


        x = UnityEngine.Random.Range(-VIRTUE_ITEM_DEFAULT_POS_X_RANGE, VIRTUE_ITEM_DEFAULT_POS_X_RANGE);
        offset = UnityEngine.Random.Range(0, VIRTUE_ITEM_FEVER_RANDOM_RANGE_Y);
        y = VIRTUE_ITEM_FEVER_POS_Y + offset;

        gameObj.transform.localPosition = new Vector3(x, y);

        gameObj.GetComponent<VirtueItem>().FeverFall();
    }

    //徳獲得ボタンのNOTIFY表示制御
    public void ApplyNoticeIconActive()
    {

        noticeObjects[0].SetActive(false);
        noticeObjects[1].SetActive(false);

        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++)
        {
            if (UserData.WoodBuddhaQuantity[i] > 0 && UserData.isBuddhaInformationShowed[i] == false)
            {
                noticeObjects[0].SetActive(true);
            }
        }

        //回復ボタンNOTIFY表示
        //初期値のときは、一度もシェアしたことがないと判定し、表示する
        //初期値と手ないときは、シェアボタン使用可能になるまでの残り時間を取得し、0秒になったら表示する
        if (UserData.virtueCreateMax == TrainingManager.VIRTUE_CREATE_MAX_DEFAULT)
        {
            noticeObjects[1].SetActive(true);
        }
        else if (TimeManager.Instance.IsShareRewardAvailable() && UserData.virtueCreateMax < TrainingManager.VIRTUE_CREATE_MAX_LIMIT)
        {
            noticeObjects[1].SetActive(true);
        }

    }

    public void SetActiveChargeButton(bool value)
    {
        chargeButtonObject.SetActive(value);
        if (value)
        {

        if (TimeManager.Instance.IsOracleAvailable())
        {
            chargeButtonObject.GetComponent<Image>().sprite = chargeButtonSprites[0];
        }
        else
        {
            chargeButtonObject.GetComponent<Image>().sprite = chargeButtonSprites[1];
        }
        chargeButtonObject.GetComponent<Image>().SetNativeSize();
        }
    }


    public void SetLastVirtueCureCountStart()
    {
        if (UserData.NowVirtueQuantityOnField == UserData.virtueCreateMax)
        {
            TimeManager.Instance.UpdateVirtueCureStartTime();
        }
    }

}
