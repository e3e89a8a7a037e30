/*
 * Review prompt buttons: after the CheckTransition guard, one disables future prompts and the
 * other opens the review page, and both then close the popup with Close(false).
 */
using UnityEngine;

public class Button_ReviewMe : Button_PopupCloseAnimation
{
	public void ReviewDisable()
	{
		if(!CheckTransition()) return;
		
		SingletonBehaviour<ReviewMeManager>.Instance.DisableReviewMe();
		
		Close(false);
	}
	
	public void ReviewUrl()
	{
		if(!CheckTransition()) return;
		
		SingletonBehaviour<ReviewMeManager>.Instance.OpenReviewPage();
		
		Close(false);
	}
}
