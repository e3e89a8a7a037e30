/*
 * Drives the ending select screen. Start re-enables every ending button and shows view buttons
 * only for endings already seen. It also sets and saves the isExitFromEndingSelect flag, shows
 * debug buttons only in debug-visible mode, and reports the screen name to analytics. Picking an
 * ending disables all buttons and shows that ending's effect.
 */
using Dortefen.PageFlow;
using Casual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingSelectManager : SingletonBehaviour<EndingSelectManager>
{
    public static int nowSelectingEndingID = 0;

    [SerializeField]
    private GameObject[] finishButtonObjects = null;

    [SerializeField]
    public GameObject[] debugButtonObjectArray = null;

    [SerializeField]
    private GameObject[] selectEndingEffectObjects = null;

    [SerializeField]
    private Button[] endingSelectButtons = null;

    // コンソール開発用
    [ContextMenu("isEndingShowed all true")]
    private void EndingAllShowed()
    {
        Debug.Log("isEndingShowed all true");
        SetEndingReadStatus(true);
    }

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        // Buttons are re-enabled here because ShowEndingSelectEffect disables all of them.
        foreach(var curButton in endingSelectButtons)
        {
            curButton.enabled = true;
        }

        ApplyFinishButtonState();

        UserData.isExitFromEndingSelect = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsExitFromEndingSelect(UserData.isExitFromEndingSelect);

        // Debug buttons are switched both on and off, so their saved scene state does not matter.
        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            foreach (GameObject obj in debugButtonObjectArray)
            {
                obj.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject obj in debugButtonObjectArray)
            {
                obj.SetActive(false);
            }
        }

        // ウィンドウ名を送信
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.EndingSelect);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Expects finishButtonObjects to hold at least ENDING_KIND_NUM entries, one per ending, in the
    /// same order as isEndingShowed.
    /// </summary>
    private void ApplyFinishButtonState()
    {
        // 結末フラグを元に結末を見るボタンの表示を切り替える
        for (int i = 0; i < UserData.ENDING_KIND_NUM; i++)
        {
            if (UserData.isEndingShowed[i])
            {
                finishButtonObjects[i].SetActive(true);
            }
            else
            {
                finishButtonObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets all three flags to isShowed, but always marks both tutorials shown, even when isShowed
    /// is false.
    /// </summary>
    public void SetEndingReadStatus(bool isShowed)
    {
        // 結末シーン閲覧情報を更新
        for (int i = 0; i < UserData.ENDING_KIND_NUM; i++)
        {
            UserData.isEndingShowed[i] = isShowed;
        }
        // The whole flag array is saved before the tutorial flags. The buttons are refreshed last
        // so that they match the new flags.
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingShowed(UserData.isEndingShowed);

        UserData.IsTrainingTutorialAlreadyShowed = true;
        UserData.IsSculptureTutorialAlreadyShowed = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingTutorialAlreadyShowed(true);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsSculptureTutorialAlreadyShowed(true);

        ApplyFinishButtonState();
    }

    public void ShowEndingSelectEffect(int endingId)
    {
        foreach (var curButton in endingSelectButtons)
        {
            curButton.enabled = false;
        }

        // endingId indexes selectEndingEffectObjects. The buttons stay disabled until Start runs
        // again, so only one ending can be picked.
        selectEndingEffectObjects[endingId].SetActive(true);
    }
}
