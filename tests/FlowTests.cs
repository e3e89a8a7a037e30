/*
 * Drives page flows, popups, dialogs, pause, the logo and sound through a booted TestGame. After
 * each transition it checks the screen, game state, banner ad flag and saved values. Flows start
 * either directly through PageFlowManager or from buttons whose flowLogic is a TextAsset named
 * after a flow logic class. TestGame.WaitForFlow or RunUntil then advance the engine until the
 * flow or the close animation ends. After a flow the screen must be the only child of the screen
 * root, and popups live under UIPopupParent.
 */
using System.Collections.Generic;
using System.Linq;
using Casual.Advertisements;
using Casual.DalbezoLogo;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using State = MainGameManager.GameState;

public class FlowTests
{
    static PageFlowManager Pfm { get { return PageFlowManager.Instance; } }
    static Transform PopupRoot { get { return GameObject.Find("UIPopupParent").transform; } }
    static SoundManager Sm { get { return SoundManager.Instance; } }
    /// <summary>
    /// Returns a TextAsset that carries only a name; flow buttons read it as the flow logic class
    /// to run.
    /// </summary>
    static TextAsset Asset(string name) { TextAsset a = new TextAsset(); a.name = name; return a; }

    // A restart after leaving during a statue get replays the rank-up story once, then resumes training.
    [Fact]
    public void RestartAfterIllegalExitReplaysRankUpStoryOnce()
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        // With the illegal-exit flag saved at rank 2, the next boot must play the after-rank-up
        // story 3-4, hide the banner and save the flag as 0. A third boot then goes straight to
        // training with the banner back.
        UserData.NowRank = 2;
        UserData.isIllegalExitFromGetBuddha = true;
        UserData.SaveAllUserData();
        TestGame.Boot(keepSave: true);
        Assert.Equal("UI_Story", TestGame.Screen().name);
        Assert.Equal(State.StoryAfterRankUp, MainGameManager.NowGameState);
        Assert.Equal(3, UserData.NowStoryMajorID);
        Assert.Equal(4, UserData.NowStoryMinorID);
        Assert.Equal(0, PlayerPrefs.GetInt("IsIllegalExitFromGetBuddha"));
        Assert.False(AdManager.isBannerAdShowing);

