/*
 * Runs the game's ad, settings, reminder, review-request and leaderboard features end to end, and
 * each test first boots the game with TestGame.Boot. The tests build the popups and screens they
 * need from prefabs under the UIPopupParent and UIScreenParent roots through the Root, Popup and
 * CloseButton helpers. They call button handlers directly rather than simulating taps. Frames are
 * advanced explicitly with EngineHost.Step, EngineHost.Run or TestGame.RunUntil, so objects
 * expected to be destroyed are checked after such a step. Results are read back from UserData, the
 * singletons and PlayerPrefs, so saved values are checked beside in-memory ones. Most handler
 * calls follow a TestGame.WaitForFlow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Casual.Advertisements;
using Casual.GameCenter;
using com.amazon.mas.cpt.ads;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Returns the transform of a scene object found by name. The tests use it for the
    /// UIPopupParent and UIScreenParent roots and call Find on the result.
    /// </summary>
    static Transform Root(string name) { return GameObject.Find(name).transform; }

    static GameObject Popup(string name)
    {
        // Named like the real popup and parented under UIPopupParent, so Root(...).Find and close
        // buttons reach it. Tests then wait for the returned reference to compare equal to null
        // once the popup is closed.
        GameObject popup = new GameObject(name);
        popup.transform.SetParent(Root("UIPopupParent"));
        return popup;
    }

    // A popup's close button as its prefab wires it: closes the popup root through a (stopped) tween.
    static T CloseButton<T>(GameObject popup) where T : Button_PopupCloseAnimation
    {
        // The callback points closePopupObj at the popup and disables closeAnimation. A test can
        // then assert that the button press itself enabled the tween.
        return TestGame.Prefab<T>(null, popup.transform, b => { b.closePopupObj = popup; b.closeAnimation.enabled = false; });
    }

    /// <summary>
    /// Index 0 is read as the BGM source and index 1 as the SE source. The settings test expects
    /// only the matching one to drop to 0 on mute.
    /// </summary>
    static float Volume(int source) { return SoundManager.Instance.GetComponents<AudioSource>()[source].volume; }

    // The debug selector adds Amazon to the scene's ad network; AdManager starts again on it.
    static void SelectAmazonAd(AdManager.AdMode mode = AdManager.AdMode.Normal)
    {
        AmazonMobileAdsImpl.Instance = new AmazonMobileAdsImpl();
        SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd = (int)DebugManager.AppId.DORTEFEN_BUDDHA;
        // Set before Init, so the mode is in place when the manager starts again.
        AdManager.Instance.adVisibleMode = mode;
        AdManager.Instance.Init();
    }

    // The unleash popup's prefab: its controller and the manager whose DestroyMe its button calls.
    static void PutUnleashPrefab()
    {
        // Both callers run this before TestGame.Boot, so the prefab is registered before the game
        // starts.
        TestGame.PutPrefab<BuddhaPowerUnleashController>("Prefabs/Training/BuddhaPowerUnleash", c => c.gameObject.AddComponent<BuddhaPowerUnleashManager>(), 4);
    }

    // Rewarded ad: ready turns the charge button on; the ad gives the oracle, its decline the unleash, whose tap starts fever; reward flag saved
    [Fact]
    public void RewardedAdGivesOracleThenUnleashFever()
    {
        PutUnleashPrefab();
        TestGame.Boot();
        // Rank 1 decides which reward flag is checked at the end, isMovieRewardGot[1]. These tests
        // index that array by NowRank.
        UserData.NowRank = 1;
        UserData.isTutorialShowed[4] = UserData.isTutorialShowed[5] = true;
        TrainingManager training = TestGame.Prefab<TrainingManager>("UI_Training", Root("UIScreenParent"), t => t.chargeButtonObject.AddComponent<Image>());
        training.gameObject.AddComponent<BuddhaPowerUnleashManager>();
        EngineHost.Run(0.1f);
        AdfurikunMovieRewardUtility sdk = SingletonBehaviour<AdfurikunManager>.Instance.adfurikunMovieRewardUtilityObject;

        UserData.NowVirtueQuantityOnField = 0;
        sdk.reloadMovieReward();
        Assert.True(AdfurikunManager.isAdMovieCanPlay);
        Assert.True(training.chargeButtonObject.activeSelf);

        TestGame.WaitForFlow();
        GameObject dialog = Popup("DialogPopup");
        Button_PlayAdMovie play = CloseButton<Button_PlayAdMovie>(dialog);
        // Set a day back so the cooldown cannot block the play. Afterwards the time must be within
        // a minute of now and saved under LastPlayAdMovieTime in the same ToString form.
        UserData.lastPlayAdMovieTime = DateTime.UtcNow.AddDays(-1);
        Assert.False(TestGame.SePlaying("se_close"));
        play.ShowAdMovie();
        Assert.Equal(1, sdk.PlayCount);
        Assert.True(TestGame.SePlaying("se_close"));
        Assert.True(play.closeAnimation.enabled);
        Assert.True(DateTime.UtcNow - UserData.lastPlayAdMovieTime < TimeSpan.FromMinutes(1));
        Assert.Equal(UserData.lastPlayAdMovieTime.ToString(), PlayerPrefs.GetString("LastPlayAdMovieTime"));
        Transform oracle = Root("UIPopupParent").Find("OraclePopup");
        Assert.NotNull(oracle);

        TestGame.WaitForFlow();
        // Closing must mark the oracle as used and save LastOracleTime. RunUntil then waits for
        // both the oracle and the first dialog to be destroyed before the unleash screen is looked
        // up.
        CloseButton<Button_PopupCloseAdMovie>(oracle.gameObject).CloseOracleAndCreateBuddhaPowerUnleash();
        Assert.False(SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable());
        Assert.Equal(UserData.LastOracleTime.ToString(), PlayerPrefs.GetString("LastOracleTime"));
        Assert.True(TestGame.RunUntil(() => oracle == null && dialog == null));
        BuddhaPowerUnleashManager unleash = Root("UIScreenParent").Find("BuddhaPowerUnleash").GetComponent<BuddhaPowerUnleashManager>();

        // DestroyMe is the unleash tap. Fever starts at once with the input guard up, and flag 1
        // is saved as the second comma-separated item of IsMovieRewardGot.
        unleash.DestroyMe();
        Assert.True(Button_Fever.isFeverNow);
        Assert.True(training.inputGuardObject.activeSelf);
        Assert.True(UserData.isMovieRewardGot[1]);
        Assert.Equal("True", PlayerPrefs.GetString("IsMovieRewardGot").Split(',')[1]);
        // The unleash reads as null only after one more Step, so its removal lands on the next
        // frame.
        EngineHost.Step();
        Assert.True(unleash == null);
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Exception"));
    }

    // Sculpture, debug-visible: at zero stamina ready turns the unleash button on; the dummy ad popup stands in for the ad; with the oracle used today its close gives the unleash, whose tap refills stamina
    [Fact]
    public void DummyAdInSculptureRefillsStamina()
    {
        PutUnleashPrefab();
        TestGame.Boot();
        UserData.IsTrainingFase = false;
        UserData.IsSculptureTutorialAlreadyShowed = true;
        UserData.NowRank = 3;
        UserData.isTutorialShowed[3] = true;
        // Setting LastOracleTime to now makes the oracle count as used today, which is why no
        // OraclePopup is expected below.
        UserData.LastOracleTime = DateTime.UtcNow;
        new GameObject("VirtueText").AddComponent<Text>();
        SculptureManager sculpture = TestGame.Prefab<SculptureManager>("UI_Sculpture", Root("UIScreenParent"), s => s.buddhaPowerUnleashButtonObject.AddComponent<Image>());
        sculpture.gameObject.AddComponent<SculptureInputManager>();
        sculpture.gameObject.AddComponent<BuddhaPowerUnleashManager>();
        EngineHost.Run(0.1f);
        UserData.NowStamina = 0;
        SingletonBehaviour<AdfurikunManager>.Instance.adfurikunMovieRewardUtilityObject.reloadMovieReward();
        Assert.True(sculpture.buddhaPowerUnleashButtonObject.activeSelf);

        // The StatusPopup only parents the DebugButton and is destroyed right after DebugVisible,
        // so only the setting that call made remains.
        StatusPopup status = TestGame.Prefab<StatusPopup>();
        TestGame.Prefab<DebugButton>(null, status.transform).DebugVisible();
        UnityEngine.Object.DestroyImmediate(status.gameObject);
        TestGame.WaitForFlow();
        CloseButton<Button_PlayAdMovie>(Popup("DialogPopup")).ShowAdMovie();
        Assert.True(TestGame.SePlaying("se_close"));
        Assert.False(sculpture.buddhaPowerUnleashButtonObject.activeSelf);
        Transform dummy = Root("UIPopupParent").Find("DummyAdMoviePopup");
        TestGame.WaitForFlow();
        CloseButton<Button_PopupCloseAdMovie>(dummy.gameObject).CloseDummyAdMoviePopupAndDetectAndCreateOracle();
        Assert.Null(Root("UIPopupParent").Find("OraclePopup"));
        Root("UIScreenParent").Find("BuddhaPowerUnleash").GetComponent<BuddhaPowerUnleashManager>().DestroyMe();
        // Checked both in memory and in PlayerPrefs. The reward flag is item 3 of
        // IsMovieRewardGot, matching NowRank 3.
        Assert.Equal(UserData.MaxStamina, UserData.NowStamina);
        Assert.Equal(UserData.MaxStamina, PlayerPrefs.GetInt("NowStamina"));
        Assert.Equal("True", PlayerPrefs.GetString("IsMovieRewardGot").Split(',')[3]);
        EngineHost.Step();
        Assert.True(dummy == null);
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Exception"));
    }

    // Rule: the ad-movie cooldown: the first ad of a rank is free, then 3 minutes must pass, never counted from a future time
    [Fact]
    public void AdMovieCooldownIsThreeMinutes()
    {
        TestGame.Boot();
        TimeManager time = SingletonBehaviour<TimeManager>.Instance;
        DateTime now = DateTime.UtcNow;
        UserData.NowRank = 2;
        UserData.lastPlayAdMovieTime = now;
        Assert.True(time.IsAdMovieAvailable());

        UserData.isMovieRewardGot[2] = true;
        // now, cut back to the start of its minute and its hour. At 10:07:42,
        // minute.AddMinutes(-3) is 10:04:00, which is 3:42 back and so available.
        // hour.AddSeconds(-1) is 09:59:59, across the hour boundary. Both cases check that elapsed
        // time, not clock fields, decides.
        DateTime minute = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMinute);
        DateTime hour = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerHour);
        // Availability is expected exactly when at least 3 minutes have elapsed. Now and 2 minutes
        // back are blocked, 10 minutes back is free, and 5 minutes ahead gives a negative
        // difference.
        foreach (DateTime last in new[] { now, now.AddMinutes(-2), minute.AddMinutes(-3), hour.AddSeconds(-1), now.AddMinutes(-10), now.AddMinutes(5) })
        {
            UserData.lastPlayAdMovieTime = last;
            Assert.True(now - last >= TimeSpan.FromMinutes(3) == time.IsAdMovieAvailable(), "last ad " + last.ToString("HH:mm:ss") + ", now " + now.ToString("HH:mm:ss"));
        }

        // A rank equal to the flags' length is past the last flag. No ad may be offered then, even
        // a day after the last one.
        UserData.NowRank = UserData.isMovieRewardGot.Length;
        UserData.lastPlayAdMovieTime = now.AddDays(-1);
        Assert.False(time.IsAdMovieAvailable());
    }

    // After boot the footer banner goes on and off on the scene's network (Adfurikun, AdMob), and on Amazon once the debug selector adds it
    [Fact]
    public void FooterBannerOnAndOffOnSelectedNetworks()
    {
        TestGame.Boot();
        AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        Assert.True(AdManager.isBannerAdShowing);
        Assert.Equal(0, SingletonBehaviour<AdfurikunSample>.Instance.ShowingBanner);
        // Read before disabling, so exactly one more destroy is required whatever earlier boots
        // left.
        int destroyed = AdMobManager.instance.BannerDestroyCount;
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        Assert.False(AdManager.isBannerAdShowing);
        Assert.Equal(destroyed + 1, AdMobManager.instance.BannerDestroyCount);

        SelectAmazonAd();
        AmazonMobileAdsImpl amazon = AmazonMobileAdsImpl.Instance;
        Assert.True(amazon.Testing);
        Assert.True(amazon.InterstitialReady);
        AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        // Single() also requires exactly one banner at each check.
        Assert.True(amazon.Banners.Single().Showing);
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        Assert.False(amazon.Banners.Single().Showing);
    }

    // Rule: interstitial pacing: one per 5 requests, on the real networks and in dummy mode
    [Theory]
    [InlineData(AdManager.AdMode.Normal)]
    [InlineData(AdManager.AdMode.Dummy)]
    public void InterstitialShowsOncePerFiveRequests(AdManager.AdMode mode)
    {
        TestGame.Boot();
        SelectAmazonAd(mode);
        AdfurikunSample adfurikun = SingletonBehaviour<AdfurikunSample>.Instance;
        GameObject dummy = AdManager.Instance.dummyAdInterstitial;
        List<int> shown = new List<int>();
        // Sixteen requests are made. A request counts as shown if adfurikun.IntersShownCount rose
        // or the dummy interstitial turned active, and the dummy is hidden after each request so
        // every request is judged alone. Shows are expected at 6, 11 and 16: none in the first
        // five, then one every fifth request.
        for (int request = 1; request <= 16; request++)
        {
            int before = adfurikun.IntersShownCount;
            AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
            if (adfurikun.IntersShownCount > before || dummy.activeSelf)
            {
                shown.Add(request);
            }
            dummy.SetActive(false);
        }
        Assert.Equal(new[] { 6, 11, 16 }, shown);
        // In Normal mode all 3 shows must also reach AmazonMobileAdsImpl; in Dummy mode none may.
        Assert.Equal(mode == AdManager.AdMode.Normal ? 3 : 0, AmazonMobileAdsImpl.Instance.InterstitialsShown);
    }

    // Settings: the popup's sliders and the view's toggles mute BGM and SE, saved; the popup closes; support link; mute survives a restart
    [Fact]
    public void SettingsMuteSavedAndSurviveRestart()
    {
        TestGame.Boot();
        TestGame.WaitForFlow();
        TestGame.Prefab<Button_Setting>("SettingButton").ShowSetting();
        Assert.True(TestGame.SePlaying("se_open"));
        GameObject popup = Root("UIPopupParent").Find("SettingPopup").gameObject;
        // The setup wires the BGM slider's onValueChanged to ApplyVolumeChange, so assigning
        // bgm.value applies the volume. Slider fires only when the clamped value changes, so the
        // step from 1 to 0 fires it once.
        SettingPopup settings = TestGame.Prefab<SettingPopup>("SettingPanel", popup.transform,
            s => s.transform.Find("BGMSlider").GetComponent<Slider>().onValueChanged.AddListener(v => s.ApplyVolumeChange()));
        Slider bgm = settings.transform.Find("BGMSlider").GetComponent<Slider>();
        Assert.Equal(1f, bgm.value);
        Assert.False(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);

        bgm.value = 0f;
        Assert.True(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
        // Muting BGM zeroes source 0 only and saves BgmIsMute as 1.
        Assert.Equal(0f, Volume(0));
        Assert.True(Volume(1) > 0f);
        Assert.Equal(1, PlayerPrefs.GetInt("BgmIsMute"));

        TestGame.WaitForFlow();
        CloseButton<Button_Setting>(popup).Close();
        Assert.True(TestGame.RunUntil(() => popup == null));

        ViewSettings view = TestGame.Prefab<ViewSettings>();
        Button_Settings buttons = TestGame.Prefab<Button_Settings>();
        EngineHost.Step();
        Assert.False(view.bgmButton.isOn);
        TestGame.WaitForFlow();
        // SetSeVolume moves SE from unmuted to muted. The flag, the view's SE toggle, source 1's
        // volume and the saved SeIsMute all follow.
        buttons.SetSeVolume();
        Assert.True(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);
        Assert.False(view.seButton.isOn);
        Assert.Equal(0f, Volume(1));
        Assert.Equal(1, PlayerPrefs.GetInt("SeIsMute"));
        TestGame.WaitForFlow();
        buttons.SupportUrl();
        Assert.Equal("http://portal.example/r/support", EngineHost.LastOpenedUrl);

        // keepSave: true boots again with the saved data, so both mutes must come back onto both
        // audio sources.
        TestGame.Boot(keepSave: true);
        Assert.True(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
        Assert.True(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);
        Assert.Equal(0f, Volume(0));
        Assert.Equal(0f, Volume(1));
    }

    // Reminders at 1/7/31 days (and New Year) scheduled on pause and on destroy, by phase; cancelled on resume
    [Fact]
    public void RemindersScheduledOnPauseCancelledOnResume()
    {
        TestGame.Boot();
        List<AndroidNotificationManager.Notification> scheduled = SA_Singleton<AndroidNotificationManager>.instance.Scheduled;
        Assert.Empty(scheduled);

        EngineHost.SendApplicationPause(true);
        // The first three delays are 1, 7 and 31 days in seconds: 86400 is 24 × 3600, 604800 is 7
        // × 86400, and 2678400 is 31 × 86400.
        Assert.Equal(new[] { 86400, 604800, 2678400 }, scheduled.Take(3).Select(n => n.Seconds));
        Assert.Equal("よっ！徳溜まってんぞ？", scheduled[0].Message);
        Assert.Equal("あけおめ。", scheduled.Last().Message);
        // The last reminder must be due at noon local time on the first day of next year, within 2
        // seconds.
        Assert.Equal(new DateTime(DateTime.Now.Year + 1, 1, 1, 12, 0, 0), scheduled.Last().Due, TimeSpan.FromSeconds(2));

        EngineHost.SendApplicationPause(false);
        Assert.Empty(scheduled);

        // Outside the training phase, destroying the notification manager's object must schedule
        // the reminders again once the following Step applies the destroy. The new list must have
        // a different first message and still have the 31-day reminder third.
        UserData.IsTrainingFase = false;
        UnityEngine.Object.Destroy(SingletonBehaviour<NotificationManager>.Instance.gameObject);
        EngineHost.Step();
        Assert.Equal("仏像完成までもう一息だ。", scheduled[0].Message);
        Assert.Equal(2678400, scheduled[2].Seconds);
    }

    // Review request: "never" and "review" buttons save the flag, the store opens, the popup closes; the dialog's review button too
    [Fact]
    public void ReviewButtonsSaveFlagOpenStoreAndClose()
    {
        TestGame.Boot();
        TestGame.WaitForFlow();
        GameObject never = Popup("ReviewMePopup");
        CloseButton<Button_ReviewMe>(never).ReviewDisable();
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewMeDisableFlg"));
        // The never button saves the flag but must open no URL.
        Assert.Null(EngineHost.LastOpenedUrl);
        Assert.True(TestGame.RunUntil(() => never == null));

        PlayerPrefs.DeleteKey("ReviewMeDisableFlg");
        TestGame.WaitForFlow();
        GameObject review = Popup("ReviewMePopup");
        CloseButton<Button_ReviewMe>(review).ReviewUrl();
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewMeDisableFlg"));
        Assert.Equal("market://details?id=com.example.app", EngineHost.LastOpenedUrl);
        Assert.True(TestGame.RunUntil(() => review == null));

        GameObject dialog = Popup("DialogPopup");
        // The dialog's action comes from the static nowDialogFunctionKind, so it is set before
        // DetectAndExecute. The review kind must save neverShowReviewDialog and open the store
        // page.
        DialogPopup.nowDialogFunctionKind = DialogPopup.DialogFunctionKind.Review;
        TestGame.Prefab<Button_Dialog>(null, dialog.transform).DetectAndExecute();
        Assert.True(UserData.neverShowReviewDialog);
        Assert.Equal(1, PlayerPrefs.GetInt("NeverShowReviewDialog"));
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", EngineHost.LastOpenedUrl);
        EngineHost.Step();
        Assert.True(dialog == null);
    }

    // Boot releases pending achievements; the virtue total goes to the leaderboard, which is shown; achievements reset
    [Fact]
    public void LeaderboardGetsTotalVirtueAndAchievementsReset()
    {
        // Prepared before Boot on the shared singleton: Released is emptied and one pending
        // achievement numbered 7 is added. The boot must then release exactly that one and save it
        // as "7".
        AchievementManager achievements = AchievementManager.Instance;
        achievements.Released.Clear();
        achievements.Achievements.Add(new AchievementManager.AchievementData { no = 7, title = "test" });
        try
        {
            TestGame.Boot();
            TestGame.WaitForFlow();
            Assert.Equal(new[] { 7 }, achievements.Released);
            Assert.Equal("7", PlayerPrefs.GetString("Casual.GameCenter.Released"));

            LeaderboardManager board = LeaderboardManager.Instance;
            board.BestScores.Clear();
            int shows = board.ShowCount;
            // 1234.9 must reach the leaderboard as 1234, truncated rather than rounded to 1235.
            // BestScores is cleared first so index 0 holds this submission.
            UserData.TotalVirtueQuantity = 1234.9f;
            MyGameCenterManager.Instance.SubmitTotalVirtue();
            MyGameCenterManager.Instance.ShowLeaderboard();
            Assert.Equal(1234, board.BestScores[0]);
            Assert.Equal(shows + 1, board.ShowCount);

            MyGameCenterManager.Instance.OnAchieveReset();
            Assert.Empty(achievements.Released);
            Assert.False(PlayerPrefs.HasKey("Casual.GameCenter.Released"));
        }
        finally
        {
            // Runs even when an assertion fails, so the added achievement does not leak into later
            // tests through the singleton.
            achievements.Achievements.Clear();
        }
    }
}
