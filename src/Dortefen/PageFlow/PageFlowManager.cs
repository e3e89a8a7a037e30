/*
 * Runs one screen transition at a time on this MonoBehaviour. Flow takes the IsPageFlowExecute
 * lock and starts a coroutine that runs the logic's three steps in order, shows the transition
 * object around the middle step unless the fade pattern is None, and then frees the lock.
 * TransitionReleace frees a lock taken elsewhere after a delay, but only while no flow is running.
 */
using System.Collections;
using UnityEngine;
using Casual;

namespace Dortefen.PageFlow {
	public class PageFlowManager : MonoBehaviour {
		private static PageFlowManager instance;

		public static PageFlowManager Instance {
			get {
				if(instance == null) {
					// Looked up in the scene on first use and cached; if none exists the result is
					// null and the search repeats on the next call.
					instance = (PageFlowManager)FindObjectOfType(typeof(PageFlowManager));
				}
				return instance;
			}
		}

		// The transition lock: held by a running flow and by Button_Base.CheckTransition.
		public bool IsPageFlowExecute { get; set; }

		/// <summary>
		/// Tells a running flow apart from a lock taken by other code, so that Release never clears
		/// a flow's lock in the middle of it.
		/// </summary>
		private bool isFlowRunning;

		// Gives the lock back once the time has passed (at the earliest the next frame); a running
		// flow keeps it until it ends.
		public void TransitionReleace(float time){
			StartCoroutine(Release(time));
		}

		private IEnumerator Release(float time){
			yield return new WaitForSeconds(time);
			if(!isFlowRunning) {
				IsPageFlowExecute = false;
			}
		}

		public void Flow(AbstractFlowLogic flowLogic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern){
			if(flowLogic == null) {
				Debug.Log("PageFlowManager.Flow: no flow logic");
				return;
			}
			// A call made while the lock is held is dropped, not queued.
			if(IsPageFlowExecute) {
				Debug.Log("PageFlowManager.Flow: a transition is running");
				return;
			}
			IsPageFlowExecute = true;
			isFlowRunning = true;
			StartCoroutine(FlowCoroutine(flowLogic, fadePattern, flowPattern));
		}

		private IEnumerator FlowCoroutine(AbstractFlowLogic flowLogic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern){
			flowLogic.MonoBehaviourObject = this;
			flowLogic.FlowPattern = flowPattern;
			// Each step runs to its end before the transition object is shown or the next step
			// starts.
			yield return StartCoroutine(flowLogic.ExecutePreProcess());
			SetTransitionVisible(fadePattern, true);
			yield return StartCoroutine(flowLogic.ExecuteIntermediateProcess());
			SetTransitionVisible(fadePattern, false);
			yield return StartCoroutine(flowLogic.ExecutePostProcess());
			isFlowRunning = false;
			IsPageFlowExecute = false;
		}

		private void SetTransitionVisible(PageFlowConst.PageFlowFadePattern fadePattern, bool visible){
			GameObject transitionObj = GameObjectManager.GetTransitionObj();
			// With fade None or no transition object found, nothing is shown or hidden.
			if(fadePattern != PageFlowConst.PageFlowFadePattern.None && transitionObj != null) {
				transitionObj.SetActive(visible);
			}
		}
	}
}
