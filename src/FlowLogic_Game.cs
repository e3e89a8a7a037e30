/*
 * Flow logic for entering game screens: before entry it hides the footer ad when the target is
 * DetailView or Story. Its intermediate step runs the base class version as a coroutine and waits
 * for it to finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;

public class FlowLogic_Game : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_Game(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): start.") ;
        if (NextScreenId == "DetailView" || NextScreenId == "Story")
        {
            AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		}
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): end.") ;
		yield return null;
	}
	#endregion


	#region 入場時共通中間シーン
	public override IEnumerator ExecuteIntermediateProcess(){
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}
	#endregion
}
