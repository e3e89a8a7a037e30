/*
 * Covers the game's support systems: the debug panel and console, build-mode toggles, save
 * versioning and round trips, the resource cache, CSV loading, and small visual and timing
 * components. Each test boots a fresh game with TestGame.Boot, builds components with
 * TestGame.Prefab and moves time with EngineHost.Step or Run. Saved state is read back through
 * PlayerPrefs or through the text files under persistentDataPath that SaveFile reads. Tests that
 * swap a resource or the current culture restore it in a finally block so later tests see normal
 * data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Casual;
using Dortefen.DebugConsole;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class SystemTests
{
    /// <summary>
    /// Reads a whole save file as text, so two saves can be compared exactly.
    /// </summary>
    static string SaveFile(string name) { return File.ReadAllText(Path.Combine(Application.persistentDataPath, name)); }

    // The debug panel ranks up, shows its buttons, stops saving, and clears the save back to a new game.
    [Fact]
    public void DebugPanelRanksUpStopsSavingAndClearsSave()
    {
        TestGame.Boot();
        StatusPopup status = TestGame.Prefab<StatusPopup>();
        DebugButton panel = TestGame.Prefab<DebugButton>();
        EngineHost.Step();
        // One rank-up moves the rank from 0 to 1 and updates the status text to rank 1's name.
        // From 6 it wraps back to 0.
        panel.DebugRankUp();
        Assert.Equal(1, UserData.NowRank);
        Assert.Equal(SingletonBehaviour<RankManager>.Instance.GetData(1).rankName, Get<Text>(status, "nowRankText").text);
        UserData.NowRank = 6;
        panel.DebugRankUp();
        Assert.Equal(0, UserData.NowRank);
        // The status popup's debug buttons stay hidden until DebugVisible shows them.
        Assert.All(status.debugButtonObjectArray, g => Assert.False(g.activeSelf));
        panel.DebugVisible();
        Assert.All(status.debugButtonObjectArray, g => Assert.True(g.activeSelf));

        UserData.IsOpeningAlreadyShowed = true;
        UserData.NowRank = 3;
        UserData.SaveAllUserData();
        // Snapshots the saved PlayerPrefs file before ignore mode is switched on.
        string prefs = SaveFile("PlayerPrefs.txt");
        panel.SaveIgnoreButton();
        UserData.NowRank = 5;
        UserData.NowVirtueQuantity = 99f;
        // While ignore mode is on, neither this save nor InitSave changes PlayerPrefs.txt, even
        // though rank and virtue changed. NowVirtueQuantity.txt holds 0, and a second press turns
        // the mode off.
        UserData.SaveAllUserData();
        SingletonBehaviour<SaveDataManager>.Instance.InitSave();
        Assert.Equal(prefs, SaveFile("PlayerPrefs.txt"));
        Assert.Equal("0", SaveFile("NowVirtueQuantity.txt"));
        panel.SaveIgnoreButton();
        Assert.False(SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode());

        panel.SaveClear();
        // After 0.2 seconds the cleared save reads as a new game: rank 0 in memory and saved (the
        // -1 default would reveal a missing key), the opening unseen, and the logo screen.
        EngineHost.Run(0.2f);
        Assert.Equal(0, UserData.NowRank);
        Assert.False(UserData.IsOpeningAlreadyShowed);
        Assert.Equal(0, PlayerPrefs.GetInt("NowRank", -1));
        Assert.Equal("UI_Logo", TestGame.Screen().name);
    }

    // In debug mode the console keeps the log lines and shows/hides; the FPS text reads a number.
    [Fact]
    public void DebugModeConsoleKeepsLogsAndFpsTextReads()
    {
        TestGame.Boot();
        // Removes the booted Manager so a DebugManager in debug mode can be built under the same
        // name.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("Manager"));
        ConsoleWindow console = null;
        TestGame.Prefab<DebugManager>("Manager", null, m =>
        {
            Set(m, "debugMode", true);
            GameObject child = new GameObject("DebugConsole");
            child.SetActive(false);
            child.transform.SetParent(m.transform);
            // The console object starts inactive, so its being active afterwards shows the
            // debug-mode manager switched it on.
            console = m.debugConsole = child.AddComponent<ConsoleWindow>();
        });
        Assert.True(console.gameObject.activeSelf);
        Debug.Log("console line");
        // Each logged line is kept with its type prefix, here [Log].
        Assert.Contains("[Log] console line", Get<List<string>>(console, "lines"));
        DebugButton panel = TestGame.Prefab<DebugButton>();
        panel.ShowDebugConsole();
        Assert.True(Get<bool>(console, "isVisible"));
        SingletonBehaviour<DebugManager>.Instance.HideDebugConsole();
        Assert.False(Get<bool>(console, "isVisible"));

        GameObject textObj = new GameObject("DebugText");
        GUIText gui = textObj.AddComponent<GUIText>();
        new GameObject("BG").transform.SetParent(textObj.transform);
        textObj.AddComponent<DebugText>();
        // The FPS text must never show NaN during 90 steps and ends reading 60.00 FPS.
        for (int i = 0; i < 90; i++)
        {
            EngineHost.Step();
            Assert.DoesNotContain("NaN", gui.text);
        }
        Assert.Contains("60.00 FPS", gui.text);
        // Switching drawing off disables the text and hides its BG child.
        DebugText.DrowFlg(false);
        Assert.False(gui.enabled);
        Assert.False(textObj.transform.Find("BG").gameObject.activeSelf);
    }

    // Debug-only, official-hidden and review-mode objects follow the build's mode flags.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ModeObjectsFollowBuildModes(bool on)
    {
        TestGame.Boot();
        DebugManager debug = SingletonBehaviour<DebugManager>.Instance;
        // All three flags take the same value. With on true, the debug-only and review-only
        // objects show, the official-hidden and review-hidden objects hide, and the button stops
        // being interactable; false gives the opposite.
        foreach (string flag in new[] { "debugMode", "carrierOfficialMode", "reviewMode" })
        {
            Set(debug, flag, on);
        }
        IsDebugActiveObject debugOnly = TestGame.Prefab<IsDebugActiveObject>();
        OfficialModeInActive notOfficial = TestGame.Prefab<OfficialModeInActive>();
        ReviewModeActive reviewOnly = TestGame.Prefab<ReviewModeActive>();
        ReviewModeInActive notReview = TestGame.Prefab<ReviewModeInActive>();
        ReviewModeButtonInInteractable button = TestGame.Prefab<ReviewModeButtonInInteractable>();
        EngineHost.Step();
        Assert.Equal(on, debugOnly.gameObject.activeSelf);
        Assert.Equal(!on, notOfficial.gameObject.activeSelf);
        Assert.Equal(on, reviewOnly.gameObject.activeSelf);
        Assert.Equal(!on, notReview.gameObject.activeSelf);
        Assert.Equal(!on, button.GetComponent<Button>().interactable);
    }

    // Save rule: a save written by another version is reset at boot.
    [Fact]
    public void SaveOfAnotherVersionIsResetAtBoot()
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        UserData.NowRank = 4;
        UserData.WoodBuddhaQuantity[2] = 3;
        UserData.SaveAllUserData();
        // Stores a version string that differs from MainScene.VerNo, so the reboot that keeps the
        // save resets rank and quantities, rewrites VerNo and starts at the logo.
        PlayerPrefs.SetString("VerNo", "0.9.0");
        TestGame.Boot(keepSave: true);
        Assert.Equal(0, UserData.NowRank);
        Assert.Equal(0, UserData.WoodBuddhaQuantity[2]);
        Assert.Equal(MainScene.VerNo, PlayerPrefs.GetString("VerNo"));
        Assert.Equal("0", PlayerPrefs.GetString("WoodBuddhaQuantity").Split(',')[2]);
        Assert.Equal("UI_Logo", TestGame.Screen().name);
    }

    // Save rule: arrays, dates and the field virtue saved on the way to the collection survive a restart.
    [Fact]
    public void SaveRoundTripsArraysDatesAndFieldVirtue()
    {
        TestGame.Boot();
        // A fixed time, plus the same time 30 hours later, checks that dates survive to the exact
        // second.
        DateTime oracle = new DateTime(2020, 5, 6, 7, 8, 9);
        UserData.IsOpeningAlreadyShowed = true;
        UserData.WoodBuddhaQuantity[19] = 2;
        UserData.lastBuddhaMaterial[3] = 1;
        UserData.isTutorialShowed[5] = true;
        UserData.isEndingShowed[1] = true;
        UserData.LastOracleTime = oracle;
        UserData.lastShareRewardGetTime = oracle.AddHours(30);
        UserData.SaveAllUserData();
        // The field virtue is set after SaveAllUserData, so it reaches the save only through the
        // flow to the collection.
        UserData.NowVirtueQuantityOnField = 2;
        UserData.NowVirtuePositionsOnField[0] = new Vector2(120f, 300f);
        UserData.NowVirtuePositionsOnField[1] = new Vector2(-200.5f, 255f);
        PageFlowManager.Instance.Flow(new FlowLogic_ToCollection { NextScreenId = "Collection" }, PageFlowConst.PageFlowFadePattern.None, PageFlowConst.PageFlowPattern.Normal);
        TestGame.WaitForFlow();

        TestGame.Boot(keepSave: true);
        Assert.Equal(2, UserData.WoodBuddhaQuantity[19]);
        // Array lengths survive as well: 20 statue counts and 30 field positions.
        Assert.Equal(20, UserData.WoodBuddhaQuantity.Length);
        Assert.Equal(1, UserData.lastBuddhaMaterial[3]);
        Assert.True(UserData.isTutorialShowed[5]);
        Assert.Equal(new[] { false, true, false }, UserData.isEndingShowed);
        Assert.Equal(oracle, UserData.LastOracleTime);
        Assert.Equal(oracle.AddHours(30), UserData.lastShareRewardGetTime);
        Assert.Equal(2, UserData.NowVirtueQuantityOnField);
        Assert.Equal(30, UserData.NowVirtuePositionsOnField.Length);
        Assert.Equal(new Vector2(120f, 300f), UserData.NowVirtuePositionsOnField[0]);
        Assert.Equal(new Vector2(-200.5f, 255f), UserData.NowVirtuePositionsOnField[1]);
    }

    // Loads are cached until the cache is cleared; the sample table finds its row by level.
    [Fact]
    public void ResourceCacheAndSampleTable()
    {
        TestGame.Boot();
        ResourcesLoadManager loader = SingletonBehaviour<ResourcesLoadManager>.Instance;
        GameObject first = new GameObject("Cached"), second = new GameObject("Cached");
        EngineHost.PutResource("Prefabs/Test/Cached", first);
        // The uncached load returns first without filling the cache, so the next cached load
        // returns second. second then stays cached even after first is put back, until the cache
        // is cleared.
        Assert.Same(first, loader.getGameObjDontCache("Prefabs/Test/Cached"));
        EngineHost.PutResource("Prefabs/Test/Cached", second);
        Assert.Same(second, loader.getGameObj("Prefabs/Test/Cached"));
        EngineHost.PutResource("Prefabs/Test/Cached", first);
        Assert.Same(second, loader.getGameObj("Prefabs/Test/Cached"));
        loader.clearGameObjHash();
        Assert.Same(first, loader.getGameObj("Prefabs/Test/Cached"));

        SampleCsvDataReader reader = TestGame.Prefab<SampleCsvDataReader>();
        reader.Init();
        // Level 2's row is found, and level 9 has no row, so it reads as null.
        Assert.Equal("修行僧", reader.GetData(2).name);
        Assert.Equal(2f, reader.GetData(2).fast);
        Assert.Null(reader.GetData(9));
    }

    // Rule: quoted fields keep commas and doubled quotes; a dot decimal reads the same on a comma-decimal device; a bad row drops itself and every row after it; an open quote fails.
    [Fact]
    public void CsvQuotingAndBadRows()
    {
        TestGame.Boot();
        string path = SampleCsvDataReader.DATA_FILE_PATH;
        SampleCsvDataReader reader = TestGame.Prefab<SampleCsvDataReader>();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Row 1 has a quoted field with a comma and doubled quotes, spaces around it, text
            // after the closing quote and a CRLF ending. Row 2 has padded fields, row 3 a
            // non-number, and row 4 comes after it.
            EngineHost.PutResource(path, new TextAsset(" \"a, \"\"b\"\"\" x,1,1.5\r\nplain , 2 ,2\nbad,x,3\nlate,4,4\n"));
            List<List<string>> rows = CSVReader.ReadCsv(path);
            // ReadCsv keeps all four rows. The quoted field reads a, "b", with the spaces and the
            // text after the closing quote dropped, and padding is trimmed.
            Assert.Equal(4, rows.Count);
            Assert.Equal(new[] { "a, \"b\"", "1", "1.5" }, rows[0]);
            Assert.Equal(new[] { "plain", "2", "2" }, rows[1]);
            // fr-FR writes decimals with a comma, yet 1.5 still reads as 1.5, so the reader does
            // not follow the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR"); // a device whose decimals take a comma
            reader.Init();
            Assert.Equal("a, \"b\"", reader.GetData(1).name);
            Assert.Equal(1.5f, reader.GetData(1).fast);
            // Init keeps levels 1 and 2 and drops the bad row 3 and row 4 after it, logging the
            // bad line's number and text.
            Assert.NotNull(reader.GetData(2));
            Assert.Null(reader.GetData(3));
            Assert.Null(reader.GetData(4));
            Assert.Contains(TestGame.Log, l => l.Contains("loadData:line=[3], lineStr=[bad,x,3]"));

            // A quote left open at the end of the text throws a UnityException.
            EngineHost.PutResource(path, new TextAsset("ok,1,1\n\"open,2,2"));
            Assert.Throws<UnityException>(() => CSVReader.ReadCsv(path));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            EngineHost.PutResource(path, null);
        }
    }

    // Rule: a missing path throws "File Not Found!!" (or gives null when told not to throw); a missing table reads as no rows.
    [Fact]
    public void MissingPathsFailAsTheirLoadersSay()
    {
        TestGame.Boot();
        ResourcesLoadManager loader = SingletonBehaviour<ResourcesLoadManager>.Instance;
        // Registers the path as missing. getGameObj throws with the path in its message, or
        // returns null when passed false, and ReadCsv gives an empty list for an unknown table.
        EngineHost.PutMissing("Prefabs/Test/Missing");
        Exception e = Assert.Throws<Exception>(() => loader.getGameObj("Prefabs/Test/Missing"));
        Assert.Equal("File Not Found!! [File Name] -> Prefabs/Test/Missing", e.Message);
        Assert.Null(loader.getGameObj("Prefabs/Test/Missing", false));
        Assert.Empty(CSVReader.ReadCsv("Csv/NoSuchTable"));
    }

    // Gradient colours vertices bottom to top, SortingLayer sets every renderer, CubeControl turns its target.
    [Fact]
    public void GradientSortingLayerAndCube()
    {
        TestGame.Boot();
        Gradient gradient = TestGame.Prefab<Gradient>();
        List<UIVertex> verts = new List<UIVertex>();
        // Vertices at y -10, 30 and 10 get red 0, 255 and 127. The lowest gets 0 and the highest
        // 255, and 10 lies halfway, (10+10)/(30+10) = 0.5, giving 127. Alpha becomes 255.
        foreach (float y in new[] { -10f, 30f, 10f })
        {
            verts.Add(new UIVertex { position = new Vector3(0, y), color = new Color32(9, 9, 9, 9) });
        }
        gradient.ModifyVertices(verts);
        Assert.Equal(new byte[] { 0, 255, 127 }, verts.ConvertAll(v => v.color.r).ToArray());
        Assert.Equal(255, verts[2].color.a);
        // Once disabled, the gradient leaves vertices alone, so the reset vertex keeps red 9.
        gradient.enabled = false;
        verts[0] = new UIVertex { position = verts[0].position, color = new Color32(9, 9, 9, 9) };
        gradient.ModifyVertices(verts);
        Assert.Equal(9, verts[0].color.r);

        SortingLayer sorting = TestGame.Prefab<SortingLayer>(null, null, s =>
        {
            Set(s, "layerName", "Effect");
            Set(s, "orderInLayer", 3);
            s.gameObject.AddComponent<Renderer>();
        });
        // The object carries two renderers, one added in setup, and both get the layer and every
        // later OrderInLayer value.
        Renderer[] renderers = sorting.GetComponents<Renderer>();
        Assert.Equal(2, renderers.Length);
        Assert.All(renderers, r => Assert.Equal("Effect", r.sortingLayerName));
        sorting.OrderInLayer = 7;
        Assert.All(renderers, r => Assert.Equal(7, r.sortingOrder));

        CubeControl cube = TestGame.Prefab<CubeControl>();
        Transform target = Get<Transform>(cube, "objTransform");
        // Two frames of 1/60 second must equal two turns of Euler(2, 2, 2) composed, compared on w
        // and x to four decimals.
        EngineHost.Run(2f / 60f);
        Quaternion expected = Quaternion.Euler(2f, 2f, 2f) * Quaternion.Euler(2f, 2f, 2f);
        Assert.Equal(expected.w, target.localRotation.w, 4);
        Assert.Equal(expected.x, target.localRotation.x, 4);
    }

    // ShakeObject shakes on enable (or only from the second enable) and settles; the intensive lines shake without end.
    [Fact]
    public void ShakesOnEnableAndLinesShakeForever()
    {
        TestGame.Boot();
        // A fixed seed makes the random shake offsets repeat across runs.
        EngineHost.Seed(3);
        ShakeObject shake = TestGame.Prefab<ShakeObject>(null, null, s => s.shakeTime = 0.5f);
        EngineHost.Run(0.1f);
        Assert.NotEqual(Vector3.zero, shake.transform.position);
        // By 0.6 seconds the 0.5-second shake has removed its iTween and returned to the origin.
        // With onEnabled false, no tween starts until the object is disabled and enabled again.
        EngineHost.Run(0.5f);
        Assert.Null(shake.GetComponent<iTween>());
        Assert.Equal(Vector3.zero, shake.transform.position);
        ShakeObject later = TestGame.Prefab<ShakeObject>(null, null, s => s.onEnabled = false);
        Assert.Null(later.GetComponent<iTween>());
        later.gameObject.SetActive(false);
        later.gameObject.SetActive(true);
        Assert.NotNull(later.GetComponent<iTween>());

        IntensiveLineController lines = TestGame.Prefab<IntensiveLineController>();
        // After 3 seconds the lines' iTween is still present, and their position stays within 20
        // of (-10, -10) on each axis without resting exactly on it.
        EngineHost.Run(3f);
        Assert.NotNull(lines.GetComponent<iTween>());
        Vector3 p = lines.transform.localPosition;
        Assert.InRange(p.x, -30f, 10f);
        Assert.InRange(p.y, -30f, 10f);
        Assert.NotEqual(new Vector3(-10, -10), p);
    }

    // DelayDestroy, DelayInActive and DelayActive (woken through DelayActiveBase) act after their delay.
    [Fact]
    public void DelayedDestroyInactiveAndActive()
    {
        TestGame.Boot();
        DelayDestroy doomed = TestGame.Prefab<DelayDestroy>(null, null, d => d.delayTime = 0.5f);
        DelayInActive blink = TestGame.Prefab<DelayInActive>(null, null, d => d.delayTime = 0.3f);
        DelayActive[] sleepers = new DelayActive[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject go = new GameObject("Sleeper" + i);
            go.SetActive(false);
            sleepers[i] = go.AddComponent<DelayActive>();
            sleepers[i].delayTime = 0.1f + 0.2f * i;
            DelayActiveBase.Instance.wakeUp(sleepers[i]);
        }
        // Delays are 0.5 for the destroy, 0.3 for the deactivate, and 0.1 and 0.3 for the two
        // sleepers. At 0.2 seconds only sleeper 0 has woken.
        EngineHost.Run(0.2f);
        Assert.True(blink.gameObject.activeSelf);
        Assert.True(sleepers[0].gameObject.activeSelf);
        Assert.False(sleepers[1].gameObject.activeSelf);
        // With DelayActiveBase switched off, sleeper 1 is still inactive at the end even though
        // its 0.3 seconds passed long before.
        DelayActiveBase.Instance.gameObject.SetActive(false);
        EngineHost.Run(0.2f);
        Assert.False(blink.gameObject.activeSelf);
        Assert.NotNull(doomed.gameObject);
        EngineHost.Run(0.2f);
        Assert.True(doomed == null);
        // Re-enabling the blink object starts its 0.3-second delay again, and it is off once more
        // within 0.4 seconds.
        blink.gameObject.SetActive(true);
        EngineHost.Run(0.4f);
        Assert.False(blink.gameObject.activeSelf);
        Assert.False(sleepers[1].gameObject.activeSelf);
    }

    // OnEnableEvent fires on every enable; Button_HideButtons hides and shows the detail view's buttons.
    [Fact]
    public void OnEnableEventAndHideButtons()
    {
        TestGame.Boot();
        int fired = 0;
        OnEnableEvent onEnable = TestGame.Prefab<OnEnableEvent>(null, null, e =>
        {
            e.onEnabled = new UnityEvent();
            e.onEnabled.AddListener(() => fired++);
        });
        onEnable.gameObject.SetActive(false);
        onEnable.gameObject.SetActive(true);
        // The count of 2 covers the enable when the object was built plus the re-enable.
        Assert.Equal(2, fired);

        DetailViewManager view = TestGame.Prefab<DetailViewManager>();
        Button_HideButtons hide = TestGame.Prefab<Button_HideButtons>();
        EngineHost.Step();
        GameObject[] buttons = Get<GameObject[]>(view, "buttons");
        // Hide switches off every detail view button and clears isButtonsActive. Show restores
        // both, along with the name object.
        hide.Hide();
        Assert.False(view.isButtonsActive);
        Assert.All(buttons, b => Assert.False(b.activeSelf));
        hide.Show();
        Assert.True(view.isButtonsActive);
        Assert.All(buttons, b => Assert.True(b.activeSelf));
        Assert.True(Get<GameObject>(view, "nameObject").activeSelf);
    }
}
