/*
 * Base for one screen transition. PageFlowManager fills in MonoBehaviourObject and FlowPattern,
 * then runs the pre, intermediate and post steps in that order as coroutines, waiting for each;
 * NextScreenId and the visibility properties configure the subclass.
 */
using System.Collections;
using UnityEngine;

namespace Dortefen.PageFlow {
	public abstract class AbstractFlowLogic {
		public string NextScreenId { get; set; } = string.Empty;
		public bool IsVisibleCommonHeader { get; set; }
		public bool IsVisibleCommonMenu { get; set; }
		public GameObject ButtonObject { get; set; }
		// The MonoBehaviour the steps run their coroutines on; set by PageFlowManager.Flow.
		public MonoBehaviour MonoBehaviourObject { get; set; }
		internal PageFlowConst.PageFlowPattern FlowPattern { get; set; }

		public abstract IEnumerator ExecutePreProcess();
		public abstract IEnumerator ExecuteIntermediateProcess();
		public abstract IEnumerator ExecutePostProcess();
	}
}
