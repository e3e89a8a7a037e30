/*
 * Forwards a button press to DetailViewManager to swap the detail background image.
 */
using UnityEngine;

public class Button_ChangeBackground : MonoBehaviour {

    /// <summary>
    /// 背景変更
    /// </summary>
    public void Change()
    {
        SingletonBehaviour<DetailViewManager>.Instance.ChangeBackgroundImage();
    }
}
