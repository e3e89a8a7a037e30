/*
 * Runs when going back to the main screen. The pre-process picks Training or Sculpture as the next
 * screen from the phase, hides the footer ad and saves phase, rank, stage and both buddha count
 * arrays. The post-process shows the footer again once the move is done.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;

public class FlowLogic_BackMain : FlowBaseLogic {

	public override IEnumerator ExecutePreProcess ()
	{
		Debug.Log("<color=#cc8888ff>"+"override FlowBaseLogic"+"</color>"+".preProcess(): start.");

		// 次の画面IDが仏間Training、
		if (UserData.IsTrainingFase) {
			NextScreenId = "Training";
		} else {
			NextScreenId = "Sculpture";
		}

		// 前のページに戻る時、フッターは非表示にして置く.
		Casual.Advertisements.AdManager.Instance.DisableAd (Casual.Advertisements.AdManager.AdType.Footer);

		// フェーズを保存
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(UserData.IsTrainingFase);

		// ランクを保存
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowRank(UserData.NowRank);

		// ステージを保存
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStage(UserData.NowStage);

		// 仏像の数を全て保存.
		SingletonBehaviour<SaveDataManager>.Instance.SaveWoodBuddhaQuantity (UserData.WoodBuddhaQuantity);
		SingletonBehaviour<SaveDataManager>.Instance.SaveGoldBuddhaQuantity (UserData.GoldBuddhaQuantity);

		Debug.Log("<color=#cc8888ff>"+"override FlowBaseLogic"+"</color>"+".preProcess(): end.");


		yield return null;
	}

	public override IEnumerator ExecuteIntermediateProcess (){
		// Runs the base intermediate process as a coroutine on MonoBehaviourObject and waits for
		// it to finish.
		yield return MonoBehaviourObject.StartCoroutine (base.ExecuteIntermediateProcess ());
	}

	public override IEnumerator ExecutePostProcess ()
	{
		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".postProcess(): start.");

		// 次ページのフッターを表示する.
		Casual.Advertisements.AdManager.Instance.EnableAd (Casual.Advertisements.AdManager.AdType.Footer);

		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".postProcess(): end.");
		yield return null;
	}
}
