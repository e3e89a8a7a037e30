/*
 * Collects debug actions as public methods on a singleton MonoBehaviour, each doing one job. Most
 * change UserData statics directly, then save through SaveDataManager or refresh the screen
 * through another singleton. The toggles flip flags that DebugManager reads when drawing its
 * overlay. The reset paths restart by loading scene index 0, so anything not written to save data
 * before that call is lost.
 */
using UnityEngine;
using UnityEngine.UI;

using Dortefen.DebugConsole;

/// <summary>
/// デバッグボタン.
/// </summary>
public class DebugButton : SingletonBehaviour <DebugButton>
{
	[SerializeField] GameObject debugPopupObject;
	[SerializeField] Text nowVirtueMaxText;

	void Start ()
	{
		if(nowVirtueMaxText != null){
			// Shown once at start; ShareRewardButton rewrites the same label after the share
			// reward changes the maximum.
			nowVirtueMaxText.text = "徳生成量最大値：" + UserData.virtueCreateMax;
		}
	}

	/// <summary>
	/// デバックポップアップを表示.
	/// </summary>
	public void CreateDebugPopup(){
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		PopupManager.CreatePopup("DebugPopup", false);
	}

	/// <summary>
	/// セーブデータを初期化してリセット.
	/// </summary>
	public void SaveClear()
	{
		SingletonBehaviour<SaveDataManager>.Instance.InitSave();
		// Loads scene index 0 right after the save is initialized, so the game restarts from the
		// first scene in the build.
		Application.LoadLevel(0);
	}

	/// <summary>
	/// 実績解除リリースモード.
	/// 報酬受け取りなしにして解除状態のみにしてAchievementのdisableを解除し
	/// Rankを１にしておかなければならない.
	/// </summary>
	public void ReleaseAchievement()
	{
		SingletonBehaviour<DebugManager>.Instance.achieveReleaseMode = true;
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public void GameReset(){
		Application.LoadLevel(0);
	}

	/// <summary>
	/// ポーズ＆再開.
	/// </summary>
	public void PauseResume(){
		Dortefen.PageFlow.SoundManager.Instance.StopBGM ();
		// Stops the BGM and sets the time scale back to 1, so a paused game runs at normal speed
		// again.
		Time.timeScale = 1f;
	}

	/// <summary>
	/// 実績リセット(this time no effect).
	/// </summary>
	public void ResetAchievement(){
	}

	/// <summary>
	/// フェーズを変更します.気をつけて使う.
	/// </summary>
	public void ChangePhase(){

		// 研修フェーズなら、無視する
		if (UserData.IsTrainingFase)
		{
			// Because the training phase returns here, the flip below only goes from the other
			// phase to training.
			return;
		}
			

		// 修行フェーズなら、研修フェーズに戻すので徳を0に戻す
		UserData.NowVirtueQuantity = 0;
		// Only the virtue value is saved here; the phase flip below isn't, and FlowLogic_BackMain
		// writes IsTrainingFase in its pre-process.
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);

		// 反転する
		UserData.IsTrainingFase = !UserData.IsTrainingFase;


	}

	/// <summary>
	/// UserDataをリセットする
	/// </summary>
	public void ResetUserData()
	{
		Debug.Log("ResetUserData");

		// ゲーム内データを全て初期化する
		UserData.Init();

		// 実績を初期化する
		MyGameCenterManager.Instance.OnAchieveReset ();

		// 初期化した内容を保存する
		UserData.SaveAllUserData ();

		// ゲームを最初からやり直す
		Application.LoadLevel(0);
	}

	/// <summary>
	/// デバックコンソールを表示させる.
	/// </summary>
	public void ShowDebugConsole()
	{
		SingletonBehaviour<DebugManager>.Instance.ShowDebugConsole ();
	}

	/// <summary>
	/// デバージョンボタン.
	/// </summary>
	public void DebugVisible()
	{
		Debug.Log ("[DebugVisible]");
		SingletonBehaviour<DebugManager>.Instance.ChangeDebugVisibleMode ();
	}

	/// <summary>
	/// デバックChange.
	/// </summary>
	public void DebugInfoVisibleChange()
	{
		Debug.Log ("[DebugInfoVisible]");

		// Flips the flag that DebugManager.OnGUI checks on each GUI pass to draw its info lines.
		if(SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible){
			SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible = false;
		}else{
			SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible = true;
		}
	}

	/// <summary>
	/// 修業を達成とする.
	/// </summary>
	public void TraningFinish()
	{

		// Sets virtue to exactly the current stage's quota, so the quota check below decides
		// whether the stage clear is shown; the status text is refreshed either way.
		UserData.NowVirtueQuantity = StageManager.virtueQuota[UserData.NowStage];
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);

		if (StageManager.CheckVirtueQuota (UserData.NowVirtueQuantity)) {
			StageManager.ShowStageClear();
		}

		StatusInfoController.UpdateVirtueText ();

	}

	/// <summary>
	/// 配置の掘り進み度を変える.
	/// </summary>
	public void SculptureFinish()
	{
		// Adds one full REQ_SCULP_COUNT step, saves the new count, then redraws the sculpture from
		// it.
		UserData.NowSculpCount += UserData.REQ_SCULP_COUNT ;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowSculpCount(UserData.NowSculpCount);
		SingletonBehaviour<SculptureManager>.Instance.ApplySculptureProgressForVisual ();
	}

	/// <summary>
	/// 僧階位を上げる.
	/// </summary>
	public void DebugRankUp()
	{
		UserData.NowRank++;
		// Wraps past RANK_MAX to 0: with RANK_MAX 5, a rank of 5 becomes 6 and then 0. The rank
		// isn't saved here; only the status popup is refreshed.
		if (UserData.NowRank > RankManager.RANK_MAX) {
			UserData.NowRank = 0;
		}
		SingletonBehaviour<StatusPopup>.Instance.ApplyStatusData ();
	}



	/// <summary>
	/// デバッグ用オブジェクトのアクティブ状態を変更します.
	/// </summary>
	public void DebugPopupSetActive (bool srcValue)
	{
		debugPopupObject.SetActive (srcValue);
	}


	/// <summary>
	/// 全ての仏像を１コ追加しておく.
	/// </summary>
	public void AddAllBuddhaQuantity()
	{
		for (int i = 0; i < UserData.WoodBuddhaQuantity.Length - 1; i++) {
			UserData.WoodBuddhaQuantity[i]++;
		}
		for (int i = 0; i < UserData.GoldBuddhaQuantity.Length - 2; i++) {
			UserData.GoldBuddhaQuantity[i]++;
		}
		UserData.WoodBuddhaQuantity [19] += 2;
	}

	public void ShareRewardButton()
	{
		Debug.Log ("[ShareRewardButton]");

		SingletonBehaviour<StatusInfoController>.Instance.GetShareReward();
		nowVirtueMaxText.text = "徳生成量最大値：" + UserData.virtueCreateMax;

	}

	public void SaveIgnoreButton()
	{
		Debug.Log ("[SaveIgnoreButton]");

		// Flips the no-save flag; while it is on, DebugManager.OnGUI draws a red notice in the top
		// right.
		if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode ()) {
			SingletonBehaviour<DebugManager>.Instance.SetIsNotSaveMode (false);
		} else {
			SingletonBehaviour<DebugManager>.Instance.SetIsNotSaveMode (true);
		}
	}
}
