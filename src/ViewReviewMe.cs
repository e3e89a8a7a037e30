/*
 * Init shows exactly one of two views: firstView when isFirstView is true, and secondTimeView
 * otherwise.
 */
using UnityEngine;

public class ViewReviewMe : SingletonBehaviour<ViewReviewMe> {

	public GameObject firstView;
	public GameObject secondTimeView;

	public void Init(bool isFirstView){
		firstView.SetActive (isFirstView);
		secondTimeView.SetActive (!isFirstView);
	}
}
