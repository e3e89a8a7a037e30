/*
 * Destroys its GameObject delayTime seconds after the component first starts.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour {

	public float delayTime;
	
	//生成されたときに遅延破棄を予約
	void Start () {

		Destroy(this.gameObject,delayTime);
		
	}
	
}
