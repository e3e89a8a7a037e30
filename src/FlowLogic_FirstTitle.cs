/*
 * After reaching the top screen, opens the ReviewModeInfo popup when DebugManager is in review
 * mode, then runs the base post-process.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;
using Dortefen;

/// <summary>
/// トップ画面に遷移した際のフロー処理.
/// </summary>
public class FlowLogic_FirstTitle : Dortefen.PageFlow.FlowBaseLogic {

	/// <summary>
	/// 後処理
	/// </summary>
	public override IEnumerator ExecutePostProcess ()	
	{
		if (SingletonBehaviour<DebugManager>.Instance.IsReviewMode ()) {
			PopupManager.CreatePopup ("ReviewModeInfo", true);
		}

		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());

	}
}
