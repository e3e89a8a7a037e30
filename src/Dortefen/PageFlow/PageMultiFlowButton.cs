/*
 * On click, creates the flow logic class named by the TextAsset's name, hands it nextScreenId, and
 * asks PageFlowManager for a Normal flow; with no asset set, Flow receives null and only logs.
 */
using System;
using UnityEngine;

namespace Dortefen.PageFlow {
	public class PageMultiFlowButton : MonoBehaviour {
		public TextAsset flowLogic;
		public string nextScreenId = string.Empty;
		public PageFlowConst.PageFlowFadePattern fadePattern;

		public void CallOnClick(){
			AbstractFlowLogic logic = null;
			if(flowLogic != null) {
				logic = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(flowLogic.name));
				logic.NextScreenId = nextScreenId;
			}
			PageFlowManager.Instance.Flow(logic, fadePattern, PageFlowConst.PageFlowPattern.Normal);
		}
	}
}
