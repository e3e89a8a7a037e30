/*
 * Shares a screenshot with a text message through SocialConnectorAndroid. Each public Open method
 * is skipped while an interstitial ad is active; otherwise it logs an analytics event tagged with
 * the current UI name, deletes any old image, sets or clears the message and starts a coroutine.
 * The coroutine shows a logo overlay, captures the screen to image.png, waits for the file,
 * shares, and removes the overlay. It then either reveals the status popup's big hide button or
 * grants the share reward directly. HideBigHideButton is the later step that hides that button and
 * grants the reward.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Button_Share : MonoBehaviour {

	/// <summary>
	/// Static message read by the share coroutines; every Open call resets it to empty before
	/// choosing text, so a screen with no matching case shares no extra text.
	/// </summary>
	public static string shareMessage = string.Empty;

	/// <summary>
	/// Full path under persistentDataPath where the captured screenshot is expected to appear.
	/// </summary>
	string imagePath {get{return Application.persistentDataPath + "/image.png";}}
	
	void Awake ()
	{
		
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void OpenTwitter()
	{
		if(Casual.Advertisements.AdfurikunUtility.isInterSticialActive)return;
		
		Debug.Log("OpenTwitter");
		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("Twitter", CommonUtil.nowUIName, "Share");
		
		ApplyMessageTextFromUIName();
		// Deleting the old image first makes the File.Exists wait detect the new capture rather
		// than a leftover file.
		File.Delete(imagePath);
		
		StartCoroutine("WaitSSForTwitter");
	}
	
	public void OpenFacebook()
	{
		if(Casual.Advertisements.AdfurikunUtility.isInterSticialActive)return;

		Debug.Log("OpenFacebook");
		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("Facebook", CommonUtil.nowUIName, "Share");
		
		File.Delete(imagePath);
		// This target shares no message text, unlike the other two.
		shareMessage = string.Empty;

		StartCoroutine("WaitSSForFacebook");
	}
	
	public void OpenLine(string nowSceneName)
	{
		if(Casual.Advertisements.AdfurikunUtility.isInterSticialActive)return;
		
		Debug.Log("OpenLine");
		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("LINE", CommonUtil.nowUIName, "Share");
		
		File.Delete(imagePath);
		ApplyMessageTextFromUIName();

		StartCoroutine("WaitSSForLine");
	}
	
	IEnumerator WaitSSForTwitter()
	{
		SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();
		
        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1.0f);
		
        // Trace: after the first one-second wait, breakCount goes 9, 8, ..., 1 with a wait each
        // time and breaks at 0. That is at most about ten seconds in all, after which sharing
        // proceeds whether or not the file exists.
        int breakCount = 10;
        while (!File.Exists(imagePath))
        {
            breakCount--;
            if (breakCount <= 0)
                break;

            yield return new WaitForSeconds(1.0f);
        }

        SocialConnectorAndroid.Share(shareMessage, "[iOS] https://app.example/ios\n[Android] https://app.example/android\n[公式] http://app.example/", imagePath);
		
		SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();
		
		// With the status popup open, the reward waits for HideBigHideButton; otherwise it is
		// granted at once.
		if (StatusPopup.Instance != null)
		{
			StatusPopup.Instance.bigHideButtonObj.SetActive(true);
		}
		else
		{
			StatusInfoController.Instance.GetShareReward();
		}
	}
	
	IEnumerator WaitSSForFacebook()
    {
		SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();
		
        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1.0f);
		
        // Same bounded wait as WaitSSForTwitter: about ten seconds at most.
        int breakCount = 10;
        while (!File.Exists(imagePath))
        {
            breakCount--;
            if (breakCount <= 0)
                break;

            yield return new WaitForSeconds(1.0f);
        }
		
        SocialConnectorAndroid.Share(shareMessage, "[iOS] https://app.example/ios\n[Android] https://app.example/android\n[公式] http://app.example/", imagePath);
		
		SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();
		
		if (StatusPopup.Instance != null)
		{
			StatusPopup.Instance.bigHideButtonObj.SetActive(true);
		}
		else
		{
			StatusInfoController.Instance.GetShareReward();
		}
	}
	
    IEnumerator WaitSSForLine()
    {
		SingletonBehaviour<CommonUtil>.Instance.ShowBoseLogo();

        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1.0f);

        int breakCount = 10;
        while (!File.Exists(imagePath))
        {
            breakCount--;
            if (breakCount <= 0)
                break;

            yield return new WaitForSeconds(1.0f);
        }

        SocialConnectorAndroid.Share(shareMessage, "[iOS] https://app.example/ios\n[Android] https://app.example/android\n[公式] http://app.example/", imagePath);
		
		SingletonBehaviour<CommonUtil>.Instance.DestroyBoseLogo();
		
		if (StatusPopup.Instance != null)
		{
			StatusPopup.Instance.bigHideButtonObj.SetActive(true);
		}
		else
		{
			StatusInfoController.Instance.GetShareReward();
		}
    }
	
	/// <summary>
	/// Picks the share text by comparing the current UI name with CommonUtil.UINames entries. The
	/// detail view uses the selected statue's name, the oracle popup the last fortune name, and the
	/// status screen the current rank name, each followed by the same fixed suffix. Unmatched names
	/// leave the message empty.
	/// </summary>
	void ApplyMessageTextFromUIName()
	{
		shareMessage = string.Empty;
		
		// The Story UI name is resolved to a more specific screen. If both managers exist, the
		// sculpture screen wins because its check runs second. This rewrites the global
		// nowUIName.
		if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Story])
		{
			if (TrainingManager.Instance != null)
				CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.Training];
			if (SculptureManager.Instance != null)
				CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.Sculpture];
		}
		
		if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Training])
		{
			shareMessage = "徳積みなう。 #出家なう。 \n";
		}
		else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Sculpture])
		{
			shareMessage = "仏像なう。 #出家なう。 \n";
		}
		else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.GetNewBuddha])
		{
			shareMessage = "完成なう。 #出家なう。 \n";
		}
		else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.DetailView])
		{
			shareMessage = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(DetailViewManager.nowStatueID).name + "なう。 #出家なう。 \n";
		}
		else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.OraclePopup])
		{
			shareMessage = OracleController.lastFortuneName + "なう。 #出家なう。 \n";
		}
		else if (CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Status])
		{
			shareMessage = SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).rankName + "なう。 #出家なう。 \n";
		}
		
		Debug.Log("nowUIName:" + CommonUtil.nowUIName + "shareMessage:" + shareMessage);
	}
	
	/// <summary>
    /// シェアボーナス受け取り
    /// </summary>
	public void HideBigHideButton()
	{
		// Relies on StatusPopup.Instance existing, as it does when a share coroutine activated
		// this button.
		StatusPopup.Instance.bigHideButtonObj.SetActive(false);
		StatusInfoController.Instance.GetShareReward();
	}
}
