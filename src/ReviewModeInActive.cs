/*
 * On start, deactivates its own GameObject in review mode and leaves it untouched otherwise.
 */
using UnityEngine;


/// <summary>
/// レビューモード時にはInActiveにする機能を加える
/// MEMO : 評価用スクリーンショット作成用
/// </summary>


public class ReviewModeInActive : MonoBehaviour {
	private void Start () {
		if(SingletonBehaviour<DebugManager>.Instance.IsReviewMode()){
			this.gameObject.SetActive(false);
		}
	}
}
