/*
 * On start, makes its GameObject active in review mode and inactive otherwise.
 */
using UnityEngine;


/// <summary>
/// レビューモード時のみ表示させる機能を加える
/// </summary>


public class ReviewModeActive : MonoBehaviour {
	private void Start () {
		this.gameObject.SetActive(SingletonBehaviour<DebugManager>.Instance.IsReviewMode());
	}
	
	private void Update () {
		
	}
}
