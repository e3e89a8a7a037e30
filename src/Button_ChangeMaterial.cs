/*
 * Forwards a button press to ChangeMaterial on the DetailViewManager singleton.
 */
using UnityEngine;

public class Button_ChangeMaterial : MonoBehaviour {

    /// <summary>
    /// 素材変更
    /// </summary>
    public void Change()
    {
        SingletonBehaviour<DetailViewManager>.Instance.ChangeMaterial();
    }
}
