/*
 * Keeps a local integer score in PlayerPrefs and forwards scores, leaderboard display and pending
 * achievements to the leaderboard and achievement managers. Init returns at once when the device
 * reports no network. Otherwise it initialises the service manager before releasing achievements,
 * so that order is kept. Score reads use a default of 0, so with no saved value counting starts
 * from zero.
 */
using UnityEngine;
using Casual.GameCenter;

public class MyGameCenterManager : SingletonBehaviour<MyGameCenterManager> {
	/**
	 * ユーザーデータ保存に関するキー
	 */
	private const string SCORE_SAVE_KEY = "score_data";

	/**
	 * ここからシングルトン実装
	 */
	private static MyGameCenterManager instance;
	/// <summary>
	/// Found lazily with FindObjectOfType and cached. If no such component is in the scene this
	/// returns null, and the search runs again on the next access.
	/// </summary>
	public static MyGameCenterManager Instance {
		get {
			if(instance == null) {
				instance = (MyGameCenterManager)FindObjectOfType(typeof(MyGameCenterManager));
			}
			return instance; 
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	/**
	 * 未解除アチーブメントのリリース
	 */
	public void OnAchieveReleaseToGameCenter() {
		//リリースされていないアチーブメント取得
		foreach(AbstractAchievementManager.AbstractAchievementData abstractData in AchievementManager.Instance.GetNewReleaseAchievementList()) {

			// The cast throws InvalidCastException if the list holds any AbstractAchievementData
			// that is not an AchievementManager.AchievementData.
			AchievementManager.AchievementData castData = ((AchievementManager.AchievementData)abstractData);
			
			Debug.Log("<color=#00ffffff>AchieveRelease:no=[" + castData.no + "], title=[" + castData.title + "]</color>");
			
			// Each newly released entry is handed back to the achievement manager's Add, one call
			// per entry in the list.
			AchievementManager.Instance.Add(abstractData);
		}
	}
	
	/**
	 * アチーブメント初期化（テスト用途）
	 */
	public void OnAchieveReset() {
		Debug.Log ("AchievementReset!");
		
		AchievementManager.Instance.ResetAchievements();
		
		// Reset is followed by a reload so the manager's in-memory list matches the cleared state.
		AchievementManager.Instance.LoadAchievementsData();
	}
	
	/**
	 * ローカルスコア加算
	 */
	public void OnAddScore() {
		// Read, increment and write back: a stored 4 becomes 5, and with no stored value the
		// result is 1.
		int scoreNow = PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);
		scoreNow++;
		
		SaveScore (scoreNow);
		
		Debug.Log("AddScore:scoreNow=[" + scoreNow + "]");
	}
	
	/**
	 * ローカルスコアを送信する
	 */
	public void OnSubmitScore() {
		int scoreNow = PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);
		Debug.Log ("SubmitScore:score=[" + scoreNow + "]");
		
		LeaderboardManager.Instance.SubmitScore (scoreNow, 0);
	}

	public void SubmitTotalVirtue() {
		Debug.Log ("SubmitScore:score=[" + UserData.TotalVirtueQuantity + "]");

		// The virtue total is floored before submission, so 12.9 is sent as 12.
		LeaderboardManager.Instance.SubmitScore(Mathf.FloorToInt(UserData.TotalVirtueQuantity), 0);
	}
	/**
	 * リーダーボード を表示する
	 */
	public void ShowLeaderboard() {
		Debug.Log ("ShowLeaderboard");

		LeaderboardManager.Instance.ShowLeaderboard ();
	}
	
	/**
	 * ローカルスコア保存
	 */
	public void SaveScore(int score) {
		PlayerPrefs.SetInt(SCORE_SAVE_KEY, score);
	}
	
	/**
	 * ローカルスコア取得
	 */
	public int LoadScore() {
		return PlayerPrefs.GetInt(SCORE_SAVE_KEY, 0);
	}
	
	/**
	 * 初期化
	 */
	public void Init() {
		// インターネットの接続状態を取得
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		
		GameCenterServiceManager.Instance.Init();
		//リリースされていない実績をリリースする処理
		Instance.OnAchieveReleaseToGameCenter ();
	}
}
