/*
 * Shared constants: store and portal links, the texts for the review, story share, staff roll and
 * share reward dialogs, a layer number, and a program id and security key pair. CommonUtil passes
 * ShowReviewDialogText and ShowStoryShareText to DialogPopup, and the texts break lines with \n.
 */
using UnityEngine;

public class CommonConst
{
    /*********共通ここから**********/

    //シェアのURL[cf]共通
    public const string ShareAppUrl = "[iOS] https://share.example/ios\n[Android] https://share.example/android\n[公式] http://share.example/official";

    //ポータル
    public const string DalbeZoUrl = "http://portal.example/r/";
    /// <summary>
    /// SupportUrl writes out the DalbeZoUrl base in full instead of building on it, so a change to
    /// the base must be made in both.
    /// </summary>
    public const string SupportUrl = "http://portal.example/r/support";

    /// <summary>
    /// Unity layer indices run from 0 to 31, so this value must stay in that range.
    /// </summary>
    public const int Layer_FallOfScaffolding = 8;

    //Application Link
    public const string ApplicationURLIOS = "https://store.example/ios/app";
    public const string ApplicationURLAndroid = "https://store.example/android/app";

   

    /*レビュー依頼ポップアップ*/
    public const string ShowReviewDialogText = "そろそろレビューで\n出家報告してこいよ。\n「出家なう。」ってな。";
    /*ストーリーシェア*/
    public const string ShowStoryShareText = "シェアするか？\nここでシェアすると\n特別な画像が付いて来るみたいだぞ。";
    /*スタッフロールレビュー依頼*/
    public const string ShowStaffRollShareText = "遊んでくれてありがとう。\n…ふふ、すこし照れるけど、\nよかったら感想、\n聞かせてほしいな。";
    
    /*アイテム屋の朱判で表示するテキスト*/
    public const string ShareRewardHelpText = "24時間ごとにゲーム中のどっかで\n「Twitter」「Facebook」にシェアしたら\nこの「朱印」を1個ずつ押してやるよ。\n徳詰みが少しだけ楽になるかもな。";
    /*********共通ここまで**********/



    //Zucks ProgramId & Security Key
    public const string ZUCKS_IOS_PROGRAM_ID = "YOUR_ZUCKS_PROGRAM_ID";
    public const string ZUCKS_IOS_SECURITY_KEY = "YOUR_ZUCKS_SECURITY_KEY";

}