        TestGame.Boot(keepSave: true);
        Assert.Equal("UI_Training", TestGame.Screen().name);
        Assert.Equal(State.Training, MainGameManager.NowGameState);
        Assert.True(AdManager.isBannerAdShowing);
    }

    // Rule: FlowLogic_GameStart's branches in priority order (screen, game state, footer, story ids).
    [Theory]
    [InlineData(2, true, true, true, 1, "Story", State.SelectedEnding, false, 5, 2)]
    [InlineData(-1, true, true, true, 1, "EndingSelect", State.SelectedEnding, false, 2, 7)]
    [InlineData(-1, false, true, true, 1, "Story", State.StoryAfterRankUp, false, 3, 6)]
    [InlineData(-1, false, false, true, 1, "Training", State.Training, true, 2, 7)]
    [InlineData(-1, false, false, false, 1, "Sculpture", State.Sculpture, true, 2, 7)]
    [InlineData(-1, false, false, null, 1, "Story", State.Init, false, 2, 1)]
    [InlineData(-1, false, false, null, 0, "Logo", State.Init, false, 1, 1)]
    public void GameStartRoutesBySavedState(int lastExit, bool endingSelect, bool illegal, bool? training, int rebirths,
        string screen, State state, bool footer, int major, int minor)
    {
        // Rows go from highest priority down. An exit from a normal ending wins first, then the
        // ending-select exit, then the illegal exit, then the training phase flag. Without the
        // opening shown, a player with a rebirth restarts the story at 2-1, and a new player gets
        // the logo with story 1-1 and rank reset to 0.
        TestGame.Boot();
        UserData.lastExitFromNormalEnding = lastExit;
        UserData.isExitFromEndingSelect = endingSelect;
        UserData.isIllegalExitFromGetBuddha = illegal;
        // A null training value stands for an opening that has not been shown yet.
        UserData.IsOpeningAlreadyShowed = training != null;
        UserData.IsTrainingFase = training ?? true;
        UserData.TransmigrationCount = rebirths;
        UserData.NowRank = 3;
        UserData.NowStoryMajorID = 2;
        UserData.NowStoryMinorID = 7;
        UserData.SaveAllUserData();
        MainGameManager.NowGameState = State.Init;
        // The banner flag is set opposite to the expected value, so the assertion proves the flow
        // set it.
        AdManager.isBannerAdShowing = !footer;

        Pfm.Flow(new FlowLogic_GameStart(), PageFlowConst.PageFlowFadePattern.None, PageFlowConst.PageFlowPattern.Normal);
        TestGame.WaitForFlow();
        Assert.Equal("UI_" + screen, TestGame.Screen().name);
        Assert.Equal(1, TestGame.Screen().transform.parent.childCount);
        Assert.Equal(state, MainGameManager.NowGameState);
        Assert.Equal(footer, AdManager.isBannerAdShowing);
        Assert.Equal(major, UserData.NowStoryMajorID);
        Assert.Equal(minor, UserData.NowStoryMinorID);
        // Only the new-player route resets the rank, both in memory and in the save.
        Assert.Equal(screen == "Logo" ? 0 : 3, UserData.NowRank);
        Assert.Equal(screen == "Logo" ? 0 : 3, PlayerPrefs.GetInt("NowRank"));
    }

    // A flow button swaps the screen under the screen root, with each flow logic's footer rule.
    [Theory]
    [InlineData("FlowLogic_Common", "Training", "UI_Training", false, true, null, 0)]
    [InlineData("FlowLogic_Common", "Story", "UI_Story", true, true, null, 0)]
    [InlineData("FlowLogic_Game", "Story", "UI_Story", false, false, null, 0)]
    [InlineData("FlowLogic_BackMain", "", "UI_Sculpture", false, true, "IsTrainingFase", 0)]
    [InlineData("FlowLogic_ToCollection", "Collection", "UI_Collection", false, false, "FieldVirtue", 7)]
    public void FlowButtonSwapsScreenWithFooterRule(string logic, string next, string screen, bool footerDuring, bool footerAfter, string savedKey, int saved)
    {
        // Common keeps the banner during a flow to the story but hides it during one to training,
        // and both end with it shown. Game and ToCollection hide it to the end. BackMain ignores
        // nextScreenId, lands on the sculpture screen with IsTrainingFase false, and saves that
        // flag. ToCollection saves the field virtue of 7.
        TestGame.Boot();
        UserData.IsTrainingFase = false;
        UserData.NowVirtueQuantityOnField = 7;
        AdManager.isBannerAdShowing = true;
        PageMultiFlowButton button = TestGame.Prefab<PageMultiFlowButton>("FlowButton", TestGame.Screen().transform, b =>
        {
            b.flowLogic = Asset(logic);
            b.nextScreenId = next;
        });

        button.CallOnClick();
        Assert.True(Pfm.IsPageFlowExecute);
        Assert.Equal(footerDuring, AdManager.isBannerAdShowing);
        TestGame.WaitForFlow();
        Assert.Equal(screen, TestGame.Screen().name);
        Assert.Equal(1, TestGame.Screen().transform.parent.childCount);
        Assert.Equal(footerAfter, AdManager.isBannerAdShowing);
        if (savedKey != null)
        {
            // The default of -99 makes a missing key fail instead of reading as 0.
            Assert.Equal(saved, PlayerPrefs.GetInt(savedKey, -99));
        }
    }

    // CheckTransition takes the lock; while held a second check and a flow are refused; released a frame later.
    [Fact]
    public void CheckTransitionHoldsLockUntilReleased()
    {
        TestGame.Boot();
        Button_Base button = TestGame.Prefab<Button_Base>();
        PageMultiFlowButton flow = TestGame.Prefab<PageMultiFlowButton>(setup: b => { b.flowLogic = Asset("FlowLogic_Game"); b.nextScreenId = "Training"; });

        // CheckTransition succeeds once and sets IsPageFlowExecute. While that lock is held, a
        // second check and a flow button tap are refused. One Step releases it with no screen
        // change, after which the flow works again.
        Assert.True(button.CheckTransition());
        Assert.True(Pfm.IsPageFlowExecute);
        Assert.False(button.CheckTransition());
        flow.CallOnClick();
        EngineHost.Step();
        Assert.False(Pfm.IsPageFlowExecute);
        Assert.Equal("UI_Logo", TestGame.Screen().name);

        Assert.True(button.CheckTransition());
        EngineHost.Step();
        flow.CallOnClick();
        TestGame.WaitForFlow();
        Assert.Equal("UI_Training", TestGame.Screen().name);
    }

    // Popups go under the popup root one at a time; ClearPopup by name or all.
    [Fact]
    public void PopupsOneAtATimeUnderPopupRoot()
    {
        TestGame.Boot();
        // OraclePopup replaces StatusPopup, but Pause created with false is added beside it. That
        // leaves two children, with Pause recorded as the displayed prefab.
        GameObject status = PopupManager.CreatePopup("StatusPopup");
        Assert.Equal(PopupRoot, status.transform.parent);
        Assert.True(PopupManager.isPopupCreated);
        PopupManager.CreatePopup("OraclePopup");
        PopupManager.CreatePopup("Pause", false);
        EngineHost.Step();
        Assert.Equal(new[] { "OraclePopup", "Pause" }, PopupRoot.Cast<Transform>().Select(t => t.name).ToArray());
        Assert.Equal("Pause", PageFlowDataStorage.Instance.displayPopupPrefabName);

        // ClearPopup with a name removes only that popup and keeps the popup flag set; with no
        // name it removes all. Each removal is checked after a Step because Unity defers Destroy
        // to the end of the frame.
        PopupManager.ClearPopup("Pause");
        EngineHost.Step();
        Assert.Equal("OraclePopup", PopupRoot.GetChild(0).name);
        Assert.Equal(1, PopupRoot.childCount);
        Assert.True(PopupManager.isPopupCreated);
        PopupManager.ClearPopup();
        EngineHost.Step();
        Assert.Equal(0, PopupRoot.childCount);
    }

    // A dialog shows its kind's buttons; the back key closes it; Play on a memory dialog closes it and flows to the story.
    [Fact]
    public void DialogShowsButtonsClosesAndFlowsToStory()
    {
        TestGame.Boot();
        TestGame.PutPrefab<DialogPopup>("Popup/DialogPopup", d =>
        {
            // The close and play buttons get Button_Dialog components wired to the popup, with
            // their close animations disabled.
            foreach (GameObject b in new[] { d.closeButton, d.transform.Find("playButtonObject").gameObject })
            {
                Button_Dialog button = b.AddComponent<Button_Dialog>();
                TestGame.Wire(button);
                button.closePopupObj = d.gameObject;
                button.flowLogic = Asset("FlowLogic_Game");
                button.closeAnimation.enabled = false;
            }
        }, 2);

        DialogPopup dialog = PopupManager.CreatePopup("DialogPopup").GetComponent<DialogPopup>();
        // An OK dialog shows the OK and close buttons but not Yes, and it sets the title text.
        dialog.ShowDialog(DialogPopup.DialogButtonKind.OK, DialogPopup.DialogFunctionKind.Default, "detail", "title", true);
        Assert.True(dialog.transform.Find("okButtonObject").gameObject.activeSelf);
        Assert.False(dialog.transform.Find("yesButtonObject").gameObject.activeSelf);
        Assert.True(dialog.closeButton.activeSelf);
        Assert.Equal("title", dialog.transform.Find("titleTextObj").GetComponent<Text>().text);
        // Escape is held for one step and released for the next. The dialog must then play
        // se_close and leave the popup root.
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Step();
        EngineHost.SetKey(KeyCode.Escape, false);
        EngineHost.Step();
        Assert.True(TestGame.SePlaying("se_close"));
        Assert.True(TestGame.RunUntil(() => PopupRoot.childCount == 0));
        Assert.False(PopupManager.isPopupCreated);

        dialog = PopupManager.CreatePopup("DialogPopup").GetComponent<DialogPopup>();
        // A Play dialog for a memory hides the close button.
        dialog.ShowDialog(DialogPopup.DialogButtonKind.Play, DialogPopup.DialogFunctionKind.Memory);
        GameObject play = dialog.transform.Find("playButtonObject").gameObject;
        Assert.True(play.activeSelf);
        Assert.False(dialog.closeButton.activeSelf);
        // se_close is stopped first, so the later check sees the sound from this tap and not from
        // the Escape close.
        Sm.StopSE("se_close");
        AdManager.isBannerAdShowing = true;
        DetailViewManager.nowStatueID = 5;
        // Play closes the dialog and flows to the story in the Memory state. With nowStatueID 5,
        // the story ids become 4 and 5 and the banner is hidden.
        play.GetComponent<Button_Dialog>().DetectAndExecute();
        Assert.True(TestGame.SePlaying("se_close"));
        TestGame.WaitForFlow();
        Assert.Equal("UI_Story", TestGame.Screen().name);
        Assert.Equal(0, PopupRoot.childCount);
        Assert.Equal(State.Memory, MainGameManager.NowGameState);
        Assert.Equal(4, UserData.NowStoryMajorID);
        Assert.Equal(5, UserData.NowStoryMinorID);
        Assert.False(AdManager.isBannerAdShowing);
    }

    // The ending-select dialog's button closes the dialog and shows the chosen ending's effect.
    [Fact]
    public void SelectEndingDialogClosesAndShowsEffect()
    {
        TestGame.Boot();
        EndingSelectManager endings = TestGame.Prefab<EndingSelectManager>("EndingSelect", TestGame.Screen().transform,
            m => m.transform.Find("selectEndingEffectObjects1").gameObject.SetActive(false), 3);
        DialogPopup dialog = TestGame.Prefab<DialogPopup>("DialogPopup", PopupRoot, null, 2);
        Button_Dialog button = TestGame.Prefab<Button_Dialog>("PlayButton", dialog.transform, b => b.closePopupObj = dialog.gameObject);
        EngineHost.Step();
        dialog.ShowDialog(DialogPopup.DialogButtonKind.Confirm, DialogPopup.DialogFunctionKind.SelectEnding);
        EndingSelectManager.nowSelectingEndingID = 1;

        // With ending 1 chosen, the tap plays se_close and activates selectEndingEffectObjects1.
        // The dialog leaves the popup root one Step later.
        button.DetectAndExecute();
        Assert.True(TestGame.SePlaying("se_close"));
        Assert.True(endings.transform.Find("selectEndingEffectObjects1").gameObject.activeSelf);
        EngineHost.Step();
        Assert.Equal(0, PopupRoot.childCount);
    }

    // Pause and detail stop time with their popup; closing runs the close callback once and time resumes.
    [Fact]
    public void PauseAndDetailStopTimeUntilClosed()
    {
        TestGame.Boot();
        Button_Pause pause = TestGame.Prefab<Button_Pause>("PauseButton", TestGame.Screen().transform);
        // Pause stops time at once by setting timeScale to 0, and it opens the Pause popup.
        pause.Pause();
        Assert.Equal(0f, Time.timeScale);
        GameObject popup = PopupRoot.GetChild(0).gameObject;
        Assert.Equal("Pause", popup.name);
        int closed = 0;
        Button_Pause resume = TestGame.Prefab<Button_Pause>("Resume", popup.transform, b => { b.closePopupObj = popup; b.closeAnimation.enabled = false; b.callBack = () => closed++; });
        EngineHost.Step();
        // Resume leaves time stopped at first and restores it within 2 s. The extra 1.5 s checks
        // that the popup is gone, the callback ran exactly once and the popup flag is cleared.
        resume.Resume();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(TestGame.RunUntil(() => Time.timeScale == 1f, 2f));
        EngineHost.Run(1.5f);
        Assert.Equal(0, PopupRoot.childCount);
        Assert.Equal(1, closed);
        Assert.False(PopupManager.isPopupCreated);

        Button_Detail detail = TestGame.Prefab<Button_Detail>("DetailButton", TestGame.Screen().transform);
        // Detail follows the same rule with the BuddhaDetail popup. CloseDetail must both restore
        // time and empty the popup root.
        detail.ShowDetail();
        Assert.Equal(0f, Time.timeScale);
        popup = PopupRoot.GetChild(0).gameObject;
        Assert.Equal("BuddhaDetail", popup.name);
        Button_Detail close = TestGame.Prefab<Button_Detail>("Close", popup.transform, b => { b.closePopupObj = popup; b.closeAnimation.enabled = false; });
        EngineHost.Step();
        close.CloseDetail();
        Assert.True(TestGame.RunUntil(() => Time.timeScale == 1f && PopupRoot.childCount == 0, 2f));
    }

    // The logo plays its SE after 0.1 s and completes once after the viewing time; the scaler fits logo and background.
    [Fact]
    public void LogoPlaysSeThenCompletesOnce()
    {
        TestGame.Boot();
        Transform screen = TestGame.Screen().transform;
        List<string> events = new List<string>();
        TestGame.Prefab<ViewDalbezoLogo>("Logo", screen, v =>
        {
            v.OnPlayLogoSe = new UnityEvent();
            v.OnComplete = new UnityEvent();
            v.OnPlayLogoSe.AddListener(() => events.Add("se"));
            v.OnComplete.AddListener(() => events.Add("complete"));
        });
        // Nothing has fired at 0.05 s, and the SE event has fired by 0.15 s. Only the SE has fired
        // at 2.65 s. The complete event has fired exactly once by 5.85 s.
        EngineHost.Run(0.05f);
        Assert.Empty(events);
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { "se" }, events);
        EngineHost.Run(2.5f);
        Assert.Single(events);
        EngineHost.Run(0.2f);
        EngineHost.Run(3f);
        Assert.Equal(new[] { "se", "complete" }, events);

        // The background is squared on the larger side: 640x1136 gives 1136x1136 and 2048x1536
        // gives 2048x2048. The logo keeps scale 1 in portrait. In landscape it scales by 2048 /
        // 1136 × 0.9, about 1.62.
        DalbezoLogoScaler portrait = TestGame.Prefab<DalbezoLogoScaler>("Scaler", screen, d => d.canvasScalerReferenceResolution = new Vector2(640, 1136));
        Assert.Equal(new Vector2(1136, 1136), portrait.bgImage.sizeDelta);
        Assert.Equal(1f, portrait.logoObj.transform.localScale.x, 3);
        DalbezoLogoScaler landscape = TestGame.Prefab<DalbezoLogoScaler>("Scaler", screen, d => d.canvasScalerReferenceResolution = new Vector2(2048, 1536));
        Assert.Equal(new Vector2(2048, 2048), landscape.bgImage.sizeDelta);
        Assert.Equal(2048f / 1136f * 0.9f, landscape.logoObj.transform.localScale.y, 3);
    }

    // BGM by id after its delay, the fever jingle stops BGM, SEs play, mute sets every volume to 0.
    [Fact]
    public void SoundPlaysBgmAndSeAndMutes()
    {
        TestGame.Boot();
        SoundPlayManager spm = SingletonBehaviour<SoundPlayManager>.Instance;
        spm.StartCoroutine(spm.PlayMainthemeTokuBGM());
        // The main theme is not playing yet (-1) and becomes id 2 after 0.35 s; the story theme
        // later becomes id 0.
        Assert.Equal(-1, Sm.GetPlayingBGMID());
        EngineHost.Run(0.35f);
        Assert.Equal(2, Sm.GetPlayingBGMID());

        // PlaySeLotToku stops the BGM, sets the fever jingle flag and plays se_lottoku. Starting
        // the story theme afterwards stops that SE at once.
        spm.PlaySeLotToku();
        Assert.Equal(-1, Sm.GetPlayingBGMID());
        Assert.True(Button_Fever.isFeverJinglePlaying);
        Assert.True(TestGame.SePlaying("se_lottoku"));
        Button_Fever.isFeverJinglePlaying = false;
        spm.StartCoroutine(spm.PlayMainthemeStoryBGM());
        Assert.False(TestGame.SePlaying("se_lottoku"));
        EngineHost.Run(0.35f);
        Assert.Equal(0, Sm.GetPlayingBGMID());
        spm.PlayCommonButton();
        Assert.True(TestGame.SePlaying("se_decide"));

        CommonDataStorage storage = SingletonBehaviour<CommonDataStorage>.Instance;
        // With both mutes on, every AudioSource must read volume 0. Unmuting BGM sets the first
        // source to 1 while the second stays at 0.
        storage.isBgmMute = storage.isSeMute = true;
        spm.SetBgmVolume();
        spm.SetSeVolume();
        Assert.All(Sm.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
        storage.isBgmMute = false;
        spm.SetBgmVolume();
        Assert.Equal(1f, Sm.GetComponents<AudioSource>()[0].volume);
        Assert.Equal(0f, Sm.GetComponents<AudioSource>()[1].volume);
    }
}
