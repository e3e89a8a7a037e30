/*
 * Schedules local notifications when the app is paused or this component is destroyed, and cancels
 * them all when the app resumes. Each scheduling pass sets three reminder messages whose texts
 * depend on UserData.IsTrainingFase. It also adds a noon New Year's Day notice for the current and
 * the next year, as long as that moment is still ahead. Start shortens the reminder delays when
 * the debug manager's fast mode is on.
 */
using UnityEngine;
using System;

/**
 * ローカルプッシュに関する管轄クラス
 */
public class NotificationManager : SingletonBehaviour<NotificationManager> {
	//放置促し用設定時間
	int RetentionNotificationIntervalSec2 = 86400;
	/// <summary>
	/// The three reminder delays are 86400, 604800 and 2678400 seconds, that is one, seven and 31
	/// days after scheduling.
	/// </summary>
	int RetentionNotificationIntervalSec3 = 604800;
	int RetentionNotificationIntervalSec4 = 2678400;

	// Use this for initialization
	void Start () {
		// 放置指標改変用（テスト用）
		if(SingletonBehaviour<DebugManager>.Instance.isNotificationFastMode) {
			// In fast mode the reminders fire after one, two and three minutes instead.
			RetentionNotificationIntervalSec2 = 60;
			RetentionNotificationIntervalSec3 = 120;
			RetentionNotificationIntervalSec4 = 180;
		}
	}

	//================
	// 基本システム
	//================
	void OnApplicationPause(bool pauseStatus) {
		Debug.Log ("OnApplicationPause");
		if (pauseStatus) {
			RetentionNotification();
		} else {
			// Resuming cancels every pending notification, so reminders stand only while the app
			// is in the background.
			ClearLocalNotification();
		}
	}

	void OnDestroy() {
		RetentionNotification();
	}

	//================
	// 独自メソッド
	//================
	/**
	 * ローカルプッシュに関する認証許可
	 */
	public void RequestNotificationPermition() {
	}

	/**
	 * ローカルプッシュ削除
	 */
	public void ClearLocalNotification() {
		ClearBadge();

		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();
	}

	/**
	 * 放置を指標
	 */
	private void RetentionNotification() {
		Debug.Log("[RetentionNotification]");

		string message = string.Empty;

		if ( UserData.IsTrainingFase ) {
			message = "よっ！徳溜まってんぞ？";
		} else {
			message = "仏像完成までもう一息だ。";
		}

		ScheduleLocalNotification(message, RetentionNotificationIntervalSec2);


		if ( UserData.IsTrainingFase ) {
			message = "怒らないから帰っておいで。サービスするから！ね？";
		} else {
			message = "そろそろこの仏像だけでも完成させないか？";
		}
		ScheduleLocalNotification(message, RetentionNotificationIntervalSec3);

		if ( UserData.IsTrainingFase ) {
			message = "しばらくご無沙汰いたしておりますが、お身体の具合はいかがでしょうか。";
		} else {
			message = "しばらくご無沙汰いたしておりますが、お身体の具合はいかがでしょうか。";
		}

		ScheduleLocalNotification(message, RetentionNotificationIntervalSec4);


		// 元日の通知
		DateTime[] targetDateTimeArr = new DateTime[2];
		targetDateTimeArr[0] = new DateTime(DateTime.Now.Year,   1, 1, 12, 0, 0);
		targetDateTimeArr[1] = new DateTime(DateTime.Now.Year+1, 1, 1, 12, 0, 0);
		message = "あけおめ。";
		for(int i=0; i<2; i++) {
			// Once the current year's target has passed, the span is negative and that target is
			// skipped, so only next year's notice is scheduled. Before that moment both are set.
			TimeSpan timeUntilTarget = targetDateTimeArr[i] - DateTime.Now;
			Debug.Log("Days:" + timeUntilTarget.Days + ", Seconds:" + (int)timeUntilTarget.TotalSeconds);
			if(timeUntilTarget.TotalSeconds > 0) {
				// Casting TotalSeconds to int drops the fractional second.
				ScheduleLocalNotification(message, (int)timeUntilTarget.TotalSeconds);
			}
		}
	}

	/**
	 * 通知
	 */
	private void ScheduleLocalNotification (string message, int seconds)
	{
		//Android
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("出家なう。", message, seconds);
	}

	/**
	 * バッジ削除
	 */
	private void ClearBadge() {
	}
}
