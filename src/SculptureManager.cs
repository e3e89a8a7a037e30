/*
 * Runs the carving screen. While the player drags, SculptureUpdate moves the chisel image to the
 * tap point, and CollisionCheck marks a hit on any object whose name contains "Wood". On the first
 * frame without a drag after such a hit, DecreaseStamina spends one stamina, counts one carve,
 * plays effects and refreshes the progress display. Stamina comes back one point per
 * STAMINA_HEAL_INTERVAL seconds in Update, and by the elapsed seconds divided by that interval
 * after the app was inactive. ApplySculptureProgressForVisual maps the carve count to a
 * percentage, a wood stage and, at BUDDHA_COMPLETE_COUNT, the completion effect. The hit flags,
 * the chisel object, the particle effect and the completion flag are static, so they outlive a
 * single instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using Casual.Advertisements;


public class SculptureManager : SingletonBehaviour<SculptureManager> {
    /// <summary>
    /// Seconds per stamina point, used in both Update and HealStaminaWithTime; DecreaseStamina also
    /// passes it as the x and y amount of the progress shake.
    /// </summary>
    const int STAMINA_HEAL_INTERVAL = 10;
    const int WOOD_QUANTITY = 3; //３で仏像完成
    /// <summary>
    /// The wood stages are switched at 20 and 40 carves, below this total. For example, 30 carves
    /// gives 50% and stage 1.
    /// </summary>
    const int BUDDHA_COMPLETE_COUNT = 60; //仏像完成に必要な彫り回数

    /// <summary>
    /// Found by the name "GravingTool" on first use in UpdateGravingToolPosition and cached
    /// statically; HideGravingTool does nothing while it is still null.
    /// </summary>
    public static GameObject gravingToolObj;

    [SerializeField]
    Image gravingImage;

    [SerializeField]
    Image[] havingGravingImages;

    [SerializeField]
    Sprite[] gravingSprites;

    /// <summary>
    /// Set by CollisionCheck on a wood hit and cleared on every non-drag frame in SculptureUpdate,
    /// so one stroke across the wood costs stamina once, after release.
    /// </summary>
    bool isHitPreFrame;
    public static bool isHitNowFrame;
    static string lastStaminaHealTimeTxt;
    /// <summary>
    /// Compared with Time.realtimeSinceStartup, so it counts real seconds since launch and is
    /// unaffected by time scale.
    /// </summary>
    static float lastStaminaHealTime;//次回回復までの経過時間。リアルタイムで鑿を叩いた時に使用
    bool IsGravingToolActive { get; set; }

    public static GameObject Effect;

    /// <summary>
    /// Reset to false on every ApplySculptureProgressForVisual call and set true only when the
    /// carve count has reached BUDDHA_COMPLETE_COUNT.
    /// </summary>
    public static bool isImmediatelyAfterBuddhaMade;


    // Use this for initialization
    void Awake() {
        IsGravingToolActive = false;
        isHitPreFrame = false;
        isHitNowFrame = false;
        isFirst = true;
    }

    void Start() {
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Sculpture);
        ApplyNoticeIconActive();

        if (UserData.NowRank == RankManager.RANK_MAX) {
            virtueText.text = "悟";
        } else {
            virtueText.text = "徳";
        }

        StatusInfoController.UpdateVirtueText();
        ApplySculptureProgressForVisual();
        // HealStaminaWithTime reads the inactive span before SaveNowTime records the current time
        // as the new reference point.
        HealStaminaWithTime();
        TimeManager.SaveNowTime();

        if (DebugManager.Instance.IsDebugVisibleMode()) {
            debugButtonObject.SetActive(true);
        } else {
            debugButtonObject.SetActive(false);
        }

        if (UserData.IsSculptureTutorialAlreadyShowed) {
            //一回チュートリアル見てたらメインのチュートリアルは出ないので、強制的にここで呼ぶ
            AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
        }


        // Leaves the carving theme running if it is already playing and stops any other music.
        if (SoundManager.Instance.GetPlayingBGMID() != SoundManager.Instance.ConvertStringBgmIdToInt("bg_maintheme_hori")) {
            SoundManager.Instance.StopBGM();
        }

        // The theme restarts only while the statue is unfinished. At completion,
        // ApplySculptureProgressForVisual above has already stopped the music.
        if (BUDDHA_COMPLETE_COUNT > UserData.NowSculpCount) {

            StartCoroutine(SoundPlayManager.Instance.PlayMainthemeHoriBGM());
        }

        // In debug mode the unleash button stays visible and tutorial 3 starts if it was never
        // shown; otherwise the button is hidden until DecreaseStamina brings stamina to zero.
        if (DebugManager.Instance.IsDebugVisibleMode()) {
            //仏パワー解放ボタンをずっと表示
            SetActiveBuddhaPowerUnleashButton(true);

            if (!UserData.isTutorialShowed[3]) {
                SingletonBehaviour<TutorialManager>.Instance.StartTutorial(3);
            }
        } else {
            //仏パワー解放ボタンを非表示
            SetActiveBuddhaPowerUnleashButton(false);
        }

        MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
    }


    /// <summary>
    ///リアルタイムで行われるスタミナ回復
    /// </summary>
    void Update() {
        //リアルタイムに時間を計測し、スタミナを回復させる
        if (Time.realtimeSinceStartup - lastStaminaHealTime > STAMINA_HEAL_INTERVAL) {
            // The timer restarts from now instead of advancing by the interval, so time past the
            // 10 seconds is dropped. For example, a tick at 10.5 s makes the next one come after
            // 20.5 s.
            lastStaminaHealTime = Time.realtimeSinceStartup;

            // Leaving zero stamina switches the character back from the tired pose to the idle
            // animation.
            if (UserData.NowStamina == 0) {
                bousanAnimator.Play("SculpIdleAnimation");
            }

            UserData.NowStamina += 1;

            // Clamped to MaxStamina; the value is still saved and the text refreshed on every
            // tick, even when stamina is already full.
            if (UserData.NowStamina >= UserData.MaxStamina) {
                UserData.NowStamina = UserData.MaxStamina;
            }

            SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
            StatusInfoController.UpdateStaminaText();
        }
    }


    /// <summary>
    /// Pausing stores the current time; resuming heals by the time spent away and then restarts the
    /// reference so that span is not counted twice.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        //バックグラウンドから復帰したらスタミナがある程度回復するようにする
        if (pauseStatus) {
            //入った時に現在時刻を記録
            TimeManager.SaveNowTime();
        } else {
            //バックグラウンドから復帰したらスタミナがある程度回復するようにする
            HealStaminaWithTime();
            //戻ってきたタイミングで現在時刻を記録
            TimeManager.SaveNowTime();
        }
    }



    /// <summary>
    /// Static, so it keeps its value across scene loads; Init clears it, and InitSculpProgress and
    /// Awake set it again.
    /// </summary>
    static bool isFirst = true;

    /// <summary>
    /// onStart, disableからの復帰時
    /// </summary>
    public void Init() {
        isFirst = false;
    }



    /// <summary>
    /// 彫りの更新、仏像の生成　
    /// </summary>
    public void SculptureUpdate(GameObject obj = null) {
        //チュートリアル中は実行しない
        if (UserData.IsTrainingFase) {
            return;
        }
        // Init runs on the first SculptureUpdate call after Awake or InitSculpProgress.
        if (isFirst) {
            Init();
        }

        if (SculptureInputManager.IsDragNow) {
            //画面がタップされ続けているときの処理
            UpdateGravingToolPosition(); //鑿の位置更新
            gravingToolObj.GetComponent<Image>().enabled = true; //鑿の表示

            //動かしていれば判定
            if (SculptureInputManager.IsMoved(0.3f)) {
                CollisionCheck(obj); //鑿と彫れる場所の当たり判定
            }

        } else {
            //押してない時はこっち
            if (IsGravingToolActive) {
                HideGravingTool();
            }

            // Spends stamina on the first frame without a drag after a hit frame; clearing
            // isHitPreFrame below stops a second deduction on the next frame.
            if (isHitPreFrame) {//二重呼び出し防止
                DecreaseStamina();
            }

            //フレーム遷移制御
            isHitPreFrame = false;
        }
    }




    void UpdateGravingToolPosition() {
        if (gravingToolObj == null) {
            gravingToolObj = GameObject.Find("GravingTool");
        }


        if (gravingToolObj == null) {
            return;
        }

        if (!gravingToolObj.activeSelf) {
            gravingToolObj.SetActive(true);
        }

        //鑿パーティクル再生中じゃなければ鑿画像を有効にする
        if (Effect != null && !Effect.GetComponent<ParticleSystem>().isPlaying) {
            gravingToolObj.GetComponent<Image>().enabled = true;
        }

        IsGravingToolActive = true;
        // Moves the chisel to the tap point, then zeroes its local z so it stays in the parent
        // canvas plane.
        gravingToolObj.transform.position = new Vector3(SculptureInputManager.TapPoint.x, SculptureInputManager.TapPoint.y, 0);
        gravingToolObj.transform.localPosition = new Vector3(gravingToolObj.transform.localPosition.x, gravingToolObj.transform.localPosition.y, 0);
    }



    void HideGravingTool() {

        if (gravingToolObj == null) {
            return;
        }
        //鑿を非表示にする
        gravingToolObj.GetComponent<Image>().enabled = false;
        IsGravingToolActive = false;
    }

    void CollisionCheck(GameObject hitObj) {

        if (hitObj == null) {
            if (isHitNowFrame || !isHitPreFrame) {
                //1フレーム前にあたっていなかったら削らない
            } else {
                //１フレーム前はあたっていた場合　彫りは消費する
                DecreaseStamina();
                isHitNowFrame = false;
                isHitPreFrame = false;
            }

            return;
        }

        // Only objects whose name contains "Wood" count as carvable; any other hit leaves both
        // flags unchanged.
        if (!hitObj.name.Contains("Wood")) {
            return;
        }

        if (hitObj.name.Contains("Wood")) {
            //木なら当たり状態を更新
            isHitNowFrame = true;
            isHitPreFrame = true;
        }
    }

    /// <summary>
    /// スタミナを削る
    /// </summary>
    void DecreaseStamina() {
        //スタミナが０以下なら削らない
        if (UserData.NowStamina >= 1) {
            UserData.NowStamina--;

            //スタミナが0になったら仏パワー解放ボタンを出す
            if (UserData.NowStamina <= 0) {

                UserData.NowStamina = 0;
                bousanObject.transform.localScale = new Vector3(-1, 1);

                //ボタン表示　条件は「スタミナ０」「広告オープン」

                if (AdfurikunManager.isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()) {
                    buddhaPowerUnleashButtonObject.SetActive(true);

                    if (!UserData.isTutorialShowed[3]) {
                        SingletonBehaviour<TutorialManager>.Instance.StartTutorial(3);
                    }
                }
            }

            //スタミナ更新
            SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);


            ShowEffect();

            //ステータス更新
            StatusInfoController.UpdateStaminaText();

            //彫った回数更新
            UserData.NowSculpCount++;
            SingletonBehaviour<SaveDataManager>.Instance.SaveNowSculpCount(UserData.NowSculpCount);

            //シェイク処理
            iTween.Stop(progressPercentObject);
            iTween.ShakePosition(progressPercentObject, iTween.Hash("x", STAMINA_HEAL_INTERVAL, "y", STAMINA_HEAL_INTERVAL,
                "delay", 0.01f, "time", 0.3f, "loopType", iTween.LoopType.none, "islocal", true));

            // The slash starts only while isSlashAnimating is false, and this method sets it true.
            if (!isSlashAnimating) {
                isSlashAnimating = true;
                int xFlip = 0;
                // Random.Range with int bounds returns 0 to 99; an even value faces the character
                // left (scale -1), an odd one right.
                xFlip = Random.Range(0, 100);
                if (xFlip % 2 == 0) {
                    bousanObject.transform.localScale = new Vector3(-1, 1);
                } else {
                    bousanObject.transform.localScale = new Vector3(1, 1);
                }
                bousanAnimator.Play("BousanSlash");
            }

            //成長チェック
            ApplySculptureProgressForVisual();
        } else {
            bousanAnimator.Play("BousanTired");
            bousanObject.transform.localScale = new Vector3(-1, 1);
        }
    }



    /// <summary>
    /// 彫る回数から仏像の成長状態を更新する
    /// </summary>
    public void ApplySculptureProgressForVisual() {
        int progressPercent;

        //進捗率の表示を更新
        if (UserData.NowSculpCount == 0) {
            progressPercentText.color = new Color(0f, 0.545f, 1f, 1f);
            progressPercentText.text = "0";
        } else {
            // The float cast avoids integer division. For example, 45 carves gives 45 / 60 * 100 =
            // 75, shown in the orange band; counts past 60 show more than 100.
            progressPercent = (int)(UserData.NowSculpCount / (float)BUDDHA_COMPLETE_COUNT * 100f);

            // The colour bands are blue below 50, orange from 50 to 79 and pink from 80.
            if (progressPercent < 50) {
                progressPercentText.color = new Color(0f, 0.545f, 1f, 1f);
            } else if (progressPercent < 80) {
                progressPercentText.color = new Color(1f, 0.545f, 0f, 1f);
            } else {
                progressPercentText.color = new Color(1f, 0f, 0.545f, 1f);
            }

            progressPercentText.text = progressPercent.ToString();
        }

        int visualStep = 0;
        isImmediatelyAfterBuddhaMade = false;

        //木の状態を更新
        if (BUDDHA_COMPLETE_COUNT <= UserData.NowSculpCount) {
            gravingImage.enabled = false;
            Debug.Log("仏像完成 req:" + BUDDHA_COMPLETE_COUNT + ", now:" + UserData.NowSculpCount);
            AdManager.Instance.DisableAd(AdManager.AdType.Footer);
            SoundManager.Instance.StopBGM();
            ShowBreatheLifeEffect();
            isImmediatelyAfterBuddhaMade = true;
        } else if (40 <= UserData.NowSculpCount) {
            visualStep = 2;
        } else if (20 <= UserData.NowSculpCount) {
            visualStep = 1;
        } else {
            visualStep = 0;
        }

        WoodVisualChange(visualStep);

    }




    /// <summary>
    /// 木の見た目を更新します
    /// </summary>
    /// <param name="step"></param>
    void WoodVisualChange(int step) {
        //完成エフェクト表示済みなら完成状態を表示する
        if (isBreatheLifeEffectAppear) {
            woodObjs[0].SetActive(false);
            woodObjs[1].SetActive(false);
            woodObjs[2].SetActive(true);
            return;
        }

        if (woodObjs == null) {
            Debug.Log("[WoodVisualChange] null Init");
            Init();
        }

        if (woodObjs[0] == null) {
            Debug.Log("[WoodVisualChange] return");
            return;
        }

        // gravingSprites is indexed by the step, so it needs at least three entries, one each for
        // steps 0 to 2.
        gravingImage.sprite = gravingSprites[step];

        foreach (Image now in havingGravingImages) {
            now.sprite = gravingSprites[step];
        }
        switch (step) {

            case 0:
                woodObjs[0].SetActive(true);
                woodObjs[1].SetActive(false);
                woodObjs[2].SetActive(false);
                break;

            case 1:
                woodObjs[0].SetActive(false);
                woodObjs[1].SetActive(true);
                woodObjs[2].SetActive(false);
                break;

            case 2:
                woodObjs[0].SetActive(false);
                woodObjs[1].SetActive(false);
                woodObjs[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 彫った時に出す木のエフェクト
    /// </summary>
    public void ShowEffect() {
        // The particle is found as the child "WoodParticle" of "UI_Sculpture/UIParent" the first
        // time and cached statically.
        if (Effect == null) {
            GameObject UIParent = GameObject.Find("UI_Sculpture/UIParent");
            Effect = UIParent.transform.Find("WoodParticle").gameObject;
        }

        Effect.SetActive(true);
        Effect.GetComponent<ParticleSystem>().Play();
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSlash();
    }




    [SerializeField]
    GameObject[] woodObjs;

    [SerializeField]
    GameObject breatheLifeEffectObjSource;
    public GameObject breatheLifeEffectObj;

    [SerializeField]
    GameObject uiParentObj;

    public static bool isBreatheLifeEffectAppear;

    [SerializeField]
    GameObject debugButtonObject;

    [SerializeField]
    public Image getNewBuddhaImage;

    [SerializeField]
    public Image buddhaNameImage;

    [SerializeField]
    public GameObject getNewBuddhaObject;


    [SerializeField]
    Text progressPercentText;

    [SerializeField]
    GameObject progressPercentObject;

    [SerializeField]
    Animator bousanAnimator;

    [SerializeField]
    GameObject bousanObject;

    public static bool isSlashAnimating;

    void ShowBreatheLifeEffect() {
        //表示済みなら表示しない
        if (isBreatheLifeEffectAppear) {
            return;
        }

        // The flag is set before instantiating, so the completion effect is created only once
        // while the static flag stays true.
        isBreatheLifeEffectAppear = true;
        //仏様完成パーティクルを表示する
        breatheLifeEffectObj = InstantiateManager.Instantiate(uiParentObj, breatheLifeEffectObjSource);
    }



    /// <summary>
    /// 修行開始時の処理
    /// </summary>
    public void InitSculpProgress() {
        // Enters the training phase, so SculptureUpdate ignores input until IsTrainingFase is
        // cleared; the carve count restarts at 0.
        UserData.IsTrainingFase = true;
        UserData.NowSculpCount = 0;
        isFirst = true;
    }




    [SerializeField]
    GameObject healEffectObject;

    [SerializeField]
    public GameObject buddhaPowerUnleashButtonObject;

    [SerializeField]
    Sprite[] buddhaPowerUnleashButtonSprites;

    void HealStaminaWithTime() {
        int inactiveSecond = (int)TimeManager.GetInactiveSpan();
        int healAmount = 0;

        if (inactiveSecond > 0) {
            // For example, 125 seconds inactive heals 125 / 10 = 12 points, and the leftover 5
            // seconds are lost; a zero or negative span heals nothing. The result is clamped to
            // MaxStamina.
            healAmount = inactiveSecond / STAMINA_HEAL_INTERVAL;
        }

        UserData.NowStamina = Mathf.Min(UserData.MaxStamina, UserData.NowStamina + healAmount);

        if (UserData.NowStamina > 0) {
            bousanAnimator.Play("SculpIdleAnimation");
        }
    }

    public void ShowHealEffect() {
        // Turning the object off before on re-enables it even when it is already active, so its
        // enable-time behaviour runs again.
        healEffectObject.SetActive(false);
        healEffectObject.SetActive(true);
    }



    [SerializeField]
    GameObject[] noticeObjects;//0 鑿　1　徳　2 仏のNEW

    [SerializeField]
    Text virtueText;

    public void ApplyNoticeIconActive() {
        //条件を更新
        noticeObjects[0].SetActive(false);
        noticeObjects[1].SetActive(false);//0 鑿　1　徳 2 仏のNEW

        // The chisel notice lights if any owned statue's information has not been viewed yet.
        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++) {
            if (UserData.WoodBuddhaQuantity[i] > 0 && !UserData.isBuddhaInformationShowed[i]) {
                noticeObjects[0].SetActive(true);
            }
        }

        // The virtue notice lights when virtueCreateMax is still at its default, or when a share
        // reward is available and the limit has not been reached.
        if (UserData.virtueCreateMax == TrainingManager.VIRTUE_CREATE_MAX_DEFAULT || (SingletonBehaviour<TimeManager>.Instance.IsShareRewardAvailable() && UserData.virtueCreateMax < TrainingManager.VIRTUE_CREATE_MAX_LIMIT)) {
            noticeObjects[1].SetActive(true);
        }

    }



    public void SetActiveBuddhaPowerUnleashButton(bool value) {
        buddhaPowerUnleashButtonObject.SetActive(value);

        // The sprite follows oracle availability; SetNativeSize then resizes the button to the
        // chosen sprite.
        if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable()) {
            buddhaPowerUnleashButtonObject.GetComponent<Image>().sprite = buddhaPowerUnleashButtonSprites[0];
        } else {
            buddhaPowerUnleashButtonObject.GetComponent<Image>().sprite = buddhaPowerUnleashButtonSprites[1];
        }

        buddhaPowerUnleashButtonObject.GetComponent<Image>().SetNativeSize();

    }


    [SerializeField]
    Image getNewBuddhaTextImage;

    [SerializeField]
    Sprite[] getNewBuddhaSprites;

    public void SetNewBuddhaTextImage(int materialID) {
        // materialID indexes getNewBuddhaSprites directly, so it must be within that array's
        // range.
        getNewBuddhaTextImage.sprite = getNewBuddhaSprites[materialID];
    }


    [SerializeField]
    GameObject newImageTextObject;
    [SerializeField]
    GameObject buddhaImageTextObject;
    [SerializeField]
    GameObject getImageTextObject;



    /// <summary>
    /// NEW表示の有無でテキスト周りの座標を変更する
    /// </summary>
    public void SetNewTextImageObjectActive(bool visible) {
        newImageTextObject.SetActive(visible);

        // The statue-name and "get" text images move to make room when the NEW label is shown.
        if (visible) {
            buddhaImageTextObject.transform.localPosition = new Vector3(-24, 425, 0);
            getImageTextObject.transform.localPosition = new Vector3(121, 346, 0);
        } else {
            buddhaImageTextObject.transform.localPosition = new Vector3(-122, 439, 0);
            getImageTextObject.transform.localPosition = new Vector3(79, 362, 0);
        }
    }



}
