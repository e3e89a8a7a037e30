using UnityEngine;

/// <summary>
/// Background line effect that shakes endlessly around its starting offset.
/// </summary>
public class IntensiveLineController : MonoBehaviour {
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
		// 初期位置にセット
		this.transform.localPosition = new Vector3(-10,-10);
		// Loops without end in local space, so it moves with its parent.
		iTween.ShakePosition(this.gameObject, iTween.Hash("x", 20, "y", 20, "loopType", iTween.LoopType.loop, "islocal", true));
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
