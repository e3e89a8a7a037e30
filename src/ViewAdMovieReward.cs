/*
 * Shows the coins earned from a rewarded ad and closes itself after closeTime seconds, 2 by
 * default, through the close button's animation. The callback registered on the close button in
 * Awake re-enables the footer ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Casual.Advertisements;

public class ViewAdMovieReward : SingletonBehaviour<ViewAdMovieReward> {
	public GameObject parentObj;
	public Text getCoinText;


	public Button_PopupCloseAnimation buttonClose;
	public float closeTime = 2.0f;

    static Button_PopupCloseAnimation.CloseAfterEvent wi;

	void Awake () {
		buttonClose.callBack += ()=>{
			AdManager.Instance.EnableAd(AdManager.AdType.Footer);
		};
	}

	public void Init(int getCoin){
		getCoinText.text = getCoin.ToString ();
		StartCoroutine (AutoClose());
	}

	IEnumerator AutoClose(){
		yield return new WaitForSeconds (closeTime);
		buttonClose.Close ();
	}
}
