/*
 * Hides the footer ad before moving to Training, Collection or Status and shows it again
 * afterwards, leaving the footer alone for any other next screen.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;

public class FlowLogic_Common : FlowBaseLogic {

	public override IEnumerator ExecutePreProcess ()
	{
		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".preProcess(): start.");

		// 修行、配置、達成度の場合は、フッターを非表示にして置く.
		if (NextScreenId == "Training" ||  NextScreenId == "Collection"  ||  NextScreenId == "Status") {
			Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Footer);
		}

		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".preProcess(): end.");
		yield return null;
	}

	public override IEnumerator ExecutePostProcess ()
	{
		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".postProcess(): start.");


		// 元のページに戻る場合、フッターを表示する.
		if (NextScreenId == "Training" ||  NextScreenId == "Collection"  ||  NextScreenId == "Status") {
			// Checks the same three screens as the pre-process, so the footer comes back for the
			// same targets it was hidden for.
			Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
		}

		Debug.Log("<color=#666666ff>"+"FlowBaseLogic"+"</color>"+".postProcess(): end.");
		yield return null;
	}
}
