/*
 * Maps game events to named clips on the SoundManager singleton. The mute flags on
 * CommonDataStorage pick a volume of either 0 or 1, with no level in between. The BGM methods are
 * coroutines that wait, by default 0.3 s, before starting a track. They must be started with
 * StartCoroutine, because calling one directly only builds an enumerator and plays nothing. Some
 * methods also stop other clips or set a static flag on Button_Fever.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;

public class SoundPlayManager : SingletonBehaviour <SoundPlayManager> {

	private const float DefaultBgmVolume = 1f;
	private const float DefaultSeVolume = 1f;

	/// <summary>
	/// Reads the mute flag only when called, so it must be called again after isBgmMute changes for
	/// the new setting to take effect.
	/// </summary>
	public void SetBgmVolume(){
		if (SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute == true) {
			SoundManager.Instance.SetVolumeBGM (0);
		} else {
			SoundManager.Instance.SetVolumeBGM (DefaultBgmVolume);
		}
	}

	/// <summary>
	/// Works the same as SetBgmVolume, but for sound effects and the isSeMute flag.
	/// </summary>
	public void SetSeVolume(){
		if (SingletonBehaviour<CommonDataStorage>.Instance.isSeMute == true) {
			SoundManager.Instance.SetVolumeSE (0);
		} else {
			SoundManager.Instance.SetVolumeSE (DefaultSeVolume);
		}
	}

	/// <summary>
	/// Plays the same clip as PlaySeDecide.
	/// </summary>
	public void PlayCommonButton(){
		SoundManager.Instance.PlaySE ("se_decide");
	}

	/// <summary>
	/// Plays the same clip as PlaySeClose.
	/// </summary>
	public void PlayPopupClose(){
		SoundManager.Instance.PlaySE ("se_close");
	}

	/// <summary>
	/// This is the only BGM coroutine with a caller-set delay; the others hard-code 0.3 s.
	/// </summary>
	public IEnumerator PlayMainthemeTokuBGM(float waitTime = 0.3f){
		yield return new WaitForSeconds (waitTime);
		SoundManager.Instance.PlayBGM ("bg_maintheme_toku");
	}

	public IEnumerator PlayMainthemeHoriBGM(){
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_maintheme_hori");
	}

	/// <summary>
	/// Stops the lottoku effect and the soukai jingle before the delay, so neither is still playing
	/// under the story theme.
	/// </summary>
	public IEnumerator PlayMainthemeStoryBGM(){
		SoundManager.Instance.StopSE ("se_lottoku");
		SoundManager.Instance.StopSE ("jg_soukai");
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_maintheme_story");
	}

	public IEnumerator PlayMainthemeStory2BGM(){
		SoundManager.Instance.StopSE ("se_lottoku");
		SoundManager.Instance.StopSE ("jg_soukai");
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_maintheme_story2");
	}

	public IEnumerator PlayBgEndingTheme(){
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_endingteme");
	}

	public IEnumerator PlayBgEndingTheme2(){
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_endingteme2");
	}

	/// <summary>
	/// Takes any clip name and passes it unchanged to PlayBGM after the delay.
	/// </summary>
	public IEnumerator PlayBGMWithName(string bgmName){
		Debug.Log ("PlayBGMWithName:" + bgmName);
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM (bgmName);
	}

	public IEnumerator PlayBgButukoreTheme(){
		yield return new WaitForSeconds (0.3f);
		SoundManager.Instance.PlayBGM ("bg_butukoreteme");
	}

	public void PlaySeCancel(){
		SoundManager.Instance.PlaySE ("se_cancel");
	}

	public void PlaySeClear(){
		SoundManager.Instance.PlaySE ("se_clear");
	}

	public void PlaySeDecide(){
		SoundManager.Instance.PlaySE ("se_decide");
	}

	public void PlaySeMoji(){
		SoundManager.Instance.PlaySE ("se_moji");
	}

	public void PlaySeSelect(){
		SoundManager.Instance.PlaySE ("se_select");
	}
			
	public void PlaySeShake(){
		SoundManager.Instance.PlaySE ("se_shake");
	}

	public void PlaySeTokuCatchJika(){
		SoundManager.Instance.PlaySE ("se_toku_catch_jika");
	}

	public void PlaySeTokuCatchYuka(){
		SoundManager.Instance.PlaySE ("se_toku_catch_yuka");
	}
	public void PlaySeTokuTouch(){
		SoundManager.Instance.PlaySE ("se_toku_touch");
	}

	public void PlayJgSoukai(){
		SoundManager.Instance.PlaySE ("jg_soukai");
	}

	public void PlaySeClose(){
		SoundManager.Instance.PlaySE ("se_close");
	}

	public void PlaySeOpen(){
		SoundManager.Instance.PlaySE ("se_open");
	}

	public void PlaySeSlash(){
		// Random.Range with int arguments excludes the maximum, so it yields 1 to 99. That gives
		// 49 even values against 50 odd, so se_slash2 plays slightly more often (50 of 99).
		if (Random.Range(1,100) % 2 == 0) {
			SoundManager.Instance.PlaySE ("se_slash1");
		} else {
			SoundManager.Instance.PlaySE ("se_slash2");
		}
	}

	public void PlaySeLotToku(){
		// Raises the fever jingle flag and stops the BGM before playing the jingle; nothing in
		// this class sets the flag back to false.
		Button_Fever.isFeverJinglePlaying = true;
		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.PlaySE ("se_lottoku");
	}

	public void PlayJgGet(){
		SoundManager.Instance.PlaySE ("jg_get");
	}

	public void PlaySeEye(){
		SoundManager.Instance.PlaySE ("se_eye");
	}

	public void PlaySeIttouNyuukon(){
		SoundManager.Instance.PlaySE ("se_ittounyuukon");
	}

	public void PlaySeKaihouWord(){
		SoundManager.Instance.PlaySE ("se_kaihou_word_1");
	}

	public void PlaySeKaihou(){
		SoundManager.Instance.PlaySE ("se_kaihou");
	}

	public void PlaySeNyukon(){
		SoundManager.Instance.PlaySE ("se_nyukon");
	}

	public void PlaySeWord(){
		SoundManager.Instance.PlaySE ("se_word");
	}

	public void PlaySeKaifuku(){
		SoundManager.Instance.PlaySE ("se_kaifuku");
	}

	public void PlaySeKaihouHikari(){
		SoundManager.Instance.PlaySE ("se_kaihou_hikari");
	}

	public void PlaySePut(){
		SoundManager.Instance.PlaySE ("se_put");
	}
}
