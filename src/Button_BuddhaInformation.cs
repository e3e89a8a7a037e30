/*
 * Slides the statue detail panel in and out. Show returns early unless DetailViewManager reports
 * its buttons active. It then sets the shared static flag, hides those buttons with true and
 * tweens the object to local (-10, 0, 0) over 0.2 s. Hide restores the buttons and tweens only x
 * back to defaultPos.x. Both first replace defaultPos with the current position when the object
 * sits further right, so defaultPos keeps the rightmost spot seen.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_BuddhaInformation :SingletonBehaviour<Button_BuddhaInformation>{

    [HideInInspector]
    public static bool isBuddhaInformationCreated = false;

    /// <summary>
    /// Static, so every instance shares it and it outlives scene loads; it starts at the origin, so
    /// a position with x at or below 0 never replaces it.
    /// </summary>
    private static Vector3 defaultPos = new Vector3(0.0f, 0.0f,0.0f);

    /// <summary>
    /// 仏陀詳細情報の表示
    /// </summary>
    public void ShowBuddhaInformation()
    {
        if (!SingletonBehaviour<DetailViewManager>.Instance.isButtonsActive)
        {
            return;
        }

        isBuddhaInformationCreated = true;

        //シェアボタンが溜まるのを防ぐために押さない限り消す
        SingletonBehaviour<DetailViewManager>.Instance.HideButtons(true);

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
        if (gameObject.transform.localPosition.x > defaultPos.x)
        {
            defaultPos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
        }

        isBuddhaInformationCreated = false;

        SingletonBehaviour<DetailViewManager>.Instance.ShowButtons();

        Vector3 destPos = new Vector3(defaultPos.x,
                                    gameObject.transform.localPosition.y,
                                    (gameObject.transform.localPosition.z / 2f));
        iTween.MoveTo(gameObject, iTween.Hash("x", destPos.x, "easeType", iTween.EaseType.easeInOutQuad, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));
    }
}
