/*
 * Drives the fever button. It slides in from off-screen each time it is enabled. Fever starts a
 * fever once, setting static flags and raising TrainingManager's input guard.
 * ShowAdMovieConfirmDialog offers an ad-movie dialog, adding the daily oracle line when
 * TimeManager says the oracle is available. All fields are static, so every instance shares them
 * and they persist across scene changes.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_Fever : Button_PopupCloseAnimation
{

    public static float WAIT_TIME = 1.5f;
    public static float timer = 0;

    public const int BONUS_VIRTUE_ITEM_QUANTITY = 100;
    public const int BONUS_VIRTUE_SPLIT_QUANTITY = 5;

    public static bool isFeverNow = false;
    public static bool isFeverJinglePlaying = false;

    public static int nowVirtueCreateCount = 0;


    [HideInInspector]
    public static Vector3 destPos = new Vector3(0.0f, 0.0f, 0.0f);

    void Start() {
        // Each Start resets timer to WAIT_TIME (1.5 s) and clears the jingle flag.
        timer = WAIT_TIME;
        isFeverJinglePlaying = false;

        // An x of exactly 0 stands for not yet recorded, so a button whose real x is 0 records its
        // spot again on every Start.
        if (destPos.x == 0.0f)
        {
            destPos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y,0);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// The first enable records the current spot as the target; each enable jumps the button to
    /// (-800, -118) and slides it back over 1.5 seconds after a 0.1-second delay.
    /// </summary>
    void OnEnable()
    {
        if (destPos.x == 0.0f)
        {
            destPos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
        }
        gameObject.transform.localPosition = new Vector3(-800f, -118f,0);

        Debug.Log("destPos:" + destPos.ToString());

        iTween.MoveTo(gameObject, iTween.Hash("position", destPos, "easeType", iTween.EaseType.linear, "time", 1.5f, "delay", .1f, "loopType", iTween.LoopType.none, "islocal", true));
    }

    public void Fever() {
        
        // Taps during a running fever do nothing, and nowVirtueCreateCount restarts at 0 for each
        // new fever.
        if (!isFeverNow)
        {
            isFeverNow = true;
            SingletonBehaviour<TrainingManager>.Instance.inputGuardObject.SetActive(true);
            nowVirtueCreateCount = 0;
            Debug.Log("Fever");
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeLotToku();
        }


    }

    public void ShowAdMovieConfirmDialog()
    {
        // This returns before the transition guard runs, so the guard is not claimed while an
        // interstitial is showing.
        if (AdfurikunUtility.isInterSticialActive) { return; }

        if (!CheckTransition()) {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeOpen();
        PopupManager.CreatePopup("DialogPopup", true);
        string dialogText = string.Empty;
        if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable())
        {
            dialogText = "今、動画見てくれたら、<br>俺、頑張って仏力開放するよ。<br>1日1回おみくじつき";
        }
        else
        {
            dialogText = "今、動画見てくれたら、<br>俺、頑張って仏力開放するよ。";
        }

        // Uses Play buttons with the Default kind, which DetectAndExecute in Button_Dialog
        // ignores.
        SingletonBehaviour<DialogPopup>.Instance.
                ShowDialog(DialogPopup.DialogButtonKind.Play, DialogPopup.DialogFunctionKind.Default, dialogText, string.Empty, true, true);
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
}
