/*
 * Records that review prompts are disabled and opens the app's store page for googlePlayAppId.
 * CheckReviewMe returns immediately outside official mode.
 */
using UnityEngine;

public class ReviewMeManager : SingletonBehaviour<ReviewMeManager> {

	public string googlePlayAppId;

	public string appleStoreAppId;


	public void CheckReviewMe(){
		if(!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){return;}

	}

	
	public void DisableReviewMe(){
		SingletonBehaviour<SaveDataManager>.Instance.SaveReviewMeDisableFlg (true);
	}

	//レビューするをクリックしたときとかに呼ぶ
	public void OpenReviewPage(){

		// The flag is saved before the store page opens, so the prompt stays disabled even if the
		// user never returns from the store.
		SingletonBehaviour<SaveDataManager>.Instance.SaveReviewMeDisableFlg (true);
		Application.OpenURL(string.Format("market://details?id={0}", googlePlayAppId));

	}


}
