/*
 * Turns status callbacks from the reward-video utility into logs, debug text and UI changes, and
 * runs a small quit sequence. The first Update registers this object's gameObject with the
 * utility. After that, MovieRewardCallback receives numeric status codes and updates the shared
 * static isAdMovieCanPlay flag. On code 2 it may enable a button in whichever scene manager
 * exists. On codes 5 and 6 it asks the utility to reload. Update advances sceneState by one step
 * per frame.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The constructor takes a Type argument and stores nothing, so the attribute carries no data.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) {}
}

// 管理用クラス
public class AdfurikunManager : SingletonBehaviour<AdfurikunManager>
{
    // インスペクタで設定する項目と、プログラムで設定する項目をわけておく。
    // プログラムで設定する項目はユーザが変更しても影響がまったくでないようにする。
    [SerializeField]
    public AdfurikunMovieRewardUtility adfurikunMovieRewardUtilityObject;

    /// <summary>
    /// Each state is held for one frame before Update moves on, in the order QUIT_WAIT to QUIT to
    /// END.
    /// </summary>
    private enum SCENE_STATE
    {
        MAIN,
        QUIT_WAIT,
        QUIT,
        END
    }

    private string logText = string.Empty;
    private SCENE_STATE sceneState = SCENE_STATE.MAIN;

    private bool initialized = false;

    /// <summary>
    /// Static, so other classes can read it without an instance; code 2 sets it true and codes 0
    /// and 4 set it false.
    /// </summary>
    public static bool isAdMovieCanPlay = false;

    //---------------------------------------------------
    // 固定の関数
    //---------------------------------------------------
    void Awake () {
    }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    //---------------------------------------------------
    // プログラム制御内容
    //---------------------------------------------------
    void Update ()
    {
        // アップデート内では、初回のみ実行 初期化処理をいれる
        if(initialized == false){
            // The flag is set before the registration call, so a throwing call is not retried on
            // later frames.
            initialized = true;
            // This runs on the first frame rather than in Awake or Start, and it targets this
            // gameObject so the utility can send callbacks to it.
            adfurikunMovieRewardUtilityObject.setMovieRewardSrcObject(gameObject);
            Debug.Log ("init");
        }

        switch (sceneState) {
        case SCENE_STATE.MAIN:
            break;
        case SCENE_STATE.QUIT_WAIT:
                sceneState = SCENE_STATE.QUIT;
            break;
        // Moving to END right after Application.Quit means Quit is called once, not on every later
        // frame.
        case SCENE_STATE.QUIT:
                sceneState = SCENE_STATE.END;
                Application.Quit ();
            break;
        case SCENE_STATE.END:
                // 終了処理中
            break;
        }  // switch
    }

    public void MovieRewardCallback(ArrayList vars)
    {
        // int.Parse throws on text that is not a number, and a list with fewer than three items
        // fails before the switch is reached.
        int statusCode = int.Parse(vars[0].ToString ());

        string adnwName = vars[1].ToString ();
        string townAppendedUrl = vars[2].ToString ();

        switch (statusCode) {
        case 0:
                // 開始
                Debug.Log (string.Empty + adnwName + ":準備開始");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":準備開始";
                isAdMovieCanPlay = false;
                break;
        case 2:
                // 準備完了
                Debug.Log (string.Empty + adnwName + ":準備完了(" + townAppendedUrl + ")");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":準備完了(" + townAppendedUrl + ")";
                // This is set before the checks below because each of their conditions reads it.
                isAdMovieCanPlay = true;
                // The manager instance that exists decides which button is enabled: Training
                // enables charge when no virtue orbs are on the field, and Sculpture enables
                // unleash when stamina is zero or less.
                if (SingletonBehaviour<TrainingManager>.Instance != null) {
                    if (UserData.NowVirtueQuantityOnField <= 0 && isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()) {
                        // At rank 0 or RANK_MAX the method returns without a button, but the flag
                        // is already true.
                        if (UserData.NowRank == RankManager.RANK_MAX || UserData.NowRank == 0) {
                            return;
                        }
                        // フィールド上に徳玉がなく、動画再生が可能なら充電を有効にする
                        SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(true);
                        // チュートリアル中処理
                        if (!UserData.isTutorialShowed[4]) {
                            SingletonBehaviour<TutorialManager>.Instance.StartTutorial(4);
                        }
                    }
                } else if (SingletonBehaviour<SculptureManager>.Instance != null) {
                    if (UserData.NowStamina <= 0 && isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()) {
                        SingletonBehaviour<SculptureManager>.Instance.SetActiveBuddhaPowerUnleashButton(true);
                        // チュートリアル中処理
                        if (!UserData.isTutorialShowed[3]) {
                            SingletonBehaviour<TutorialManager>.Instance.StartTutorial(3);
                        }
                    }
                }
                break;
        case 3:
                // 準備失敗
                Debug.Log (string.Empty + adnwName + ":準備失敗");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":準備失敗";
                break;
        case 4:
                // 再生開始
                Debug.Log (string.Empty + adnwName + ":再生開始");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":再生開始";
                isAdMovieCanPlay = false;
                break;
        case 5:
                // 再生完了
                Debug.Log (string.Empty + adnwName + ":再生完了");
                // The reward is granted before the reload, so the next video is prepared after
                // each completed play.
                SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.DetectOracleAndBuddhaPowerUnleash();
                Debug.Log("りろーど");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":再生完了 リロード";
                adfurikunMovieRewardUtilityObject.reloadMovieReward();
                break;
        case 6:
                // 再生失敗
                Debug.Log (string.Empty + adnwName + ":再生失敗");
                Debug.Log("りろーど");
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = string.Empty + adnwName + ":再生失敗 リロード";
                // A failed play reloads without granting any reward.
                adfurikunMovieRewardUtilityObject.reloadMovieReward();
                break;
        default:
                // 不正
                Debug.Log (vars[0] + ", " + vars[1] + ", " + vars[2]);
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText2 = "MovieRewardCallback default:" + vars[0] + ", " + vars[1] + ", " + vars[2];
                return;
        }
    }
}
