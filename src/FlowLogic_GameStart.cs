/*
 * Chooses the first screen at game start from saved exit state, but only when no screen has been
 * set yet. Checks run in priority order: a saved normal-ending exit, an exit from ending select,
 * the isIllegalExitFromGetBuddha flag, the training or sculpture phase, a later cycle that replays
 * the story, and finally a fresh start. A fresh start resets and saves all user data and shows the
 * Logo. ExecutePostProcess initialises the game center manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;

// ゲームスタートのみ利用

public class FlowLogic_GameStart : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_GameStart(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		// A non-empty NextScreenId means the destination is already decided, so the saved state is
		// ignored; NextScreenId must not be null here.
		if(NextScreenId.Length > 0){
			yield return null;
		}else{
			
			// pattern1 ex, begin, ex, ex, ex
			// pattern2 orn, begin, orn, ex, ex
			// pattern3 train, tra, ex, ex, ex
			// pattern4 train, scu, ex, ex, ex


			string exitStateLog = "UserData.lastExitFromNormalEnding:" + UserData.lastExitFromNormalEnding
														+ ", UserData.isExitFromEndingSelect:" + UserData.isExitFromEndingSelect 
														+ ", UserData.isIllegalExitFromGetBuddha:" + UserData.isIllegalExitFromGetBuddha
														+ ", UserData.IsOpeningAlreadyShowed:" + UserData.IsOpeningAlreadyShowed 
														+ ", UserData.IsTrainingFase:" + UserData.IsTrainingFase
														+ ", UserData.TransmigrationCount:" + UserData.TransmigrationCount; 
										
			Debug.Log(exitStateLog);

			if (UserData.lastExitFromNormalEnding != -1) {
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
				// lastExitFromNormalEnding holds the ENDING minor ID to replay, and -1 means there
				// is none.
				UserData.NowStoryMinorID = UserData.lastExitFromNormalEnding;
				NextScreenId = "Story";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
			} else if (UserData.isExitFromEndingSelect) {
				NextScreenId = "EndingSelect";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
			} else if (UserData.isIllegalExitFromGetBuddha) {
                NextScreenId = "Story";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterRankUp;
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
                // Replays the even STORY minor for the current rank, the same one the RankUp case
                // in FlowLogic_ToStory uses; rank 3 gives minor 6. The flag is cleared and saved
                // so this resume happens once.
                UserData.NowStoryMinorID = UserData.NowRank * 2;
				UserData.isIllegalExitFromGetBuddha = false;
				SingletonBehaviour<SaveDataManager>.Instance.SaveIsIllegalExitFromGetBuddha(UserData.isIllegalExitFromGetBuddha);
			} else if (UserData.IsOpeningAlreadyShowed){ // pattern2, 3 and 4
				if(UserData.IsTrainingFase){ // pattern3
					NextScreenId = "Training";
					MainGameManager.NowGameState = MainGameManager.GameState.Training;
				}else{ // pattern4
					NextScreenId = "Sculpture";
					MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
				}
				AdManager.Instance.EnableAd(AdManager.AdType.Footer);
			} else if(UserData.TransmigrationCount > 0){ // Pattern1
				NextScreenId = "Story";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
                UserData.NowStoryMinorID = 1;
            }else{ // pattern0
				NextScreenId = "Logo";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				UserData.Init();
				UserData.SaveAllUserData();
			}
		}
		yield return null;
	}

	public override IEnumerator ExecutePostProcess(){
		MyGameCenterManager.Instance.Init();
		yield return null;
	}
	#endregion
}
