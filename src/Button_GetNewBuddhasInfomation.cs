/*
 * Slides the new-statue information panel in and out while toggling a set of buttons. Show sets
 * the static flag, deactivates every entry in buttonArray and tweens to local (-10, 0, 0) over 0.2
 * s. Hide does the reverse and tweens only x back to defaultPos.x. defaultPos is static and only
 * Show updates it, and only when the current x lies right of the stored one.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_GetNewBuddhasInfomation : SingletonBehaviour<Button_GetNewBuddhasInfomation>
{

    [SerializeField]
    private GameObject[] buttonArray;

    [SerializeField]
    private GameObject dialogObjectParent;

    [HideInInspector]
    public static bool isBuddhaInformationCreated = false;

    private static Vector3 defaultPos = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// 仏陀詳細情報の表示
    /// </summary>
    public void ShowBuddhaInformation()
    {
        isBuddhaInformationCreated = true;

        HideButtons();

        Vector3 destPos;
        if (gameObject.transform.localPosition.x > defaultPos.x)
        {
            defaultPos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
        }

        destPos = new Vector3(-10.0f, 0.0f, 0.0f);
        iTween.MoveTo(gameObject, iTween.Hash("position", destPos, "easeType", iTween.EaseType.easeInOutQuad, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));
    }

    /// <summary>
    /// 仏陀詳細情報の隠蔽
    /// </summary>
    public void HideBuddhaInformation()
    {
        isBuddhaInformationCreated = false;
        ShowButtons();

        iTween.MoveTo(gameObject, iTween.Hash("x", defaultPos.x, "easeType", iTween.EaseType.easeInOutQuad, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));

    }

    /// <summary>
    /// includeDialogParent also toggles dialogObjectParent; the panel's Show and Hide use the
    /// default false, which leaves it untouched.
    /// </summary>
    public void HideButtons(bool includeDialogParent = false)
    {
        foreach (GameObject obj in buttonArray)
        {
            obj.SetActive(false);
        }
        if (includeDialogParent)
        {
            dialogObjectParent.SetActive(false);
        }
    }
    public void ShowButtons(bool includeDialogParent = false)
    {
        foreach (GameObject obj in buttonArray)
        {
            obj.SetActive(true);
        }
        if (includeDialogParent)
        {
            dialogObjectParent.SetActive(true);
        }
    }
}
