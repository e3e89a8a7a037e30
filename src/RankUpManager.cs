/*
 * On start, fills the rank-up screen with the current rank's name, sprite and formatted
 * explanation, stops the running background music, plays a sound and reports the screen to
 * analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUpManager : MonoBehaviour {


    [SerializeField]
    Text titleText;

    [SerializeField]
    Text explainText;

    [SerializeField]
    Image bonzeImage;

    void Start() {
        titleText.text = SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).rankName + "";
        // bonzeSprites is indexed directly by UserData.NowRank, so it needs an entry for every
        // rank value.
        bonzeImage.sprite = SingletonBehaviour<RankManager>.Instance.bonzeSprites[UserData.NowRank];
        explainText.text = CommonUtil.TextForming(SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).explainText, explainText, true);
        Dortefen.PageFlow.SoundManager.Instance.StopBGM();
        SingletonBehaviour<SoundPlayManager>.Instance.PlayJgSoukai();
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.RankUp);


    }
}
