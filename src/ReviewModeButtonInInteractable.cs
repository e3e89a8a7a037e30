/*
 * On start in review mode, makes the Button on the same object non-interactable; RequireComponent
 * ensures GetComponent finds that Button.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// レビューモード時にはボタンを押せないようにする機能を加える
/// MEMO : 評価用スクリーンショット作成用
/// </summary>


[RequireComponent(typeof(Button))]
public class ReviewModeButtonInInteractable : MonoBehaviour {
	private void Start () {
		if(SingletonBehaviour<DebugManager>.Instance.IsReviewMode()){
			this.GetComponent<Button>().interactable = false;
		}
	}
}
