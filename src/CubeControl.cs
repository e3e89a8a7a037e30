using UnityEngine;

public class CubeControl : MonoBehaviour {
    [SerializeField]    // このロジック内であればprivateでも参照できる変数をInspectorからいじれるようにする
    private Transform objTransform;
	
	// Update is called once per frame
	void Update () {
        // Turns 2 degrees per axis each frame, so 60 fps gives 120 degrees per second.
        objTransform.Rotate(2f, 2f, 2f);
    }
}
