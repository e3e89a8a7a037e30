/*
 * Shows the ad reward coin range, formatted as min～max from AdRewardManager, in coinLabel on start
 * or whenever Init is called again.
 */
using UnityEngine;
using UnityEngine.UI;



public class ViewAdMovie : SingletonBehaviour<ViewAdMovie> {
	public Text coinLabel;

	private void Start(){
		Init ();
	}

	public void Init(){
		var rewardData = AdRewardManager.GetAdRewardData ();
		coinLabel.text = string.Format ("{0}～{1}", rewardData.minRewardCoin, rewardData.maxRewardCoin);
	}



	
}
