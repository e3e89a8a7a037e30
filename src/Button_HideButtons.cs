/*
 * Forwards hide and show presses to DetailViewManager's button toggles.
 */
using UnityEngine;

public class Button_HideButtons : MonoBehaviour
{

    public void Hide()
    {
        SingletonBehaviour<DetailViewManager>.Instance.HideButtons();
    }

    public void Show()
    {
        SingletonBehaviour<DetailViewManager>.Instance.ShowButtons();
    }

}
