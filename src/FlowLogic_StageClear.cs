/*
 * Sets up the story shown after a stage clear by branching on the saved nowEndingID, and after the
 * transition clears the field virtue count. IDs 3 and 4 route to fixed ending stories. Any other
 * value, including -1, ends the training phase and queues the current rank's post-training story.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;


public class FlowLogic_StageClear : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_StageClear(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): start.") ;
		Debug.Log("nowEndingID:" + UserData.nowEndingID);
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		
		switch(UserData.nowEndingID){
			case 3: //本当のエンディング確認画面
				NextScreenId = "Story";
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
				UserData.NowStoryMinorID = 3;
				break;
			case 4: //喋らないエンディング&簡易エンディング
				NextScreenId = "Story";
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
				UserData.NowStoryMinorID = 13;
				break;
			default:
				UserData.IsTrainingFase = false;
				UserData.isMovieRewardGot [UserData.NowRank] = false;
				SingletonBehaviour<SaveDataManager>.Instance.SaveIsMovieRewardGot (UserData.isMovieRewardGot);
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
				// Post-training stories use odd minor IDs: rank 2 gives minor 5, matching the
				// Training case in FlowLogic_ToStory. The movie reward, stamina and sculpt count
				// are reset alongside.
				UserData.NowStoryMinorID = UserData.NowRank * 2 + 1;
				UserData.NowStamina = UserData.MaxStamina;
				SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
				UserData.NowSculpCount = 0;
				SingletonBehaviour<SaveDataManager>.Instance.SaveNowSculpCount(UserData.NowSculpCount);
				break;
		}

		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): end.") ;
		yield return null;
	}

	public override IEnumerator ExecutePostProcess(){
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.") ;
		// -1 is saved as the field virtue count. The footer ad returns only when the next screen
		// is Sculpture, because pre-processing hid it for every branch.
		UserData.NowVirtueQuantityOnField = -1;
		SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
		if(NextScreenId == "Sculpture"){
			AdManager.Instance.EnableAd(AdManager.AdType.Footer);
		}
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.") ;
		yield return null;
	}
	#endregion


	#region 入場時共通中間シーン

	public override IEnumerator ExecuteIntermediateProcess(){
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}
	#endregion
}
