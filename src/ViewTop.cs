/*
 * Top screen view that shows the footer ad on start, or whenever Init is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;

using Dortefen.PageFlow;

public class ViewTop : SingletonBehaviour<ViewTop> {

	public Text nowCoinText;

	void Start () {
		Init();
	}
	
	public void Init () {
		AdManager.Instance.EnableAd(AdManager.AdType.Footer);
	}

	public float GetiOSVersion(){
		return -1.0f;
	}
}
