/*
 * Maps readable constant names to the sound name strings for background music, effects, the
 * opening and sculpture.
 */
using UnityEngine;

public class SoundConst
{
    /*BGM*/
    //タイトル
	public const string BgMainthmeStory = "bg_maintheme_story";
    public const string BgMainthmeStory2 = "bg_maintheme_story2";
    //芽生え
    public const string BgMainthmeToku = "bg_maintheme_toku";
    //修行
    public const string BgMainthmeHori = "bg_maintheme_hori";
    //EDロールバッド(真EDじゃない方もこのBGM)
	public const string BgEndingTheme = "bg_endingteme";
    public const string BgEndingTheme2 = "bg_endingteme2";
	public const string BgButukoreTheme = "bg_butukoreteme";

    /*SE*/
    public const string SeCancel = "se_cancel";
    public const string SeClear = "se_clear";
    public const string SeDecide = "se_decide";
    public const string SeMoji = "se_moji";
    public const string SeSelect = "se_select";
    public const string SeShake = "se_shake";
    public const string SeTokuCatchJika = "se_toku_catch_jika";
    public const string SeTokuCatchYuka = "se_toku_catch_yuka";
    public const string SeTokuTouch = "se_toku_touch";
    /// <summary>
    /// JgSoukai and JgGet sit under the SE heading, but their values use the jg_ prefix rather than
    /// se_.
    /// </summary>
    public const string JgSoukai = "jg_soukai";
    public const string SeClose = "se_close";
    public const string SeOpen = "se_open";
    public const string SeSlash1 = "se_slash1";
    public const string SeSlash2 = "se_slash2";
    public const string SeLotToku = "se_lottoku";
    public const string JgGet = "jg_get";

    /*オープニング*/
    public const string SeEye = "se_eye";
    public const string SeIttouNyuukon = "se_ittounyuukon";
    public const string SeKaihouWord = "se_kaihou_word_1";
    public const string SeKaihou = "se_kaihou";
    public const string SeNyukon = "se_nyukon";
    public const string SeWord = "se_word";
    public const string SeKaifuku = "se_kaifuku";
    public const string SeKaihouHikari = "se_kaihou_hikari";

    /*彫刻*/
    public const string SePut = "se_put";
}
