/*
 * Keeps UTC timestamps in UserData for last activity, the fortune, the ad movie, the share reward
 * and the virtue timer, saves some through SaveDataManager as strings and answers whether each
 * timed feature is available. Every frame, Update turns whole intervals elapsed on the virtue
 * timer into virtues and moves the timer start forward by the time consumed. Quitting or pausing
 * saves the current time, which GetInactiveSpan later compares with now after clamping it into the
 * allowed years. The nine-hour offset is used only for logs and the new-year check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeManager : SingletonBehaviour<TimeManager> {

	private string nowTime;
    /// <summary>
    /// Fixed offset with no daylight saving, added to UTC times.
    /// </summary>
    private static TimeSpan timeDifferenceJPN = new TimeSpan(9,0,0); // UTC+9:00


	/// <summary>
	/// FormatCorrectTime clamps stored years into MIN_YEAR..MAX_YEAR.
	/// </summary>
	const int MIN_YEAR = 2015; // プレイ開始年
	const int MAX_YEAR = 3000; // ゲーム終了年
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Runs the virtue timer check every frame.
		CreateFieldVirtueWithTimeSpan();

	}

	void OnApplicationQuit()
    {
		Debug.Log("quit");
        SaveNowTime();
    }
        
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("<color=#66ff66ff>" + "pauseStatus:" + pauseStatus + "</color>");
        // Only a pause (true) saves; resuming does nothing here.
        if(pauseStatus) {
            SaveNowTime();
        }
    }

	void ShowNowTime () {
		nowTime = DateTime.Now.ToString( "yyyy/MM/dd HH:mm:ss" );
		Debug.Log("nowTime:"+nowTime);		
	}

	// 直前のアクティビティから何秒経過したか
	public static double GetInactiveSpan () {
		// The clamped value is written back before use, so later reads see it too; a stored time
		// ahead of now gives a negative span.
		UserData.LastActiveTime = FormatCorrectTime(UserData.LastActiveTime);

		TimeSpan timeSpan = DateTime.UtcNow - UserData.LastActiveTime; // UTCは日本時間の9時間前
		double spantime = timeSpan.TotalSeconds;
		Debug.Log("[GetInactiveSpan] spantime:"+spantime);
		return spantime;
	}

	// 日本時間に変換
	public static DateTime ConvertJPNTime (DateTime time) {
		return time + timeDifferenceJPN; // UTCは日本時間の9時間前
	}

	// 外からの異常な書き換えに対応
	public static DateTime FormatCorrectTime(DateTime srcTime)
    {
        // まずは範囲
        DateTime ret = srcTime;

		// 下限値を下回る時間が設定されていた
		ret = new DateTime(
            Mathf.Max(MIN_YEAR, srcTime.Year),
            Mathf.Max(1, srcTime.Month),
            Mathf.Max(1, srcTime.Day),
            Mathf.Max(0, srcTime.Hour),
            Mathf.Max(0, srcTime.Minute),
            Mathf.Max(0, srcTime.Second));
            
        // 上限値を超えた時間が設定されていた
        ret = new DateTime(
            Mathf.Min(MAX_YEAR,         ret.Year),
            Mathf.Min(DateTime.MaxValue.Month,   ret.Month),
            Mathf.Min(DateTime.MaxValue.Day,     ret.Day),
            Mathf.Min(DateTime.MaxValue.Hour,    ret.Hour),
            Mathf.Min(DateTime.MaxValue.Minute,  ret.Minute),
            Mathf.Min(DateTime.MaxValue.Second,  ret.Second));

		// A change only triggers a red log, and the clamped value is returned either way. For
		// example, a 1999 time becomes the same month, day and time in 2015, and any sub-second
		// part is dropped.
		if( srcTime.Year != ret.Year ||
		    srcTime.Month != ret.Month ||
			srcTime.Hour != ret.Hour ||
			srcTime.Day != ret.Day ||
			srcTime.Minute != ret.Minute ||
			srcTime.Second != ret.Second) {
			DebugManager.DebugLogWithColor("srcTime is illegal. formatted. " + 
				"src:" + srcTime.ToString() +
				", ret:" + ret.ToString()
				, "#ff0000ff");
		}

		return ret;
    }

	// ゲームを終了した時点の世界時間を保存
	public static void SaveNowTime () {

		// 保存時にチェック
		// A stored time later than now is left as it is and not overwritten, so a forward-set
		// clock cannot move the saved time back to the real one.
		if(UserData.LastActiveTime.CompareTo(DateTime.UtcNow) > 0) {
			DebugManager.DebugLogWithColor("illegal LastActiveTime:" + ConvertJPNTime(UserData.LastActiveTime).ToString(), "#ff0000ff");
			return;
		}

        UserData.LastActiveTime = System.DateTime.UtcNow;
		if(Debug.isDebugBuild) {
			Debug.Log("SaveNowTime:"+ ConvertJPNTime(UserData.LastActiveTime).ToString());
		}
		// Stored as DateTime.ToString() text, which follows the current culture format.
		SaveDataManager.Instance.SaveLastActiveTime(UserData.LastActiveTime.ToString());
	}

	// 阿弥陀籤のを保存
	public void SaveOracleTime () {

		// 保存時にチェック
		// A stored fortune time later than now is left as it is, as SaveNowTime does.
		if(UserData.LastOracleTime.CompareTo(DateTime.UtcNow) > 0) {
			DebugManager.DebugLogWithColor("illegal LastOracleTime:" + ConvertJPNTime(UserData.LastOracleTime).ToString(), "#ff0000ff");
			return;
		}


        // A future stored time returned above, so this only moves the value forward.
        UserData.LastOracleTime = System.DateTime.UtcNow;
		if(Debug.isDebugBuild) {
			Debug.Log("SaveOracleTime:"+ ConvertJPNTime(UserData.LastOracleTime).ToString());
		}
		SaveDataManager.Instance.SavelastOracleTime(UserData.LastOracleTime.ToString());
    }

	/// <summary>
	/// True when the last fortune is before now and in an earlier UTC year or an earlier UTC day of
	/// year. This allows one fortune per UTC calendar day; day 40 at 23:00 followed by day 41 at
	/// 00:10 compares 40 &lt; 41 and returns true.
	/// </summary>
	public bool IsOracleAvailable () {
        var isAvailable = false;

        DebugManager.Instance.debugOnGUIText = "lastPlayAdMovieTime:"+ UserData.lastPlayAdMovieTime.ToString() + ", UtcNow:"+ System.DateTime.UtcNow.ToString();
        DebugManager.Instance.debugOnGUIText += ", LastOracleTime:"+  UserData.LastOracleTime.ToString();

        // 来ているか？
        if(UserData.LastOracleTime.CompareTo(System.DateTime.UtcNow) < 0 &&
            (UserData.LastOracleTime.Year.CompareTo(System.DateTime.UtcNow.Year) < 0 ||
              (UserData.LastOracleTime.DayOfYear.CompareTo(System.DateTime.UtcNow.DayOfYear) < 0 )
            )) {
            
            isAvailable = true;
        }

        return isAvailable;
	}

	public void SavePlayAdMovieTime () {

        Debug.Log("" + UserData.lastPlayAdMovieTime + "\n" + System.DateTime.UtcNow);
        // Overwritten with no future-time check, unlike SaveNowTime and SaveOracleTime.
        UserData.lastPlayAdMovieTime = System.DateTime.UtcNow;
		if(Debug.isDebugBuild) {
			Debug.Log("SavePlayAdMovieTime:"+ ConvertJPNTime(UserData.lastPlayAdMovieTime).ToString());
		}
		SaveDataManager.Instance.SaveLastPlayAdMovieTime(UserData.lastPlayAdMovieTime.ToString());


        Debug.Log("" + UserData.lastPlayAdMovieTime + "\n" + System.DateTime.UtcNow);
    }

	// 前回遊んでから3分過ぎているか？
	public bool IsAdMovieAvailable () {
        var isAvailable = false;

        // NowRank indexes isMovieRewardGot; a rank at or past the array end never gets the reward.
        if(UserData.NowRank >= UserData.isMovieRewardGot.Length) {
            return isAvailable;
        }

        // A rank whose reward hasn't been taken yet is available at once, skipping the cooldown.
        if(!UserData.isMovieRewardGot[UserData.NowRank]) {
            return true;
        }

        Debug.Log("lastPlayAdMovieTime:"+ UserData.lastPlayAdMovieTime);
        Debug.Log("UtcNow:"+ System.DateTime.UtcNow);

        // 来ているか？
        if(UserData.lastPlayAdMovieTime.CompareTo(System.DateTime.UtcNow) < 0 && 
            (System.DateTime.UtcNow - UserData.lastPlayAdMovieTime).TotalMinutes >= LevelDesignConst.MOVIE_REWARD_GETABLE_MINUTE) {
            
            // Requires the last play to be in the past and at least MOVIE_REWARD_GETABLE_MINUTE
            // whole minutes ago.
            isAvailable = true;
        }

        if(!isAvailable) {
            DebugManager.Instance.debugOnGUIText = "lastPlayAdMovieTime:"+ UserData.lastPlayAdMovieTime.ToString() + ", UtcNow:"+ System.DateTime.UtcNow.ToString();
        }

        return isAvailable;
	}

    // シェアボタンのクールタイム、24時間以上経過しているか？
    public bool IsShareRewardAvailable () {
        var isAvailable = false;

        // A virtueCreateMax of exactly 10 returns true without checking the cooldown.
        if(UserData.virtueCreateMax == 10) {
            return true;
        }

        // シェアボタンを何秒前に押したか？
        TimeSpan timeSpan = DateTime.UtcNow - UserData.lastShareRewardGetTime;
        Debug.Log(
            "lastShareRewardGetTime:"+ UserData.lastShareRewardGetTime.ToString() + ", UtcNow:"+ System.DateTime.UtcNow.ToString() +
            "\n, timeSpan.Sec:"+ (int)timeSpan.TotalSeconds +
            ", timeSpan.Min:"+ (int)timeSpan.TotalMinutes +
            ", timeSpan.Hour:"+ timeSpan.TotalHours +
            "\n, 1日は"+ (24 * 60 * 60) + "秒");

         // Strictly more than 86400 seconds, so exactly 24 hours still gives false.
         if(timeSpan.TotalSeconds > (24 * 60 * 60) ) {
            isAvailable = true;
         }

        return isAvailable;

    }

    // 新年週間化
	public bool IsNewYearWeek () {
        System.DateTime jstNow;
        // Available on days 1 to 7 of January by the shifted clock.
        jstNow = System.DateTime.UtcNow + timeDifferenceJPN;
        if(jstNow.Month == 1 && jstNow.Day >= 1 && jstNow.Day <= 7) {
            return true;
        }
        return false;
    }


    // 徳の発生タイマーを更新
	public void UpdateVirtueCureStartTime () {
        Debug.Log("[UpdateVirtueCureStartTime]");

        // 10秒おきに徳を生み出すタイマーを初期化
        UserData.virtueCureStartTime = System.DateTime.UtcNow;
        SaveDataManager.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());

    }

    
    // 徳の発生タイマーを開始してから、何秒経過したか？
	public int GetTimeSpanFromVirtueCureStartTime () {
        // Fractional seconds are truncated toward zero; the result is negative if the start is
        // ahead of now.
        return (int)(System.DateTime.UtcNow - UserData.virtueCureStartTime).TotalSeconds;
    }

    
    // 徳の存在をアップデート
    void CreateFieldVirtueWithTimeSpan() {

        // 初期値が入っていないならば
        if(UserData.NowVirtueQuantityOnField == -1) {
            // -1 marks a count not yet set, so the timer isn't touched.
            return;
        }

        var createCount = 0;
        // Integer division: with an interval of 10 and 25 s elapsed, 2 virtues are due.
        createCount = GetTimeSpanFromVirtueCureStartTime() / TrainingManager.VIRTUE_CREATE_INTERVAL;

        // Returns before the timer is reset, so elapsed time keeps building while the field is
        // full.
        if(UserData.NowVirtueQuantityOnField >= UserData.virtueCreateMax) {
            SingletonBehaviour<DebugManager>.Instance.debugOnGUIText4 = "UtcNow:" + DateTime.UtcNow + ", 開始:" + UserData.virtueCureStartTime.ToString() + ", 徳最大";
            return;
        }

        if(createCount > 0) {
            Debug.Log("createCount:"+ createCount + ", virtueCureStartTime:"+ UserData.virtueCureStartTime);

            if(TrainingManager.Instance == null) {
                UserData.NowVirtueQuantityOnField += createCount;
                // Clamped to virtueCreateMax, so time built up while the field was full adds at
                // most up to the cap.
                UserData.NowVirtueQuantityOnField = Mathf.Min(UserData.NowVirtueQuantityOnField, UserData.virtueCreateMax);
                SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の徳の数:" + UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;

            } else {// training画面なら実体オブジェクトを配置
                for(int i=0; i<createCount; i++) {
                    // In this branch each due virtue is spawned, with no cap applied here.
                    TrainingManager.Instance.CreateVirtueItemObj(0, 0);
                }
            }

            // 作った分の時間を減算
            var restSeconds = GetTimeSpanFromVirtueCureStartTime() % TrainingManager.VIRTUE_CREATE_INTERVAL;
            // The remainder carries over: 25 s with an interval of 10 leaves 5, so the start
            // becomes now minus 5 s.
            var restSpan = new System.TimeSpan(0, 0, restSeconds);
            UserData.virtueCureStartTime = System.DateTime.UtcNow - restSpan;
            SaveDataManager.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());
            Debug.Log("TM 326 restTimeSpan:"+ restSeconds + ", UtcNow:"+ DateTime.UtcNow + ", tempTimeSpan:"+ restSpan + ", virtueCureStartTime:"+ UserData.virtueCureStartTime);
        }

        // デバッグ表示
        var timeSpan = DateTime.UtcNow - UserData.virtueCureStartTime;
        // Shows the seconds left until the next virtue.
        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText4 = "UtcNow:" + DateTime.UtcNow + ", 開始:" + UserData.virtueCureStartTime.ToString() + ", あと" + (TrainingManager.VIRTUE_CREATE_INTERVAL - timeSpan.TotalSeconds).ToString("F1") + "秒";
    }
}
