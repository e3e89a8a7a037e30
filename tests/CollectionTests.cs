/*
 * Exercises the collection shelf, detail view, oracle, status popup and share buttons. Each test
 * starts with a fresh Boot, builds the prefabs it needs, and advances the engine host. It then
 * reads private fields back with Get and saved values with PlayerPrefs. Several tests share two
 * helpers: ShareOnTwitter drives the Twitter share path, and PutStatusPopup builds the status
 * popup. Many tests end by checking that a share raised the saved VirtueCreateMax from its boot
 * value to 15.
 */
using System;
using System.IO;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class CollectionTests
{
    /// <summary>
    /// Finds a scene root by name. GameObject.Find returns null for a missing or inactive object,
    /// so reading transform throws if the boot has not created that root.
    /// </summary>
    static Transform Root(string name) { return GameObject.Find(name).transform; }

    /// <summary>
    /// Registers a StatusPopup prefab. Its close button is wired to the popup and uses a disabled
    /// 0.1 s tweener as the close animation, so Close finishes within the short runs used after it.
    /// </summary>
    static void PutStatusPopup()
    {
        TestGame.PutPrefab<StatusPopup>("Popup/StatusPopup", p =>
        {
            uTools.uTweener tween = p.gameObject.AddComponent<uTools.uTweener>();
            tween.enabled = false;
            tween.duration = 0.1f;
            Button_Status close = new GameObject("CloseButton").AddComponent<Button_Status>();
            close.transform.SetParent(p.transform);
            close.closePopupObj = p.gameObject;
            close.closeAnimation = tween;
        });
    }

    // The shelf lights owned statues, silhouettes the others, marks unread ones new, sets the notices
    [Fact]
    public void CollectionShelfLightsOwnedAndDarkensOthers()
    {
        TestGame.Boot();
        // Statue 2 is owned in wood and unread, statue 5 is owned in gold and already read, and
        // statue 0 is not owned. This gives one case each for lit-and-new, lit-only and
        // silhouette.
        UserData.WoodBuddhaQuantity[2] = 1;
        UserData.GoldBuddhaQuantity[5] = 1;
        UserData.isBuddhaInformationShowed[5] = true;
        BuddhaDataManager data = SingletonBehaviour<BuddhaDataManager>.Instance;
        CollectionManager shelf = TestGame.Prefab<CollectionManager>("UI_Collection", Root("UIScreenParent"), c =>
        {
            // The prefab buttons get an Image and a Button here, so the shelf has components to
            // color and enable.
            foreach (GameObject b in Get<GameObject[]>(c, "buttons")) { b.AddComponent<Image>(); b.AddComponent<Button>(); }
            Sprite[] sprites = Get<Sprite[]>(c, "statueSprites");
            // Sprite names are built from StatueOnShelf, the statue's imageName and the material.
            // The first ten slots hold wood and the next ten gold, so statue 5's gold sprite is
            // slot 15.
            for (int i = 0; i < 10; i++)
            {
                sprites[i].name = "StatueOnShelf" + data.GetData(i).imageName + "wood";
                sprites[10 + i].name = "StatueOnShelf" + data.GetData(i).imageName + "gold";
            }
        });
        EngineHost.Run(0.5f);

        GameObject[] buttons = Get<GameObject[]>(shelf, "buttons");
        Transform wood = buttons[2].transform, gold = buttons[5].transform, none = buttons[0].transform;
        // An owned statue gets its material's sprite, full white color, an enabled button and a
        // CollectionLight child. The New marker appears only while its information is unread.
        Assert.Equal("StatueOnShelf03_wood", wood.GetComponent<Image>().sprite.name);
        Assert.Equal(new Color(1, 1, 1, 1), wood.GetComponent<Image>().color);
        Assert.True(wood.GetComponent<Button>().enabled);
        Assert.NotNull(wood.Find("CollectionLight/New"));
        Assert.Equal("StatueOnShelf06_gold", gold.GetComponent<Image>().sprite.name);
        Assert.NotNull(gold.Find("CollectionLight"));
        Assert.Null(gold.Find("CollectionLight/New"));
        // An unowned statue is drawn as a black silhouette, with its button disabled and no light.
        Assert.Equal(new Color(0, 0, 0, 1), none.GetComponent<Image>().color);
        Assert.False(none.GetComponent<Button>().enabled);
        Assert.Null(none.Find("CollectionLight"));
        GameObject[] notices = Get<GameObject[]>(shelf, "noticeObjects");
        Assert.True(notices[0].activeSelf && notices[1].activeSelf);
        SoundManager sound = SoundManager.Instance;
        // The collection screen must switch the BGM to the id converted from its track name and
        // show the banner ad.
        Assert.Equal(sound.ConvertStringBgmIdToInt("bg_butukoreteme"), sound.GetPlayingBGMID());
        Assert.True(Casual.Advertisements.AdManager.isBannerAdShowing);
    }

    // The detail view shows the statue's texts, saves it as seen, and its buttons change and save name, material, background; its share names the statue and grants the reward
    [Fact]
    public void DetailViewShowsStatueAndSavesItsSettings()
    {
        TestGame.Boot();
        // Two wood statues and one gold statue of id 3 must add up to the count text's leading 3.
        UserData.WoodBuddhaQuantity[3] = 2;
        UserData.GoldBuddhaQuantity[3] = 1;
        // The button call is checked only for the game state change. The view and info panel are
        // then built by hand, and one Step runs their start-up.
        TestGame.Prefab<Button_StatueDetailView>().ViewStatueDetail(3);
        Assert.Equal(MainGameManager.GameState.DetailView, MainGameManager.NowGameState);
        DetailViewManager view = TestGame.Prefab<DetailViewManager>("UI_DetailView", Root("UIScreenParent"));
        BuddhaInfoController info = TestGame.Prefab<BuddhaInfoController>("BuddhaInformation", view.transform);
        Button_BuddhaInformation panel = info.gameObject.AddComponent<Button_BuddhaInformation>();
        EngineHost.Step();

        BuddhaData data = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(3);
        Assert.Equal(data.name, Get<Text>(info, "buddhaNameText").text);
        Assert.Equal(data.spelling, Get<Text>(info, "buddhaSpellText").text);
        Assert.Equal("3体", Get<Text>(info, "statueCount").text);
        Assert.True(UserData.isBuddhaInformationShowed[3]);
        // Seen flags are saved as one comma-joined string indexed by statue id, so element 3 is
        // this statue's flag.
        Assert.Equal("True", PlayerPrefs.GetString("IsBuddhaInformationShowed").Split(',')[3]);

        GameObject nameObject = Get<GameObject>(view, "nameObject");
        GameObject button = Get<GameObject[]>(view, "buttons")[0];
        // Opening the information panel hides the name, the first button and the view's button
        // state, and after 0.3 s the panel sits at x = -10. Hiding brings all three back at once,
        // without running the engine.
        panel.ShowBuddhaInformation();
        EngineHost.Run(0.3f);
        Assert.False(view.isButtonsActive || button.activeSelf || nameObject.activeSelf);
        Assert.Equal(-10f, panel.transform.localPosition.x, 2);
        panel.HideBuddhaInformation();
        Assert.True(view.isButtonsActive && button.activeSelf && nameObject.activeSelf);

        // After Show the name is hidden, and the setting is saved as 0 under IsBuddhaNameVisible.
        TestGame.Prefab<Button_NameVisible>().Show();
        Assert.False(UserData.isBuddhaNameVisible || nameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("IsBuddhaNameVisible"));

        Image statue = Get<Image>(view, "statueImage");
        // The statue shows wood first. Change moves it to material 1 and saves per-statue
        // materials in the same comma-joined form as the seen flags.
        Assert.Equal("04_wood", statue.sprite.name);
        TestGame.Prefab<Button_ChangeMaterial>().Change();
        Assert.Equal(1, UserData.lastBuddhaMaterial[3]);
        Assert.Equal("1", PlayerPrefs.GetString("LastBuddhaMaterial").Split(',')[3]);
        Assert.Equal("04_gold", statue.sprite.name);

        // Background index 1 is stored both in UserData and under its own PlayerPrefs key, and the
        // sprite named 1 is shown.
        TestGame.Prefab<Button_ChangeBackground>().Change();
        Assert.Equal(1, UserData.lastCorrectionBackgroundImageID);
        Assert.Equal(1, PlayerPrefs.GetInt("LastCorrectionBackgroundImageID"));
        Assert.Equal("1", Get<Image>(view, "backgroundImage").sprite.name);

        // The detail view share puts the statue name before the shared suffix and logs a Twitter
        // event for this screen. It also raises the saved cap to 15.
        ShareOnTwitter(view.transform);
        Assert.Equal(data.name + "なう。 #出家なう。 \n", SocialConnector.LastShare.Text);
        Assert.Equal("event:Twitter/DetailView/Share", Dortefen.Analytics.SimpleGoogleAnalytics.Instance.Hits.FindLast(h => h.StartsWith("event:")));
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
    }

    // A share button on the screen, tapped for Twitter; runs until the share is handed over.
    static void ShareOnTwitter(Transform screen)
    {
        // The share count is taken before the tap. The engine then runs for up to 3 s until
        // exactly one more share has been handed over, so callers can read
        // SocialConnector.LastShare afterwards.
        int count = SocialConnector.ShareCount;
        TestGame.Prefab<Button_Share>(null, screen).OpenTwitter();
        Assert.True(TestGame.RunUntil(() => SocialConnector.ShareCount == count + 1, 3f));
    }

    // The oracle draws a weighted fortune and today's statue, saves it, and is not offered again the same day; its share names the fortune and grants the reward
    [Fact]
    public void OracleDrawsFortuneOncePerDay()
    {
        TestGame.Boot();
        // Statue 5 is set as the last oracle statue, so the new draw can be checked to pick a
        // different one.
        UserData.LastOracleBuddhaId = 5;
        Assert.True(TimeManager.Instance.IsOracleAvailable());
        TestGame.PutPrefab<OracleController>("Popup/OraclePopup", o =>
        {
            Sprite[] texts = Get<Sprite[]>(o, "oracleTextSprites");
            // The fortune text sprites are named OracleText_01 to OracleText_09. Fortune index 0
            // therefore matches OracleText_01, that is, the index plus one.
            for (int i = 0; i < 9; i++) texts[i].name = "OracleText_0" + (i + 1);
        });
        // A fixed seed makes the draw repeat the same way on every run.
        EngineHost.Seed(7);
        TestGame.Prefab<Button_Oracle>().ShowOracle();
        EngineHost.Step();

        OracleController oracle = OracleController.Instance;
        Assert.Equal(Root("UIPopupParent"), oracle.transform.parent);
        // The drawn fortune name must be one of OracleData.fortuneName, and its index chooses the
        // sprite.
        int fortune = Array.IndexOf(OracleData.fortuneName, OracleController.lastFortuneName);
        Assert.True(fortune >= 0);
        Assert.Equal("OracleText_0" + (fortune + 1), Get<Image>(oracle, "fortuneImage").sprite.name);
        foreach (string field in new[] { "workFortuneText", "loveFortuneText", "moneyFortuneText" })
        {
            // Each detail text must be a grade whose incidence is above zero for the drawn
            // fortune. A grade the table rules out for that fortune fails the test.
            int grade = Array.IndexOf(OracleData.detailFotuneName, Get<Text>(oracle, field).text);
            Assert.True(grade >= 0 && OracleData.detailFortuneIncidence[fortune, grade] > 0);
        }
        int id = UserData.LastOracleBuddhaId;
        // Today's statue must lie in 0 to 17, differ from the previous one, and be saved to
        // PlayerPrefs.
        Assert.True(id >= 0 && id < 18 && id != 5);
        Assert.Equal(id, PlayerPrefs.GetInt("LastOracleBuddhaId"));
        Assert.Equal(SingletonBehaviour<BuddhaDataManager>.Instance.GetData(id).name, Get<Text>(oracle, "todaysBuddhaText").text);

        int[] counts = new int[9];
        // Each fortune's count over 3200 draws must fall between 70 and 130 times its incidence.
        // For an incidence of 4, that is 280 to 520 draws.
        for (int i = 0; i < 3200; i++) counts[oracle.GetRandomFortuneNameIdFromIncidence()]++;
        for (int i = 0; i < 9; i++) Assert.InRange(counts[i], OracleData.fortuneIncidence[i] * 70, OracleData.fortuneIncidence[i] * 130);

        // Saving the oracle time closes the oracle for the rest of the day and stores the time in
        // its ToString form.
        TimeManager.Instance.SaveOracleTime();
        Assert.False(TimeManager.Instance.IsOracleAvailable());
        Assert.Equal(UserData.LastOracleTime.ToString(), PlayerPrefs.GetString("LastOracleTime"));

        ShareOnTwitter(oracle.transform);
        // The oracle share text is the fortune name followed by the same suffix as the detail view
        // share.
        Assert.Equal(OracleController.lastFortuneName + "なう。 #出家なう。 \n", SocialConnector.LastShare.Text);
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
    }

    // Rule (TimeManager): the oracle comes back on the next UTC day, not the same day
    [Theory]
    [InlineData("todayStart", false)]
    [InlineData("tomorrow", false)]
    [InlineData("yesterdayEnd", true)]
    [InlineData("lastYearEnd", true)]
    public void OracleIsOfferedOncePerDay(string when, bool available)
    {
        TestGame.Boot();
        // Every case is relative to the start of the current UTC day. The very start of today and
        // any time tomorrow keep the oracle closed. One tick before today, or the last tick of
        // last year, opens it.
        DateTime today = DateTime.UtcNow.Date;
        UserData.LastOracleTime = when == "todayStart" ? today
            : when == "tomorrow" ? today.AddDays(1)
            : when == "yesterdayEnd" ? today.AddTicks(-1)
            : new DateTime(today.Year, 1, 1).AddTicks(-1);
        Assert.Equal(available, TimeManager.Instance.IsOracleAvailable());
    }

    // The status popup shows the totals; the share reward raises the virtue cap once per cooldown up to 30; Close closes
    [Fact]
    public void StatusPopupShowsTotalsGrantsShareRewardAndCloses()
    {
        TestGame.Boot();
        // A total of 1234.9 must show as 1,234, so the fraction is dropped rather than rounded and
        // thousands are grouped.
        UserData.TotalVirtueQuantity = 1234.9f;
        UserData.NowRank = 2;
        UserData.TransmigrationCount = 3;
        PutStatusPopup();
        // The controller instance is read before the popup exists, and the share reward is granted
        // through it rather than through the popup.
        StatusInfoController controller = StatusInfoController.Instance;
        TestGame.Prefab<Button_Status>().ShowStatus();
        EngineHost.Step();

        StatusPopup popup = StatusPopup.Instance;
        Assert.Equal(Root("UIPopupParent"), popup.transform.parent);
        Assert.Equal("1,234 徳", Get<Text>(popup, "totalVirtueText").text);
        Assert.Equal(SingletonBehaviour<RankManager>.Instance.GetData(2).rankName, Get<Text>(popup, "nowRankText").text);
        Assert.Equal("3 回", Get<Text>(popup, "transmigrationCountText").text);
        Assert.True(Get<GameObject[]>(popup, "noticeObjects")[1].activeSelf);

        // The first grant adds 5 to the boot value, reaching 15, and stores the grant time. A
        // second call right away is inside the cooldown and leaves 15. With the cap at 28 and the
        // last grant two days back, 28 + 5 = 33 is held to 30.
        controller.GetShareReward();
        Assert.Equal(15, UserData.virtueCreateMax);
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
        Assert.Equal(UserData.lastShareRewardGetTime.ToString(), PlayerPrefs.GetString("LastShareRewardGetTime"));
        controller.GetShareReward();
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
        UserData.virtueCreateMax = 28;
        UserData.lastShareRewardGetTime = DateTime.UtcNow.AddDays(-2);
        controller.GetShareReward();
        Assert.Equal(30, PlayerPrefs.GetInt("VirtueCreateMax"));

        // Close plays the short tween. After 0.3 s the popup is destroyed, which Unity's
        // overloaded == reports as null, and the popup flag is cleared.
        popup.GetComponentInChildren<Button_Status>().Close();
        EngineHost.Run(0.3f);
        Assert.True(popup == null);
        Assert.False(PopupManager.isPopupCreated);
    }

    // Rule (TimeManager): the share reward comes back only after more than 24 hours, except at the starting cap of 10
    [Theory]
    [InlineData(15, -86340, false)]
    [InlineData(15, -86460, true)]
    [InlineData(10, 0, true)]
    public void ShareRewardHasA24HourCooldown(int max, int secondsAgo, bool available)
    {
        TestGame.Boot();
        UserData.virtueCreateMax = max;
        // 86340 s is one minute under 24 hours and 86460 s one minute over, so both sides of the
        // boundary are tested. At cap 10 the reward is open even when granted just now.
        UserData.lastShareRewardGetTime = DateTime.UtcNow.AddSeconds(secondsAgo);
        Assert.Equal(available, TimeManager.Instance.IsShareRewardAvailable());
        StatusInfoController.Instance.GetShareReward();
        // When the reward is available GetShareReward adds 5; otherwise the cap stays as it was.
        Assert.Equal(available ? max + 5 : max, UserData.virtueCreateMax);
    }

    // Twitter, LINE and Facebook capture the screen, hand the share over and grant the reward (on the status popup, after its tap)
    [Fact]
    public void ShareButtonsCaptureShareAndReward()
    {
        TestGame.Boot();
        Button_Share share = TestGame.Prefab<Button_Share>();
        // The capture is written to image.png under persistentDataPath, and that path is handed
        // over with the share.
        string image = Application.persistentDataPath + "/image.png";
        int count = SocialConnector.ShareCount;

        // nowUIName chooses the message. Training gets its fixed text, and Status gets the current
        // rank name.
        CommonUtil.nowUIName = "Training";
        share.OpenTwitter();
        Assert.True(TestGame.RunUntil(() => SocialConnector.ShareCount == count + 1, 3f));
        Assert.Equal("徳積みなう。 #出家なう。 \n", SocialConnector.LastShare.Text);
        Assert.Equal(image, SocialConnector.LastShare.ImagePath);
        Assert.True(File.Exists(image));
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
        EngineHost.Step();
        Assert.Null(Root("UIPopupParent").Find("BoseLogoIcon"));

        // Backdating the last grant by two days reopens the reward, so each share can add 5 again:
        // 15, then 20, then 25.
        UserData.lastShareRewardGetTime = DateTime.UtcNow.AddDays(-2);
        CommonUtil.nowUIName = "Status";
        share.OpenLine("Status");
        Assert.True(TestGame.RunUntil(() => SocialConnector.ShareCount == count + 2, 3f));
        Assert.Equal(SingletonBehaviour<RankManager>.Instance.GetData(UserData.NowRank).rankName + "なう。 #出家なう。 \n", SocialConnector.LastShare.Text);
        Assert.Equal(20, PlayerPrefs.GetInt("VirtueCreateMax"));

        UserData.lastShareRewardGetTime = DateTime.UtcNow.AddDays(-2);
        PutStatusPopup();
        PopupManager.CreatePopup("StatusPopup");
        EngineHost.Step();
        share.OpenFacebook();
        Assert.True(TestGame.RunUntil(() => SocialConnector.ShareCount == count + 3, 3f));
        // The Facebook share is handed over with an empty text. With the status popup open, the
        // reward waits, and the cap stays at 20 until HideBigHideButton hides the big button and
        // saves 25.
        Assert.Equal("", SocialConnector.LastShare.Text);
        Assert.True(StatusPopup.Instance.bigHideButtonObj.activeSelf);
        Assert.Equal(20, UserData.virtueCreateMax);
        share.HideBigHideButton();
        Assert.False(StatusPopup.Instance.bigHideButtonObj.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("VirtueCreateMax"));
    }

    // The result screen shares its 256x256 shot
    [Fact]
    public void ResultSharesItsShot()
    {
        TestGame.Boot();
        // The object is built inactive so that the camera is assigned before the component's Awake
        // and OnEnable run on activation.
        GameObject shot = new GameObject("SocialScreenShot");
        shot.SetActive(false);
        shot.AddComponent<SocialScreenShot>().screenShotCamera = new GameObject("ScreenShotCamera").AddComponent<Camera>();
        shot.SetActive(true);
        Button_Share.shareMessage = "完成なう。 #出家なう。 \n";
        TestGame.Prefab<Button_Result>().Share();
        string path = Application.temporaryCachePath + "/ScreenShot.png";
        // The text must start with the preset shareMessage followed by an [iOS] line. Url stays
        // null, so nothing is passed in that field.
        Assert.StartsWith("完成なう。 #出家なう。 \n[iOS] https://ios.app.example/", SocialConnector.LastShare.Text);
        Assert.Null(SocialConnector.LastShare.Url);
        Assert.Equal(path, SocialConnector.LastShare.ImagePath);
        byte[] png = File.ReadAllBytes(path);
        // Bytes 16 to 19 of a PNG hold the big-endian width from its IHDR chunk, so this checks
        // that the saved shot is 256 pixels wide.
        Assert.Equal(256, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
    }
}
