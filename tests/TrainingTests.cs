using System;
using System.Collections.Generic;
using System.Linq;
using Casual.Advertisements;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainingTests
{
    // Saves the given state on a new game and restarts on it: the page flow puts the resumed screen up.
    static GameObject BootInto(bool training, Action state = null)
    {
        TestGame.Boot();
        // Every opening and tutorial flag is marked shown so the restart resumes on the game
        // screen itself.
        UserData.IsOpeningAlreadyShowed = UserData.IsTrainingTutorialAlreadyShowed = UserData.IsSculptureTutorialAlreadyShowed = true;
        UserData.IsTrainingFase = training;
        for (int i = 0; i < UserData.isTutorialShowed.Length; i++) UserData.isTutorialShowed[i] = true;
        if (state != null) state();
        UserData.SaveAllUserData();
        // The field virtue count has its own save call; later asserts read it back from the
        // "FieldVirtue" key.
        SaveDataManager.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
        // The first Boot starts a fresh game, while keepSave: true restarts on what was just
        // saved.
        TestGame.Boot(keepSave: true);
        return TestGame.Screen();
    }

    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    // The training screen's parts: UIParent/StageClear, TrainingManager (its ItemCatcher[0] the monk, a catcher box on the floor).
    static TrainingManager Training(GameObject screen, bool catcher = true)
    {
        // Each item gets a 60 by 60 collider so that a press at its position hits it.
        TestGame.PutPrefab<VirtueItem>("Prefabs/Training/VirtueItem", v => v.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 60));
        GameObject ui = Child(screen.transform, "UIParent");
        Child(ui.transform, "StageClear", false);
        Child(ui.transform, "VirtueText").AddComponent<Text>();
        TestGame.Prefab<TrainingInputManager>(null, screen.transform);
        return TestGame.Prefab<TrainingManager>("TrainingManager", screen.transform, tm =>
        {
            GameObject monk = tm.transform.Find("ItemCatcher0").gameObject;
            monk.transform.localPosition = new Vector3(0, -250);
            TestGame.Wire(monk.AddComponent<CatcherBehaviour>());
            // The floor box is 1400 wide at y -250, so falling items land on the monk. With
            // catcher false, nothing is caught and dropped items stay on the field.
            if (catcher) monk.AddComponent<BoxCollider2D>().size = new Vector2(1400, 40);
        });
    }

    static VirtueItem[] Items() { return UnityEngine.Object.FindObjectsOfType<VirtueItem>(); }

    // Items appear over time, a drag drops them, the monk catches them, the quota clears the stage.
    [Fact]
    public void VirtueAppearsDropsIsCaughtAndClearsTheStage()
    {
        GameObject screen = BootInto(true);
        // A fixed seed keeps item placement the same on every run.
        EngineHost.Seed(1);
        Training(screen);
        EngineHost.Step();
        // No cure time has passed yet, so the first step spawns nothing.
        Assert.Empty(Items());

        // Backdating the cure start by 55 seconds yields exactly 5 items on the next step. The
        // same count is written to "FieldVirtue".
        UserData.virtueCureStartTime = DateTime.UtcNow.AddSeconds(-55);
        EngineHost.Step();
        Assert.Equal(5, Items().Length);
        Assert.Equal(5, PlayerPrefs.GetInt("FieldVirtue"));

        // The drags wait until the interstitial ad is gone, so they act on the field.
        TestGame.RunUntil(() => !AdfurikunUtility.isInterSticialActive);
        foreach (VirtueItem item in Items())
        {
            // One press and one step per item drops that item.
            EngineHost.SetMouse(item.transform.position, true);
            EngineHost.Step();
        }
        EngineHost.SetMouse(Vector3.zero, false);
        Assert.Equal(0, UserData.NowVirtueQuantityOnField);
        Assert.Equal(0, PlayerPrefs.GetInt("FieldVirtue"));
        GameObject clear = screen.transform.Find("UIParent/StageClear").gameObject;
        // The 5 caught items bring virtue to 10, which is the stage-0 quota (10 passes and 9.9
        // fails in StageQuotaAndStageClear).
        Assert.True(TestGame.RunUntil(() => clear.activeSelf, 3f));
        Assert.Equal(10f, UserData.NowVirtueQuantity);
        Assert.Equal(10f, UserData.TotalVirtueQuantity);
        Assert.Equal("10 / 10", GameObject.Find("VirtueText").GetComponent<Text>().text);

        // The restart shows that the caught virtue was persisted.
        TestGame.Boot(keepSave: true);
        Assert.Equal(10f, UserData.NowVirtueQuantity);
        Assert.Equal(10f, UserData.TotalVirtueQuantity);
    }

    // Fever drops 5 waves of 20 items behind the input guard; after its jingle the training theme plays again.
    [Fact]
    public void FeverDropsFiveWavesOfTwenty()
    {
        GameObject screen = BootInto(true);
        TrainingManager tm = Training(screen, catcher: false);
        Button_Fever button = TestGame.Prefab<Button_Fever>(null, screen.transform);
        EngineHost.Step();

        button.Fever();
        Assert.True(Button_Fever.isFeverNow);
        Assert.True(tm.inputGuardObject.activeSelf);
        // Items are collected into a set on every frame, so each wave is counted once even if
        // items linger. 5 waves of 20 give 100 distinct items.
        HashSet<VirtueItem> seen = new HashSet<VirtueItem>();
        Assert.True(TestGame.RunUntil(() => { seen.UnionWith(Items()); return !Button_Fever.isFeverNow; }, 10f));
        Assert.Equal(100, seen.Count);
        Assert.Equal(5, Button_Fever.nowVirtueCreateCount);
        Assert.False(tm.inputGuardObject.activeSelf);
        // The fever jingle has stopped before the training theme is expected back.
        Assert.False(TestGame.SePlaying("se_lottoku"));
        Assert.True(TestGame.RunUntil(() => SoundManager.Instance.GetPlayingBGMID() == SoundManager.Instance.ConvertStringBgmIdToInt("bg_maintheme_toku"), 6f));
    }

    // The sculpture screen's parts: UIParent/WoodParticle, the wood, the chisel, SculptureManager and its input.
    static SculptureManager Sculpture(GameObject screen)
    {
        GameObject ui = Child(screen.transform, "UIParent");
        Child(ui.transform, "WoodParticle").AddComponent<ParticleSystem>();
        Child(ui.transform, "Wood").AddComponent<BoxCollider2D>().size = new Vector2(400, 400);
        Child(ui.transform, "GravingTool").AddComponent<Image>();
        Child(ui.transform, "VirtueText").AddComponent<Text>();
        Child(ui.transform, "StaminaText").AddComponent<Text>();
        // The unleash button is given an Image before the manager runs.
        SculptureManager sm = TestGame.Prefab<SculptureManager>("SculptureManager", screen.transform, s => s.buddhaPowerUnleashButtonObject.AddComponent<Image>());
        TestGame.Prefab<SculptureInputManager>(null, screen.transform);
        EngineHost.Step();
        TestGame.RunUntil(() => !AdfurikunUtility.isInterSticialActive);
        return sm;
    }

    // One chisel stroke across the wood, then the finger lifts.
    static void Stroke()
    {
        // Four points 10 apart, x 0 to 30, stay inside the 400 by 400 wood and make one stroke.
        for (int i = 0; i < 4; i++)
        {
            EngineHost.SetMouse(new Vector3(i * 10, 0), true);
            EngineHost.Step();
        }
        EngineHost.SetMouse(Vector3.zero, false);
        EngineHost.Step();
    }

    // Resumed straight into carving, the time away heals stamina and the quota shows; each stroke costs a stamina point and carves once; the wood changes at 20 and 40, life is breathed at 60; stamina comes back.
    [Fact]
    public void CarvingCostsStaminaAndStepsTheWood()
    {
        GameObject screen = BootInto(false, () =>
        {
            // At 19 carvings, the first stroke reaches the 20 threshold.
            UserData.NowSculpCount = 19;
            // Stamina of 21 plus 95 seconds away must heal to the cap of 30.
            UserData.NowStamina = 21;
            UserData.LastActiveTime = DateTime.UtcNow.AddSeconds(-95);
        });
        SculptureManager sm = Sculpture(screen);
        Transform parts = sm.transform;
        // Resuming straight into carving must not log any exception.
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Exception"));
        Assert.Equal(MainGameManager.GameState.Sculpture, MainGameManager.NowGameState);
        Assert.Equal(30, UserData.NowStamina);
        Assert.Equal("10 / 10", GameObject.Find("VirtueText").GetComponent<Text>().text);

        Stroke();
        Assert.Equal(20, UserData.NowSculpCount);
        Assert.Equal(20, PlayerPrefs.GetInt("NowSculpCount"));
        Assert.Equal(29, PlayerPrefs.GetInt("NowStamina"));
        Assert.True(parts.Find("woodObjs1").gameObject.activeSelf);
        Assert.False(parts.Find("woodObjs0").gameObject.activeSelf);

        while (UserData.NowSculpCount < 40) Stroke();
        // The 20 strokes from 20 to 40 take 29 stamina down to 9.
        Assert.Equal(9, UserData.NowStamina);
        Assert.True(parts.Find("woodObjs2").gameObject.activeSelf);
        Assert.Equal("gravingSprites2", parts.Find("gravingImage").GetComponent<Image>().sprite.name);

        int stamina = UserData.NowStamina;
        // Up to 40 seconds are allowed for one point of recovery.
        Assert.True(TestGame.RunUntil(() => UserData.NowStamina == stamina + 1, 40f));
        Assert.Equal(stamina + 1, PlayerPrefs.GetInt("NowStamina"));
        Assert.Equal((stamina + 1) + " / 30", GameObject.Find("StaminaText").GetComponent<Text>().text);

        // Only 9 stamina is left, which is too few for the 20 strokes to 60, so it is refilled.
        UserData.NowStamina = 30;
        while (UserData.NowSculpCount < 60) Stroke();
        Assert.True(SculptureManager.isBreatheLifeEffectAppear);
        Assert.Equal("uiParentObj", sm.breatheLifeEffectObj.transform.parent.name);
        // A stroke past 60 does not carve: the saved count stays at 60.
        Stroke();
        Assert.Equal(60, PlayerPrefs.GetInt("NowSculpCount"));
    }

    // Stage clear leads on to carving; breathing life picks the statue, ranks up and saves; the rank-up screen shows the new rank.
    [Fact]
    public void StageClearThenNewStatueRanksUp()
    {
        // The quota is already met on entry, so StageClear shows on the first step.
        GameObject screen = BootInto(true, () => UserData.NowVirtueQuantity = 10);
        Training(screen);
        EngineHost.Step();
        Assert.True(screen.transform.Find("UIParent/StageClear").gameObject.activeSelf);

        PageFlowManager.Instance.Flow(new FlowLogic_StageClear { NextScreenId = "Story" }, PageFlowConst.PageFlowFadePattern.None, PageFlowConst.PageFlowPattern.Normal);
        TestGame.WaitForFlow();
        Assert.Equal("UI_Story", TestGame.Screen().name);
        Assert.False(UserData.IsTrainingFase);
        Assert.Equal(1, UserData.NowStoryMinorID);
        // Clearing the stage leaves "FieldVirtue" at -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("FieldVirtue"));
        Assert.Equal(30, PlayerPrefs.GetInt("NowStamina"));

        UserData.SaveAllUserData();
        TestGame.Boot(keepSave: true);
        Assert.Equal("UI_Sculpture", TestGame.Screen().name);
        // 60 carvings mark the statue ready for life to be breathed. The seed fixes which statue
        // is picked.
        UserData.NowSculpCount = 60;
        EngineHost.Seed(3);
        SculptureManager sm = Sculpture(TestGame.Screen());
        TestGame.Prefab<BuddhaInfoController>(null, TestGame.Screen().transform);
        Button_Nyukon nyukon = TestGame.Prefab<Button_Nyukon>(null, TestGame.Screen().transform);
        EngineHost.Step();
        nyukon.ShowGetNewBuddha();

        int id = UserData.lastGetStatueID;
        // At stage 0, on a first life with no ending, the pick is 1 or 2, as in NewStatueChoice.
        Assert.Contains(id, new[] { 1, 2 });
        Assert.Equal(1, UserData.WoodBuddhaQuantity[id]);
        Assert.Equal(0, UserData.lastGetStatueMaterialID);
        Assert.Equal(1, PlayerPrefs.GetInt("NowRank"));
        Assert.Equal(1, PlayerPrefs.GetInt("NowStage"));
        Assert.Equal(id, PlayerPrefs.GetInt("LastGetStatueID"));
        Assert.Equal(1, PlayerPrefs.GetString("WoodBuddhaQuantity").Split(',').Select(int.Parse).ElementAt(id));
        // The flag stays 1 while the new statue is on screen.
        Assert.Equal(1, PlayerPrefs.GetInt("IsIllegalExitFromGetBuddha"));
        Assert.True(sm.getNewBuddhaObject.activeSelf);
        Assert.Equal(id, DetailViewManager.nowStatueID);

        RankUpManager rankUp = TestGame.Prefab<RankUpManager>(null, TestGame.Screen().transform);
        EngineHost.Step();
        Assert.Equal(RankManager.Instance.GetData(1).rankName, rankUp.transform.Find("titleText").GetComponent<Text>().text);
        Assert.Same(RankManager.Instance.bonzeSprites[1], rankUp.transform.Find("bonzeImage").GetComponent<Image>().sprite);
        Assert.True(TestGame.SePlaying("jg_soukai"));
    }

    // Back after more than a week, the welcome-back unleash shows; closing it starts fever.
    [Fact]
    public void LongAbsenceShowsWelcomeBackThenFever()
    {
        GameObject screen = BootInto(true, () =>
        {
            UserData.NowVirtueQuantity = 4;
            UserData.LastActiveTime = DateTime.UtcNow.AddDays(-8);
        });
        TestGame.PutPrefab<BuddhaPowerUnleashController>("Prefabs/Training/BuddhaPowerUnleash", c => c.gameObject.AddComponent<BuddhaPowerUnleashManager>());
        TestGame.Prefab<BuddhaPowerUnleashManager>(null, screen.transform);
        TrainingManager tm = Training(screen, catcher: false);
        EngineHost.Step();

        BuddhaPowerUnleashController popup = UnityEngine.Object.FindObjectOfType<BuddhaPowerUnleashController>();
        Assert.Equal("UIScreenParent", popup.transform.parent.name);
        Assert.Same(popup.welcomBackSprites[0], popup.textImages[0].sprite);
        // Resuming resets LastActiveTime to now, so the same absence is not counted again.
        Assert.True((DateTime.UtcNow - UserData.LastActiveTime).TotalSeconds < 60);

        popup.GetComponent<BuddhaPowerUnleashManager>().DestroyMe();
        EngineHost.Step();
        Assert.True(popup == null);
        Assert.True(Button_Fever.isFeverNow);
        Assert.True(tm.inputGuardObject.activeSelf);
        // Closing the popup also stores "True" as the first entry of IsMovieRewardGot.
        Assert.Equal("True", PlayerPrefs.GetString("IsMovieRewardGot").Split(',')[0]);
    }

    // Rule: CheckVirtueQuota's branches (no-clear debug flag, below/at quota, stage past the table) and stage clear on entry.
    [Fact]
    public void StageQuotaAndStageClear()
    {
        GameObject screen = BootInto(true, () => UserData.NowVirtueQuantity = 10);
        TrainingManager tm = Training(screen);
        EngineHost.Step();
        Assert.True(screen.transform.Find("UIParent/StageClear").gameObject.activeSelf);
        Assert.False(tm.inputGuardObject.activeSelf);

        // At stage 0 the quota is 10. At stage 6 with 2 transmigrations it is 6. Stage 7 lies past
        // the table, so it logs and never clears. The debug flag blocks the clear even at 1e6.
        Assert.False(StageManager.CheckVirtueQuota(9.9f));
        Assert.True(StageManager.CheckVirtueQuota(10f));
        UserData.NowStage = 6;
        UserData.TransmigrationCount = 2;
        Assert.False(StageManager.CheckVirtueQuota(5f));
        Assert.True(StageManager.CheckVirtueQuota(6f));
        UserData.NowStage = 7;
        Assert.False(StageManager.CheckVirtueQuota(1e6f));
        Assert.Contains(TestGame.Log, l => l.Contains("NowStage Over:7"));
        UserData.NowStage = 0;
        DebugManager.Instance.isCannotClear = true;
        Assert.False(StageManager.CheckVirtueQuota(1e6f));
    }

    // Rule: the statue chosen on a new statue, over many seeds: ending 4, first life, id 13, all gold, wood then gold.
    [Theory]
    [InlineData(4, 0, 0, "", "", "19", 0)]
    [InlineData(-1, 0, 0, "", "", "1,2", 0)]
    [InlineData(-1, 1, 0, "", "", "0,1,2", 0)]
    [InlineData(-1, 0, 4, "", "", "13", 0)]
    [InlineData(-1, 0, 4, "3", "", "12,13,14", 0)]
    [InlineData(-1, 0, 2, "6,7,8", "6,7", "8", 1)]
    [InlineData(-1, 0, 1, "3,4,5", "3,4,5", "3,4,5", 1)]
    public void NewStatueChoice(int ending, int transmigration, int stage, string wood, string gold, string expected, int material)
    {
        TestGame.Boot();
        HashSet<int> chosen = new HashSet<int>();
        for (int seed = 0; seed < 24; seed++)
        {
            // Each seed starts from reset data so that earlier picks do not carry over.
            UserData.Init();
            UserData.nowEndingID = ending;
            UserData.TransmigrationCount = transmigration;
            UserData.NowRank = UserData.NowStage = stage;
            foreach (string w in wood.Split(',').Where(s => s.Length > 0)) UserData.WoodBuddhaQuantity[int.Parse(w)] = 1;
            foreach (string g in gold.Split(',').Where(s => s.Length > 0)) UserData.GoldBuddhaQuantity[int.Parse(g)] = 1;
            // This snapshot checks that a gold pick adds exactly one to what was held before.
            int[] goldBefore = (int[])UserData.GoldBuddhaQuantity.Clone();
            EngineHost.Seed(seed);
            RankManager.DataUpdateForGetNewBuddha();
            chosen.Add(UserData.lastGetStatueID);
            Assert.Equal(material, UserData.lastGetStatueMaterialID);
            int id = UserData.lastGetStatueID;
            Assert.Equal(material == 0 ? 1 : 1 + goldBefore[id], material == 0 ? UserData.WoodBuddhaQuantity[id] : UserData.GoldBuddhaQuantity[id]);
            Assert.Equal(stage + 1, PlayerPrefs.GetInt("NowRank"));
            Assert.True(UserData.IsTrainingFase);
        }
        // The sets must match exactly, so across the 24 seeds every listed id must come up and no
        // other.
        Assert.Equal(expected.Split(',').Select(int.Parse).OrderBy(i => i), chosen.OrderBy(i => i));
    }
}
