/*
 * Deactivates its GameObject delayTime seconds after each activation; the flag blocks a second
 * timer until OnDisable clears it.
 */
using UnityEngine;
using System.Collections;

public class DelayInActive : MonoBehaviour {

	public float delayTime;
	private bool enabledFlg = false;

	//オブジェクトがアクティブになるたびにコルーチン起動
	void OnEnable () {
		if (enabledFlg == false) {
			StartCoroutine (delayInactive ());
			enabledFlg = true;
		}
	}

	//コルーチン
	public IEnumerator delayInactive(){
		yield return new WaitForSeconds(delayTime);

		gameObject.SetActive(false);
	}

	void OnDisable() {
		enabledFlg = false;
	}
}
