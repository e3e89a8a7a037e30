/*
 * Chooses the screen that follows a finished story and updates saved progress. ExecutePreProcess
 * first records the story as seen in the flag array for its major category. It then tests specific
 * major/minor ID pairs, each of which sets NextScreenId, the footer ad and progress fields;
 * unmatched ENDING stories go through JudgeTrueEnding and everything else goes through
 * DefaultProcess, which branches on MainGameManager.NowGameState. ExecutePostProcess may restart
 * the training tutorial. State is shared through static UserData and manager singletons, so the
 * order of assignments and saves matters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Casual.Advertisements;

using Dortefen.PageFlow;


public class FlowLogic_FromStory : FlowBaseLogic
{
	#region コンストラクタ
	public FlowLogic_FromStory(){

	}
	#endregion

	#region 入場前
	/// <summary>
	/// 入場前処理
	/// </summary>
    public override IEnumerator ExecutePreProcess(){
		Debug.Log("<color=#cc8888ff>FlowLogic_FromStory</color>.preProcess(): start.") ;
        Debug.Log("UserData.NowStoryMajorID:" + (StoryData.STORY_MAJOR_ID)UserData.NowStoryMajorID);
       
        
		// A negative minor ID skips this bookkeeping; otherwise the minor ID indexes the seen-flag
		// array of its major category, and major IDs other than these four record nothing.
		if(UserData.NowStoryMinorID>= 0){
			switch(UserData.NowStoryMajorID){
				case (int)StoryData.STORY_MAJOR_ID.STORY:
					UserData.isStoryShowed[UserData.NowStoryMinorID] = true;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsStoryShowed(UserData.isStoryShowed);
					break;
				case (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY:
					UserData.isBuddhaStoryShowed[UserData.NowStoryMinorID] = true;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaStoryShowed(UserData.isBuddhaStoryShowed);
					break;
				case (int)StoryData.STORY_MAJOR_ID.ENDING:
					UserData.isEndingStoryShowed[UserData.NowStoryMinorID] = true;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingStoryShowed(UserData.isEndingStoryShowed);
					break;
				case (int)StoryData.STORY_MAJOR_ID.OTHER:
					UserData.isOtherStoryShowed[UserData.NowStoryMinorID] = true;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsOtherStoryShowed(UserData.isOtherStoryShowed);
					break;
			}
		}
		// The specific major/minor pairs are tested before the generic ENDING branch, so ENDING
		// minors 3 and 4 never reach JudgeTrueEnding; reordering the branches would change their
		// path.
		if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.STORY 
			&& UserData.NowStoryMinorID == 12){ //エンディング選択画面へ
			NextScreenId = "EndingSelect";
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		}else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING 
				&& UserData.NowStoryMinorID == 4){ 
			// ENDING minor 4 starts a new cycle: the special-route flag and every ending-seen flag
			// are cleared, and one wood statue of lastGetStatueID is counted. SaveAllUserData runs
			// last so these changes are written together with InitForAfterEnding's.
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
			UserData.isSpecialBuddhaGetRouteShowed = false;
			for(int i=0; i<UserData.ENDING_KIND_NUM; i++){
				UserData.isEndingShowed[i] = false;
			}
			UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
			UserData.lastGetStatueMaterialID = 0;
			UserData.InitForAfterEnding();
			UserData.SaveAllUserData();
			SoundManager.Instance.StopBGM();
			NextScreenId = "Logo";
		}else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER 
				&& UserData.NowStoryMinorID == 1){ 
			// OTHER minor 1 marks the ending chosen on the select screen as seen and sets
			// lastExitFromNormalEnding to -1, so FlowLogic_GameStart no longer resumes that ending
			// at launch; play restarts at OPENING minor 1.
			UserData.isEndingShowed[EndingSelectManager.nowSelectingEndingID] = true;
			UserData.lastExitFromNormalEnding = -1;
			SingletonBehaviour<SaveDataManager>.Instance.SaveLastExitFromNormalEnding(UserData.lastExitFromNormalEnding);
			NextScreenId = "Story";
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
			UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OPENING;
			UserData.NowStoryMinorID = 1;
			UserData.InitForAfterEnding();
			UserData.SaveAllUserData();
		}else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER 
				&& UserData.NowStoryMinorID == 2){
			UserData.isEndingShowed[EndingSelectManager.nowSelectingEndingID] = true;
			SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingShowed(UserData.isEndingShowed);
			UserData.lastExitFromNormalEnding = -1;
			SingletonBehaviour<SaveDataManager>.Instance.SaveLastExitFromNormalEnding(UserData.lastExitFromNormalEnding);
			// Clearing isExitFromEndingSelect likewise stops FlowLogic_GameStart from reopening
			// the ending select screen at launch.
			UserData.isExitFromEndingSelect = false;
			SingletonBehaviour<SaveDataManager>.Instance.SaveIsExitFromEndingSelect(UserData.isExitFromEndingSelect);
			NextScreenId = "Training";
			AdManager.Instance.EnableAd(AdManager.AdType.Footer);
		}else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING 
				&& UserData.NowStoryMinorID == 3){
			NextScreenId = "Collection";
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
			MainGameManager.NowGameState = MainGameManager.GameState.TrueEnding;
			SculptureManager.isImmediatelyAfterBuddhaMade = true;
			// Saving nowEndingID 3 makes FlowLogic_StageClear and FlowLogic_ToStory take their 3
			// branch, and makes ExecutePostProcess skip the tutorial check.
			UserData.nowEndingID = 3;
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowEndingID(UserData.nowEndingID);
		}else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING){
			// For other ENDING minors, nowEndingID is reset to -1 and saved before JudgeTrueEnding
			// runs. JudgeTrueEnding sets it to 3 or 4 only when all endings are cleared, and only
			// that case adds the TrueEnding state below.
			UserData.nowEndingID = -1;
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowEndingID(UserData.nowEndingID);
			JudgeTrueEnding();
			if(UserData.nowEndingID != -1){
				Debug.Log("FlowLogic_FromStory:25");
				NextScreenId = "Story";
				AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				MainGameManager.NowGameState = MainGameManager.GameState.TrueEnding;
			}
		}else{
			DefaultProcess();
		}
		IsVisibleCommonMenu = true;
		IsVisibleCommonHeader = true;
		Debug.Log("<color=#cc8888ff>FlowLogic_FromStory</color>.preProcess(): end.") ;
		yield return null;
	}

	public override IEnumerator ExecutePostProcess(){
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): start.") ;
		Debug.Log("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState) ;
		
			// 以下はチュートリアル　トレーニングの強化中にセーブされた場合、復帰時ここにくる
		if(UserData.nowEndingID != 3 
			&& UserData.nowEndingID != 4 
			&& UserData.IsTrainingFase == true
			&& UserData.IsTrainingTutorialAlreadyShowed == false)
		{
			// Creates virtueCreateMax virtue items, all with arguments (0, 0); a max of zero or
			// less creates none.
			SingletonBehaviour<TutorialManager>.Instance.StartTutorial(1);
			for (int i = 0; i < UserData.virtueCreateMax; i++) {
				SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObj (0, 0);
			}
		}

		Debug.Log("<color=#88ff88ff>MainGameManager.NowGameState:</color>" + MainGameManager.NowGameState) ;
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.ExecutePostProcess(): end.") ;
		yield return null;
	}
	#endregion

	#region private method

	/// <summary>
	/// NextScreenId is cleared first, so a game state not in the switch leaves it empty. Except
	/// during memory replays, virtue is zeroed, saved and its cure timer restarted. Until the
	/// opening has been shown the result is always Training; afterwards the game state picks the
	/// screen and advances to the next state.
	/// </summary>
	private void DefaultProcess(){
		Debug.Log("[DefaultProcess], NextScreenId:" + NextScreenId);
		
		
		NextScreenId = "";
		if(MainGameManager.NowGameState != MainGameManager.GameState.Memory){
			UserData.NowVirtueQuantity = 0;
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);
			SingletonBehaviour<TimeManager>.Instance.UpdateVirtueCureStartTime();
		}
		


		if(!UserData.IsOpeningAlreadyShowed){ //オープニングアニメーション
			NextScreenId = "Training";
			AdManager.Instance.EnableAd(AdManager.AdType.Footer);
			UserData.IsOpeningAlreadyShowed = true;
			SingletonBehaviour<SaveDataManager>.Instance.SaveIsOpeningAlreadyShowed(true);
		}else{
			switch(MainGameManager.NowGameState){
			case MainGameManager.GameState.StoryAfterTraining: //トレーニング終了時
					NextScreenId = "Sculpture";
					AdManager.Instance.EnableAd(AdManager.AdType.Footer);
					MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
					UserData.IsTrainingFase = false;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(false);
					// NowRank must be a valid index into isMovieRewardGot; here the reward flag is
					// reset and stamina refills to MaxStamina.
					UserData.isMovieRewardGot[UserData.NowRank] = false;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsMovieRewardGot(UserData.isMovieRewardGot);
					UserData.NowStamina = UserData.MaxStamina;
					SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
					break;
				case MainGameManager.GameState.BuddhaStory:
					NextScreenId = "RankUp";
					AdManager.Instance.DisableAd(AdManager.AdType.Footer);
					MainGameManager.NowGameState = MainGameManager.GameState.RankUp;
					break;
				case MainGameManager.GameState.StoryAfterRankUp:
					NextScreenId = "Training";
					AdManager.Instance.EnableAd(AdManager.AdType.Footer);
					MainGameManager.NowGameState = MainGameManager.GameState.Training;
					UserData.IsTrainingFase = true;
					SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(true);
					SingletonBehaviour<SaveDataManager>.Instance.SaveNowStage(UserData.NowStage); //おそらくローカル変数だけ変わっているので明示的に保存
					SingletonBehaviour<SaveDataManager>.Instance.SaveNowRank(UserData.NowRank);
					SingletonBehaviour<SaveDataManager>.Instance.SaveWoodBuddhaQuantity(UserData.WoodBuddhaQuantity);
					SingletonBehaviour<SaveDataManager>.Instance.SaveGoldBuddhaQuantity(UserData.GoldBuddhaQuantity);
					break;
				case MainGameManager.GameState.Memory: //詳細画面
					NextScreenId = "DetailView";
					AdManager.Instance.DisableAd(AdManager.AdType.Footer);
					if(UserData.IsTrainingFase){
						MainGameManager.NowGameState = MainGameManager.GameState.Training;
					}else{
						MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Always sends the player to an OTHER story and decides whether every ending is now seen,
	/// counting the ending just chosen as seen even if its flag is still false. For example, flags
	/// {false,true,true} with nowSelectingEndingID 0 count as all cleared, but the same flags with
	/// ID 1 do not. When all are cleared, stage and rank become 6 and RANK_MAX, nowEndingID becomes
	/// 3 or 4 by isSpecialBuddhaGetRouteShowed and is saved, and minor 2 follows; otherwise minor 1
	/// follows.
	/// </summary>
	private void JudgeTrueEnding(){
		Debug.Log("[JudgeTrueEnding]");
		
		NextScreenId = "Story";
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.OTHER;
		bool isAllEndingCleared = false;
		if(UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2]){
			isAllEndingCleared = true;
		}else if(!UserData.isEndingShowed[0] && EndingSelectManager.nowSelectingEndingID == 0 
			&& UserData.isEndingShowed[1] && UserData.isEndingShowed[2]){
			isAllEndingCleared = true;
		}else if(!UserData.isEndingShowed[1] && EndingSelectManager.nowSelectingEndingID == 1 
			&& UserData.isEndingShowed[0] && UserData.isEndingShowed[2]){
			isAllEndingCleared = true;
		}else if(!UserData.isEndingShowed[2] && EndingSelectManager.nowSelectingEndingID == 2 
			&& UserData.isEndingShowed[0] && UserData.isEndingShowed[1]){
			isAllEndingCleared = true;
		}

		if(isAllEndingCleared){
			UserData.NowStage = 6;
			UserData.NowRank = RankManager.RANK_MAX;
			if(UserData.isSpecialBuddhaGetRouteShowed == false){
				UserData.nowEndingID = 3;
			}else{
				UserData.nowEndingID = 4;
			}
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowEndingID(UserData.nowEndingID);
			UserData.NowStoryMinorID = 2;

		}else{
			UserData.NowStoryMinorID = 1;
		}
	}
	#endregion

}
