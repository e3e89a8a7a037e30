/*
 * Prepares the story IDs before the story screen opens, with the footer ad always hidden.
 * nowEndingID 4 queues ENDING minor 4. nowEndingID 3 starts a new cycle on the special route by
 * clearing ending flags, counting the last statue, re-initialising and saving everything.
 * Otherwise DefaultProcess maps the current game state to the next state and story IDs, which
 * FlowLogic_FromStory later reads to choose the following screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;


public class FlowLogic_ToStory : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_ToStory(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePreProcess(): start.") ;
		Debug.Log("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState);
		Debug.Log("UserData.nowEndingID:" + UserData.nowEndingID);
		
		
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);

		if(UserData.nowEndingID == 4){ //本当のエンディング確認画面
			NextScreenId = "Story";
			UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
			UserData.NowStoryMinorID = 4;
		}else if(UserData.nowEndingID == 3){ //喋らないエンディングと S_E_C_R_E_T ルートスタート
			NextScreenId = "Story";
			UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OPENING;
			UserData.NowStoryMinorID = 1;
			UserData.isSpecialBuddhaGetRouteShowed = true;
			for(int i=0; i<UserData.ENDING_KIND_NUM; i++){
				UserData.isEndingShowed[i] = false;
			}
			UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
			UserData.lastGetStatueMaterialID = 0;
			UserData.InitForAfterEnding();
			UserData.SaveAllUserData();
		}else{
			DefaultProcess();
		}


		Debug.Log("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState);
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePreProcess(): end.") ;
		yield return null;
	}
	#endregion

	#region private method
	/// <summary>
	/// Training and RankUp use rank-based minor IDs, odd after training and even after rank up, so
	/// rank 1 gives 3 and 2. Sculpture and DetailView change only the major ID and keep the minor
	/// already set. States not listed change nothing.
	/// </summary>
	private void DefaultProcess(){
		switch(MainGameManager.NowGameState){
			case MainGameManager.GameState.Training:
				MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterTraining;
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
				UserData.NowStoryMinorID = UserData.NowRank * 2 + 1;
				break;
			case MainGameManager.GameState.Sculpture:
				MainGameManager.NowGameState = MainGameManager.GameState.BuddhaStory;
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
				break;
			case MainGameManager.GameState.RankUp:
				MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterRankUp;
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.STORY;
				UserData.NowStoryMinorID = UserData.NowRank * 2;
				// Clears isIllegalExitFromGetBuddha, which FlowLogic_GameStart checks at launch to
				// replay this same story.
				UserData.isIllegalExitFromGetBuddha = false;
				SingletonBehaviour<SaveDataManager>.Instance.SaveIsIllegalExitFromGetBuddha(UserData.isIllegalExitFromGetBuddha);
				break;
			case MainGameManager.GameState.DetailView:
				MainGameManager.NowGameState = MainGameManager.GameState.Memory;
				UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
				break;
			case MainGameManager.GameState.Start:
				UserData.NowStoryMinorID = 1;
				break;
		}
	}
	#endregion
}
