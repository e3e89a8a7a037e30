using UnityEngine;

namespace Dortefen.PageFlow {
	public static class InstantiateManager {
		// The copy keeps the prefab's name (no "(Clone)"), local position and scale under parent.
		public static GameObject Instantiate(GameObject parent, GameObject prefab){
			GameObject obj = Object.Instantiate(prefab);
			obj.name = prefab.name;
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = prefab.transform.localPosition;
			obj.transform.localScale = prefab.transform.localScale;
			return obj;
		}
	}
}
