using UnityEngine;

public class IsDebugActiveObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides this object at start unless debug mode is on. Because it is then inactive, it
		// never re-enables itself later.
		this.gameObject.SetActive (SingletonBehaviour<DebugManager>.Instance.IsDebugMode ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
