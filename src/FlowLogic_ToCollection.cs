/*
 * Before moving to the collection screen, saves the virtue count and positions currently on the
 * field and hides the footer ad. Post-processing only logs
 * SculptureManager.isImmediatelyAfterBuddhaMade, a flag FlowLogic_FromStory sets when the true
 * ending leads to the collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;

public class FlowLogic_ToCollection : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_ToCollection(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		Debug.Log("<color=#cc8888ff>FlowBaseLogic</color>.preProcess(): start.") ;
		
		SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
		SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtuePositions(UserData.NowVirtuePositionsOnField);

		AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		Debug.Log("<color=#cc8888ff>FlowBaseLogic</color>.preProcess(): end.") ;
		yield return null;
	}

	public override IEnumerator ExecutePostProcess(){
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.") ;
		
		Debug.Log("SculptureManager.isImmediatelyAfterBuddhaMade:" + SculptureManager.isImmediatelyAfterBuddhaMade);
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.") ;
		yield return null;
	}
	#endregion
}
