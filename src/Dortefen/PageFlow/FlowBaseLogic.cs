using System.Collections;
using UnityEngine;
using Casual;

namespace Dortefen.PageFlow {
	public class FlowBaseLogic : AbstractFlowLogic {

		public override IEnumerator ExecutePreProcess(){
			yield return null;
		}

		// Swaps the screen: clears the three screen roots (unless the screen behind is kept) and
		// puts "Screen/UI/UI_" + NextScreenId under the UI screen root.
		public override IEnumerator ExecuteIntermediateProcess(){
			if(FlowPattern != PageFlowConst.PageFlowPattern.BackScreenDontDestroy) {
				DestroyChildren(GameObjectManager.GetUiScreenParentObj());
				DestroyChildren(GameObjectManager.GetBgScreenParentObj());
				DestroyChildren(GameObjectManager.GetMainScreenParentObj());
			}
			GameObject prefab = (GameObject)Resources.Load("Screen/UI/UI_" + NextScreenId);
			if(prefab != null) {
				InstantiateManager.Instantiate(GameObjectManager.GetUiScreenParentObj(), prefab);
				Debug.Log("PageFlow: " + prefab.name + " under UIScreenParent");
			}
			yield return null;
		}

		public override IEnumerator ExecutePostProcess(){
			yield return null;
		}

		private static void DestroyChildren(GameObject parent){
			foreach(Transform child in parent.transform) {
				Object.Destroy(child.gameObject);
			}
		}
	}
}
