/*
 * Looks up the scene's shared camera, transition and screen-parent GameObjects by exact name and
 * caches each one in a static field. Each getter calls GameObject.Find only while its field is
 * null. A destroyed Unity object compares equal to null, so after a scene change the next call
 * searches again. If no active object has the name, Find returns null, the getter passes that null
 * on, and the next call retries.
 */
using UnityEngine;

namespace Casual {
	public static class GameObjectManager {
		private static GameObject transitionObj;
		private static GameObject gameCameraObj;
		private static GameObject mainCameraObj;
		private static GameObject uiScreenParentObj;
		private static GameObject bgScreenParentObj;
		private static GameObject mainScreenParentObj;
		private static GameObject uiPopupParentObj;

		public static GameObject GetTransitionObj(){
			if(transitionObj == null) {
				// GameObject.Find sees only active objects, so the first call must happen while
				// the named object is active in the scene.
				transitionObj = GameObject.Find("TransitionObj");
			}
			return transitionObj;
		}
		
		public static GameObject GetGameCameraObj(){
			if(gameCameraObj == null) {
				gameCameraObj = GameObject.Find("GameCamera");
			}
			return gameCameraObj;
		}

		public static GameObject GetMainCameraObj(){
			if(mainCameraObj == null) {
				mainCameraObj = GameObject.Find("Main Camera");
			}
			return mainCameraObj;
		}		

		public static GameObject GetUiScreenParentObj(){
			if(uiScreenParentObj == null) {
				uiScreenParentObj = GameObject.Find("UIScreenParent");
			}
			return uiScreenParentObj;
		}

		public static GameObject GetBgScreenParentObj(){
			if(bgScreenParentObj == null) {
				bgScreenParentObj = GameObject.Find("BGScreenParent");
			}
			return bgScreenParentObj;
		}

		public static GameObject GetMainScreenParentObj(){
			if(mainScreenParentObj == null) {
				mainScreenParentObj = GameObject.Find("MainScreenParent");
			}
			return mainScreenParentObj;
		}

		public static GameObject GetUiPopupParentObj(){
			if(uiPopupParentObj == null) {
				uiPopupParentObj = GameObject.Find("UIPopupParent");
			}
			return uiPopupParentObj;
		}
	}
}
