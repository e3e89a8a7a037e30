/*
 * delayWakeUp must be started with StartCoroutine; after delayTime seconds it activates this
 * GameObject.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// DelayActiveBase.wakeUpから、delayTime秒後にこのオブジェクトを有効化する.
/// </summary>
public class DelayActive : MonoBehaviour {

	public float delayTime;

	public IEnumerator delayWakeUp(){
		yield return new WaitForSeconds(delayTime);

		gameObject.SetActive(true);
	}
}
