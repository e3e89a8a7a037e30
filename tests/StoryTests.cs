/*
 * Runs the story screen, its dialog popup and the staff roll through the game's page flow inside
 * an engine host. The constructor builds those three screens and a balloon as object trees and
 * registers each under its path in Assets, and Dispose clears the same paths, so each test starts
 * from identical resources. Each test boots the game, seeds UserData, enters the story through
 * Flow, a tutorial or a button, then moves on with Idle, Tap, PlayToEnd and NextScene. It checks
 * the shown text, sprites, sound and the comma-separated flag lists written to PlayerPrefs.
 */
using System;
using System.Linq;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using Xunit;
using static TestGame;

/// <summary>
/// xUnit builds a new instance for every test case and calls Dispose after it, so the constructor's
/// trees are registered before each test and removed after it.
/// </summary>
public class StoryTests : IDisposable
{
    /// <summary>
    /// Index 0 is the story screen, 1 the dialog, 2 the staff roll and 3 the balloon, in the order
    /// the constructor registers them; Dispose walks all four.
    /// </summary>
    static readonly string[] Assets = { "Screen/UI/UI_Story", "Popup/DialogPopup", "Prefabs/Story/StaffRollParent", "Prefabs/Story/Balloon" };

    // The story screen, the dialog and the staff roll as their prefabs are built; put back to placeholders after each test.
    public StoryTests()
    {
        // One balloon tree serves as its own resource and as both balloon prefabs of StoryManager;
        // tests reach its Text through GameObject.Find("Balloon").
        GameObject balloon = Node("Balloon", null, true, typeof(LayoutElement));
        // TutorialBalloonTurnsToEachSpeaker reads this child's x scale, -1 or 1, to see which way
        // the balloon faces.
        Node("Image", balloon, true, typeof(Image));
        Node("NextPage", Node("Text", balloon, true, typeof(Text)), true, typeof(Image));
        EngineHost.PutResource(Assets[3], balloon);

        // Created inactive, and only activated once every field below is set, so its components do
        // not start up half wired.
        GameObject story = Node("UI_Story", null, false, typeof(StaffRollManager));
        // buttons is UIParent/Button, and ScrollView is created under buttons' parent, making it a
        // sibling of Button under UIParent.
        GameObject buttons = Node("Button", Node("UIParent", story)), scroll = Node("ScrollView", buttons.transform.parent.gameObject);
        // Content is both the balloon parent and contentObj, so its child count is the number of
        // balloons the story has left on screen.
        GameObject content = Node("Content", scroll, true, typeof(ScrollViewController));
        // Button and ScrollView each get their own inactive NextSceneButton and
        // FinishTutorialButton. GameObject.Find only returns active objects, so tests look up
        // these paths to see which copy the story switched on, and PlayToEnd stops once either
        // name can be found.
        foreach (GameObject parent in new[] { buttons, scroll })
        {
            Node("NextSceneButton", parent, false, typeof(PageMultiFlowButton)).GetComponent<PageMultiFlowButton>().flowLogic = Logic("FlowLogic_FromStory");
            Node("FinishTutorialButton", parent, false, typeof(Button_FinishTutorial));
        }
        // Tap only ever presses NextPageButtonA. Both buttons start active, and the post-training
        // test expects A to be gone once the last page has been tapped.
        Node("NextPageButtonA", buttons, true, typeof(Button_NextPage));
        Node("NextPageButtonB", buttons, true, typeof(Button_NextPage));
        StoryManager manager = story.AddComponent<StoryManager>();
        Set(manager, "balloonPrefab", balloon);
        Set(manager, "shoutBalloonPrefab", balloon);
        Set(manager, "balloonParentObj", content);
        Set(manager, "contentObj", content);
        // Sprites are bare objects carrying only the names the story data refers to; the tests
        // compare shown sprites by name alone.
        Set(manager, "storyTalkerSprites", Sprites("BouzuHead", "BouzuBody", "HotokeHead", "HotokeBody"));
        Set(manager, "storyBackgroundSprites", Sprites("background_tera", "EndingStill4_1"));
        manager.scrollViewObject = scroll;
        TestGame.Wire(manager, 2);
        // These four objects are switched off before activation, so a test can read their
        // activeSelf afterwards to learn what the story itself turned on.
        foreach (string hidden in new[] { "fadeObject", "skipButton", "tutorialArrow", "backgroundMaskObject" })
        {
            Get<GameObject>(manager, hidden).SetActive(false);
        }
        // Registered only after activation, so loading Screen/UI/UI_Story yields this fully set-up
        // tree.
        story.SetActive(true);
        EngineHost.PutResource(Assets[0], story);

        GameObject dialog = Node("DialogPopup", null, false);
        TestGame.Wire(dialog.AddComponent<DialogPopup>(), 2);
        Button_Dialog button = dialog.AddComponent<Button_Dialog>();
        button.closePopupObj = dialog;
        // The dialog's close animation is a uTweener that starts disabled.
        button.closeAnimation = dialog.AddComponent<uTweener>();
        button.closeAnimation.enabled = false;
        button.flowLogic = Logic("FlowLogic_Game");
        dialog.SetActive(true);
        EngineHost.PutResource(Assets[1], dialog);

        // StaffRollText is the child whose y position the staff roll test reads to see how far the
        // roll has moved.
        GameObject roll = Node("StaffRollParent", null, true, typeof(Button_StaffRoll));
        Node("StaffRollText", roll);
        EngineHost.PutResource(Assets[2], roll);
    }

    /// <summary>
    /// Puts null back under all four paths after each test so no tree leaks into the next one.
    /// </summary>
    public void Dispose()
    {
        foreach (string path in Assets)
        {
            EngineHost.PutResource(path, null);
        }
    }

    // After training, FlowLogic_ToStory opens story 3/(rank*2+1); its page, portrait, background and BGM show; the tap after the last page brings the scene button; leaving saves the read flag and routes to sculpture.
    [Fact]
    public void StoryAfterTrainingPlaysThenRoutesToSculpture()
    {
        TestGame.Boot();
        // These values are saved below, so any later PlayerPrefs difference, such as the movie
        // reward flag or the stamina, comes from leaving the story.
        UserData.IsOpeningAlreadyShowed = true;
        UserData.IsTrainingTutorialAlreadyShowed = true;
        UserData.NowRank = 1;
        UserData.NowStamina = 3;
        UserData.isMovieRewardGot[1] = true;
        UserData.SaveAllUserData();
        // The Training state is what sends FlowLogic_ToStory to the after-training story and
        // state.
        MainGameManager.NowGameState = MainGameManager.GameState.Training;
        Flow(new FlowLogic_ToStory { NextScreenId = "Story" });

        // With rank 1 the story chosen is 3/(1*2+1), which is 3/3.
        Assert.Equal(new[] { 3, 3 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID });
        Assert.Equal(MainGameManager.GameState.StoryAfterTraining, MainGameManager.NowGameState);
        StoryManager story = Story();
        Idle();
        Assert.Equal("徳が満ちた。仏像を彫ろう。", GameObject.Find("Balloon").GetComponentInChildren<Text>().text);
        Image[] left = Get<Image[]>(story, "leftCharaImages"), right = Get<Image[]>(story, "rightCharaImages");
        Assert.Equal(new[] { "BouzuHead", "BouzuBody" }, left.Select(i => i.sprite.name));
        // On this page the left portrait is fully opaque (alpha 1) and the right one is hidden
        // (alpha 0).
        Assert.Equal(new[] { 1f, 0f }, new[] { left[0].color.a, right[0].color.a });
        Assert.Equal("background_tera", Get<Image>(story, "backgroundImage").sprite.name);
        Assert.True(Get<GameObject>(story, "backgroundMaskObject").activeSelf);
        Assert.False(Get<GameObject>(story, "skipButton").activeSelf);
        Assert.Equal(Bgm("bg_maintheme_story"), SoundManager.Instance.GetPlayingBGMID());

        // One tap past the only page ends the story; NextPageButtonA goes inactive, so Find
        // returns null.
        Tap();
        Assert.Null(GameObject.Find("NextPageButtonA"));
        NextScene();
        Assert.Equal("UI_Sculpture", TestGame.Screen().name);
        Assert.Equal(MainGameManager.GameState.Sculpture, MainGameManager.NowGameState);
        // Saved reads entry 3 of the stored read list. Movie reward entry 1 is back to false,
        // IsTrainingFase reads 0 and stamina is refilled; the default of 1 makes a missing
        // training key fail the check.
        Assert.True(Saved("IsStoryShowed", 3));
        Assert.False(Saved("IsMovieRewardGot", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("IsTrainingFase", 1));
        Assert.Equal(UserData.MaxStamina, PlayerPrefs.GetInt("NowStamina"));
    }

    // One story of each major plays from its first page to its last (command pages Review, Share, Flash included).
    [Theory]
    [InlineData(1, 1, 1, 1, 0)]
    [InlineData(2, 4, 4, 1, 0)]
    [InlineData(3, 12, 5, 3, 2)]
    [InlineData(4, 19, 1, 1, 0)]
    [InlineData(5, 0, 1, 1, 0)]
    [InlineData(6, 2, 3, 2, 0)]
    public void EveryMajorPlaysFirstToLastPage(int major, int minor, int last, int balloons, int dialogs)
    {
        // Each row gives major, minor, last page, balloons left at the end and dialogs closed on
        // the way. For example, 3/12 ends on page 5 with 3 balloons after closing 2 dialogs.
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        UserData.NowStoryMajorID = major;
        UserData.NowStoryMinorID = minor;
        Flow(new FlowLogic_Game { NextScreenId = "Story" });
        StoryManager story = Story();

        Assert.Equal(dialogs, PlayToEnd());
        // Once the end button shows, nowPage stands one past the last page, so 3/12 gives 6.
        Assert.Equal(last + 1, StoryManager.nowPage);
        Transform content = Get<GameObject>(story, "contentObj").transform;
        // Every balloon but the newest is renamed OldBalloon, so 3 balloons give 2 old ones and a
        // single balloon gives none.
        Assert.Equal(new[] { balloons, balloons - 1 }, new[] { content.childCount, content.Cast<Transform>().Count(b => b.name == "OldBalloon") });
        Assert.Equal(story.GetData(major, minor, last).text, GameObject.Find("Balloon").GetComponentInChildren<Text>().text);
        // Major 2 ends on the tutorial finish button and every other major on the scene button,
        // both the ScrollView copies.
        Assert.NotNull(GameObject.Find(major == 2 ? "ScrollView/FinishTutorialButton" : "ScrollView/NextSceneButton"));
    }

    // The story's share page opens the share dialog; its share closes it, hands over the fixed image, grants the reward and turns the page.
    [Fact]
    public void StorySharePageSharesGrantsRewardAndTurnsThePage()
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        // With neverShowReviewDialog set, the test expects the first popup the taps reach to be
        // the share dialog.
        UserData.neverShowReviewDialog = true;
        UserData.NowStoryMajorID = 3;
        UserData.NowStoryMinorID = 12;
        Flow(new FlowLogic_Game { NextScreenId = "Story" });
        // Taps at most five times and stops as soon as any popup exists.
        for (int taps = 0; taps < 5 && !PopupManager.isPopupCreated; taps++)
        {
            Tap();
        }
        Assert.Equal(DialogPopup.DialogFunctionKind.Share, DialogPopup.nowDialogFunctionKind);
        GameObject dialog = GameObject.Find("DialogPopup");
        int page = StoryManager.nowPage;

        dialog.GetComponent<Button_Dialog>().ShareWithTwitter();
        // One step lets the destroy go through; Unity's overloaded == then reports the destroyed
        // dialog as null.
        EngineHost.Step();
        Assert.True(dialog == null);
        Assert.False(PopupManager.isPopupCreated);
        // The share turns the page by exactly one, writes the image to persistentDataPath as
        // share_image.png and grants the reward seen in the saved VirtueCreateMax.
        Assert.Equal(page + 1, StoryManager.nowPage);
        Assert.StartsWith("出家なう。", SocialConnector.LastShare.Text);
        Assert.Equal(Application.persistentDataPath + "/share_image.png", SocialConnector.LastShare.ImagePath);
        Assert.True(System.IO.File.Exists(SocialConnector.LastShare.ImagePath));
        Assert.Equal(15, PlayerPrefs.GetInt("VirtueCreateMax"));
    }

    // Ending 4 opens story 5/4: white-out onto the last still, then the staff roll scrolls (faster while held), rings, asks for a review; "review" or "never" closes the dialog and leaves for the logo with a rebirth.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StaffRollScrollsThenReviewDialogThenNextScene(bool never)
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        UserData.IsTrainingTutorialAlreadyShowed = true;
        // FlowLogic_ToStory maps ending 4 to story 5/4. Statue 5's count of 2 and last statue 19
        // are checked again after the rebirth.
        UserData.nowEndingID = 4;
        UserData.lastGetStatueID = 19;
        UserData.WoodBuddhaQuantity[5] = 2;
        Flow(new FlowLogic_ToStory());
        Assert.Equal(new[] { 5, 4 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID });
        StoryManager story = Story();
        Idle();
        Tap();
        // By page 3 the white-out has swapped the background to the last still while the fade
        // object is still up; Idle then waits the fade out, which leaves page 4.
        Assert.True(TestGame.RunUntil(() => StoryManager.nowPage == 3));
        Assert.Equal("EndingStill4_1", Get<Image>(story, "backgroundImage").sprite.name);
        Assert.True(Get<GameObject>(story, "fadeObject").activeSelf);
        Idle();
        Assert.Equal(4, StoryManager.nowPage);
        Assert.Equal(Bgm("bg_endingteme2"), SoundManager.Instance.GetPlayingBGMID());

        // Tapping the last page starts the staff roll, which first moves the story's scroll view.
        Tap();
        StaffRollManager staff = SingletonBehaviour<StaffRollManager>.Instance;
        GameObject roll = GameObject.Find("UIScreenParent/StaffRollParent");
        Assert.True(staff.isScrollViewMoving);
        // The mouse is held down for 2 seconds, and the scroll view must reach y 900 within that
        // time.
        EngineHost.SetMouse(Vector3.zero, true);
        EngineHost.Run(2f);
        EngineHost.SetMouse(Vector3.zero, false);
        Assert.True(story.scrollViewObject.transform.localPosition.y >= 900);
        // A tap and a staff roll click while the roll still moves change nothing: the page stays 4
        // and no popup opens.
        Tap(wait: false);
        roll.GetComponent<Button_StaffRoll>().OnClickStaffRollButton();
        Assert.Equal(4, StoryManager.nowPage);
        Assert.False(PopupManager.isPopupCreated);
        // Waits up to 12 seconds for the roll to stop, by which time its text has passed y 1831.
        Assert.True(TestGame.RunUntil(() => !staff.isStaffRollMoving, 12f));
        Assert.True(roll.transform.Find("StaffRollText").localPosition.y > 1831);
        // se_clear is playing 0.6 seconds after the stop, and a further 1.5 seconds passes before
        // the click that opens the review dialog.
        EngineHost.Run(0.6f);
        Assert.True(TestGame.SePlaying("se_clear"));
        EngineHost.Run(1.5f);

        roll.GetComponent<Button_StaffRoll>().OnClickStaffRollButton();
        Assert.Equal(DialogPopup.DialogFunctionKind.StaffRollReview, DialogPopup.nowDialogFunctionKind);
        Button_Dialog dialog = GameObject.Find("DialogPopup").GetComponent<Button_Dialog>();
        // Either answer must lead to the same outcome below, including
        // NeverShowStaffRollReviewDialog saved as 1.
        if (never) dialog.NeverReview(); else dialog.DetectAndExecute();
        Assert.True(TestGame.RunUntil(() => TestGame.Screen().name == "UI_Logo" && !PageFlowManager.Instance.IsPageFlowExecute));
        Assert.True(dialog == null);
        Assert.False(PopupManager.isPopupCreated);
        Assert.Equal(1, PlayerPrefs.GetInt("NeverShowStaffRollReviewDialog"));
        Assert.True(Saved("IsEndingStoryShowed", 4));
        // The rebirth counts one transmigration and keeps the owned statues: entry 5 still reads
        // 2, and entry 19, the last statue got, reads 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TransmigrationCount"));
        Assert.Equal("2", PlayerPrefs.GetString("WoodBuddhaQuantity").Split(',')[5]);
        Assert.Equal("1", PlayerPrefs.GetString("WoodBuddhaQuantity").Split(',')[19]);
    }

    // StartTutorial shows tutorial story 2/minor over the screen in one balloon with its arrow; finishing marks the training, then the sculpture tutorial; the tutorial popup's close starts the game.
    [Fact]
    public void TutorialPlaysWithArrowThenFinishSavesFlags()
    {
        TestGame.Boot();
        TutorialManager tutorial = TestGame.Prefab<TutorialManager>();
        // Starting tutorial 1 marks it shown at once, before any page is read.
        tutorial.StartTutorial(1);
        Assert.True(Saved("IsTutorialShowed", 1));
        StoryManager story = Story();
        GameObject arrow = Get<GameObject>(story, "tutorialArrow");
        Idle();
        // The arrow is hidden on the first page and appears after one tap at local position (150,
        // 390).
        Assert.False(arrow.activeSelf);
        Tap();
        Assert.True(arrow.activeSelf);
        Assert.Equal(new Vector3(150, 390), arrow.transform.localPosition);
        PlayToEnd();
        // All three pages share one balloon, so contentObj ends with a single child and nowPage
        // stands at 4.
        Assert.Equal(4, StoryManager.nowPage);
        Assert.Equal(1, Get<GameObject>(story, "contentObj").transform.childCount);
        GameObject.Find("Button/FinishTutorialButton").GetComponent<Button_FinishTutorial>().FinishTutorial();
        EngineHost.Step();
        // After one step the story screen is destroyed. The training and opening flags read 1,
        // while the sculpture tutorial flag stays 0 until tutorial 2 finishes.
        Assert.Null(GameObject.Find("UI_Story"));
        Assert.Equal(new[] { 1, 1, 0 }, new[] { "IsTrainingTutorialAlreadyShowed", "IsOpeningAlreadyShowed", "IsSculptureTutorialAlreadyShowed" }.Select(k => PlayerPrefs.GetInt(k)));

        tutorial.StartTutorial(2);
        PlayToEnd();
        // Tutorial 2 ends on the ScrollView copy of the finish button, unlike tutorial 1's Button
        // copy.
        GameObject.Find("ScrollView/FinishTutorialButton").GetComponent<Button_FinishTutorial>().FinishTutorial();
        Assert.Equal(1, PlayerPrefs.GetInt("IsSculptureTutorialAlreadyShowed"));

        // The tutorial popup is built by hand under UIPopupParent. Its close destroys it and sets
        // the state to Start.
        GameObject popup = new GameObject("TutorialPopup");
        popup.transform.SetParent(GameObject.Find("UIPopupParent").transform);
        Button_PopupCloseTutorial close = TestGame.Prefab<Button_PopupCloseTutorial>("CloseButton", popup.transform, b => b.closePopupObj = popup);
        close.Close();
        Assert.True(TestGame.RunUntil(() => popup == null));
        Assert.Equal(MainGameManager.GameState.Start, MainGameManager.NowGameState);
    }

    // Rule: the tutorial's one balloon turns to each page's speaker, right then left.
    [Fact]
    public void TutorialBalloonTurnsToEachSpeaker()
    {
        TestGame.Boot();
        try
        {
            // Swaps in story data of just two pages for tutorial 2/1 so the balloon's facing can
            // be checked per page; the finally block clears the path so later tests load the
            // normal data.
            EngineHost.PutResource(StoryManager.STORY_DATA_FILE_PATH, new TextAsset("2,1,1,右,true,,,,,,,,,\n2,1,2,左,false,,,,,,,,,\n"));
            TestGame.Prefab<TutorialManager>().StartTutorial(1);
            Idle();
            Transform image = Get<GameObject>(Story(), "contentObj").transform.GetChild(0).Find("Image");
            // The first page's speaker flips the Image to x scale -1, and the second turns it back
            // to 1.
            Assert.Equal(-1f, image.localScale.x);
            Tap();
            Assert.Equal(1f, image.localScale.x);
        }
        finally
        {
            EngineHost.PutResource(StoryManager.STORY_DATA_FILE_PATH, null);
        }
    }

    // The ending select shows seen endings; choosing one confirms, plays its effect and its ending story; not all seen → story 6/1, whose end is the rebirth (collection kept, count +1) into story 1/1.
    [Fact]
    public void EndingSelectPlaysEndingThenRebirth()
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        UserData.IsTrainingTutorialAlreadyShowed = true;
        // Only ending 0 is seen, so not all endings are, which later sends ending story 5/1 on to
        // 6/1.
        UserData.isEndingShowed = new[] { true, false, false };
        UserData.WoodBuddhaQuantity[7] = 3;
        UserData.SaveAllUserData();
        // Each effect object starts inactive with a Button_Dialog whose flow logic is
        // FlowLogic_Game, which ChangeScreen later follows.
        EndingSelectManager select = TestGame.Prefab<EndingSelectManager>("UI_EndingSelect", GameObject.Find("UIScreenParent").transform, m =>
        {
            foreach (GameObject effect in Get<GameObject[]>(m, "selectEndingEffectObjects"))
            {
                effect.SetActive(false);
                effect.AddComponent<Button_Dialog>().flowLogic = Logic("FlowLogic_Game");
            }
        }, 3);
        EngineHost.Step();
        // Only the finish button of the seen ending is active, and entering the select screen
        // saves IsExitFromEndingSelect as 1.
        Assert.Equal(new[] { true, false, false }, Get<GameObject[]>(select, "finishButtonObjects").Select(o => o.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("IsExitFromEndingSelect"));

        TestGame.Prefab<Button_EndingSelect>("Ending1", select.transform).ShowEndingSelectDialog(1);
        Assert.Equal(DialogPopup.DialogFunctionKind.SelectEnding, DialogPopup.nowDialogFunctionKind);
        EngineHost.Step();
        // Confirming ending 1 shows effect object 1 and disables every ending select button.
        GameObject.Find("DialogPopup").GetComponent<Button_Dialog>().DetectAndExecute();
        GameObject effect1 = Get<GameObject[]>(select, "selectEndingEffectObjects")[1];
        Assert.True(effect1.activeSelf);
        Assert.All(Get<Button[]>(select, "endingSelectButtons"), b => Assert.False(b.enabled));
        effect1.GetComponent<Button_Dialog>().ChangeScreen();
        Assert.True(TestGame.RunUntil(() => Story() != null));
        // Ending 1 plays story 5/1, and LastExitFromNormalEnding records 1.
        Assert.Equal(new[] { 5, 1, 1 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID, PlayerPrefs.GetInt("LastExitFromNormalEnding") });

        PlayToEnd();
        NextScene();
        // Leaving 5/1 opens 6/1 and saves NowEndingID as -1.
        Assert.Equal(new[] { 6, 1, -1 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID, PlayerPrefs.GetInt("NowEndingID") });
        Assert.True(Saved("IsEndingStoryShowed", 1));
        // Waits until page 3 with the fade gone before playing on.
        Assert.True(TestGame.RunUntil(() => StoryManager.nowPage == 3 && !Get<GameObject>(Story(), "fadeObject").activeSelf));
        PlayToEnd();
        NextScene();
        // The rebirth returns to 1/1 and raises TransmigrationCount to 1. The ending list stays
        // True,True,False and statue 7 keeps its 3. LastExitFromNormalEnding goes back to -1 and
        // the opening is marked unseen.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID, PlayerPrefs.GetInt("TransmigrationCount") });
        Assert.Equal("True,True,False", PlayerPrefs.GetString("IsEndingShowed"));
        Assert.True(Saved("IsOtherStoryShowed", 1));
        Assert.Equal("3", PlayerPrefs.GetString("WoodBuddhaQuantity").Split(',')[7]);
        Assert.Equal(new[] { -1, 0 }, new[] { PlayerPrefs.GetInt("LastExitFromNormalEnding"), PlayerPrefs.GetInt("IsOpeningAlreadyShowed") });
        Idle();
        Assert.Equal(FirstText(1, 1), GameObject.Find("Balloon").GetComponentInChildren<Text>().text);
    }

    // Memory replay from the detail view confirms, plays the statue's story 4/id and returns to the detail view without touching progress.
    [Fact]
    public void MemoryReplaysStatueStoryThenBackToDetailView()
    {
        TestGame.Boot();
        UserData.IsOpeningAlreadyShowed = true;
        UserData.IsTrainingFase = false;
        // The virtue of 42 must be unchanged after the replay, showing that progress is left
        // alone.
        UserData.NowVirtueQuantity = 42f;
        // Statue 6 maps to story 4/6.
        DetailViewManager.nowStatueID = 6;
        UserData.isBuddhaStoryShowed[6] = true;
        MainGameManager.NowGameState = MainGameManager.GameState.DetailView;
        TestGame.Prefab<Button_Memory>("MemoryButton", GameObject.Find("UIScreenParent").transform).ShowMemoryConfirmDialog();
        Assert.Equal(DialogPopup.DialogFunctionKind.Memory, DialogPopup.nowDialogFunctionKind);
        EngineHost.Step();
        GameObject.Find("DialogPopup").GetComponent<Button_Dialog>().DetectAndExecute();
        Assert.True(TestGame.RunUntil(() => Story() != null && !PageFlowManager.Instance.IsPageFlowExecute));
        Assert.Equal(MainGameManager.GameState.Memory, MainGameManager.NowGameState);
        Idle();
        Assert.Equal(FirstText(4, 6), GameObject.Find("Balloon").GetComponentInChildren<Text>().text);
        // The replay shows the skip button, which the after-training story keeps hidden.
        Assert.True(Get<GameObject>(Story(), "skipButton").activeSelf);
        Assert.Equal(Bgm("bg_maintheme_story2"), SoundManager.Instance.GetPlayingBGMID());

        PlayToEnd();
        NextScene();
        Assert.Equal("UI_DetailView", TestGame.Screen().name);
        // The screen returns to UI_DetailView while the game state becomes Sculpture. The read
        // flag set in memory before the replay is found in the saved list.
        Assert.Equal(MainGameManager.GameState.Sculpture, MainGameManager.NowGameState);
        Assert.True(Saved("IsBuddhaStoryShowed", 6));
        Assert.Equal(42f, UserData.NowVirtueQuantity);
    }

    // Rule (FlowLogic_FromStory): next screen and saved flags per story left (branches the tests above do not walk).
    [Theory]
    [InlineData(3, 12, MainGameManager.GameState.Start, false, "EndingSelect", "IsStoryShowed", "")]
    [InlineData(5, 3, MainGameManager.GameState.SelectedEnding, false, "Collection", "IsEndingStoryShowed", "NowEndingID=3")]
    [InlineData(5, 1, MainGameManager.GameState.SelectedEnding, false, "Story", "IsEndingStoryShowed", "NowEndingID=3,Story6=2")]
    [InlineData(5, 0, MainGameManager.GameState.SelectedEnding, true, "Story", "IsEndingStoryShowed", "NowEndingID=4,Story6=2")]
    [InlineData(6, 2, MainGameManager.GameState.TrueEnding, false, "Training", "IsOtherStoryShowed", "IsExitFromEndingSelect=0,IsEndingShowed=1,LastExitFromNormalEnding=-1")]
    [InlineData(4, 5, MainGameManager.GameState.BuddhaStory, false, "RankUp", "IsBuddhaStoryShowed", "")]
    [InlineData(3, 4, MainGameManager.GameState.StoryAfterRankUp, false, "Training", "IsStoryShowed", "IsTrainingFase=1,NowRank=2")]
    [InlineData(1, 1, MainGameManager.GameState.Start, false, "Training", "", "IsOpeningAlreadyShowed=1")]
    public void LeavingStoryRoutesAndSavesPerStory(int major, int minor, MainGameManager.GameState state, bool special, string next, string readKey, string saved)
    {
        // saved holds key=value checks. Story6 expects story 6/value with NowRank 6,
        // IsEndingShowed expects the saved flag at entry value, and any other key expects its
        // saved int, with -9 when the key is missing.
        TestGame.Boot();
        // Only major 1 starts with the opening unseen, so its row can check IsOpeningAlreadyShowed
        // being saved as 1.
        UserData.IsOpeningAlreadyShowed = major != 1;
        UserData.IsTrainingTutorialAlreadyShowed = true;
        UserData.IsTrainingFase = false;
        // The selected ending is the minor for major 5 and 1 otherwise, and every other ending is
        // marked seen. For example, 5/1 gives true,false,true, while 5/3 matches no entry, so all
        // three are true and that row routes to Collection.
        EndingSelectManager.nowSelectingEndingID = major == 5 ? minor : 1;
        UserData.isEndingShowed = new[] { 0, 1, 2 }.Select(i => i != EndingSelectManager.nowSelectingEndingID).ToArray();
        UserData.isSpecialBuddhaGetRouteShowed = special;
        UserData.isExitFromEndingSelect = true;
        UserData.lastExitFromNormalEnding = EndingSelectManager.nowSelectingEndingID;
        UserData.SaveAllUserData();
        // NowRank is set to 2 after the save, so it lives only in memory. The 3/4 row expects it
        // saved as 2, and the Story6 rows expect 6.
        UserData.NowRank = 2;
        MainGameManager.NowGameState = state;
        UserData.NowStoryMajorID = major;
        UserData.NowStoryMinorID = minor;
        Flow(new FlowLogic_FromStory());

        Assert.Equal("UI_" + next, TestGame.Screen().name);
        // An empty readKey skips the read-flag check.
        Assert.True(readKey.Length == 0 || Saved(readKey, minor));
        foreach (string[] pair in saved.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=')))
        {
            int value = int.Parse(pair[1]);
            if (pair[0] == "Story6")
            {
                Assert.Equal(new[] { 6, value, 6 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID, UserData.NowRank });
            }
            else if (pair[0] == "IsEndingShowed")
            {
                Assert.True(Saved(pair[0], value));
            }
            else
            {
                Assert.Equal(value, PlayerPrefs.GetInt(pair[0], -9));
            }
        }
    }

    /// <summary>
    /// Returns the text of page 1 of a story, read from the StoryManager singleton's data.
    /// </summary>
    static string FirstText(int major, int minor) { return SingletonBehaviour<StoryManager>.Instance.GetData(major, minor, 1).text; }

    /// <summary>
    /// Returns null while no story screen is under UIScreenParent, which lets RunUntil wait for one
    /// to appear.
    /// </summary>
    static StoryManager Story()
    {
        GameObject screen = GameObject.Find("UIScreenParent/UI_Story");
        return screen == null ? null : screen.GetComponent<StoryManager>();
    }

    /// <summary>
    /// Waits out any running flow before starting this one, then waits for it to finish and steps
    /// once so the new screen has started.
    /// </summary>
    static void Flow(AbstractFlowLogic logic)
    {
        TestGame.WaitForFlow();
        PageFlowManager.Instance.Flow(logic, PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
        TestGame.WaitForFlow();
        EngineHost.Step();
    }

    static void NextScene()
    {
        // Always clicks the Button copy under UIParent; the ScrollView copy is only checked for,
        // never clicked.
        GameObject.Find("UIParent/Button/NextSceneButton").GetComponent<PageMultiFlowButton>().CallOnClick();
        TestGame.WaitForFlow();
        EngineHost.Step();
    }

    /// <summary>
    /// Waits until tweens, the fade and page flow have all stopped, then 0.4 seconds more before
    /// the next input.
    /// </summary>
    static void Idle()
    {
        StoryManager story = Story();
        Assert.True(TestGame.RunUntil(() => !StoryManager.isITweenMoving && !Get<GameObject>(story, "fadeObject").activeSelf && !PageFlowManager.Instance.IsPageFlowExecute));
        EngineHost.Run(0.4f);
    }

    /// <summary>
    /// wait: false skips Idle, for PlayToEnd, which has already idled, and for the staff roll test,
    /// which taps while the roll moves.
    /// </summary>
    static void Tap(bool wait = true)
    {
        if (wait)
        {
            Idle();
        }
        GameObject.Find("UIParent/Button/NextPageButtonA").GetComponent<Button_NextPage>().ProgressNextPage();
        EngineHost.Step();
    }

    // Taps the story on (closing any dialog a page opens) until its end button shows; returns the dialogs closed.
    static int PlayToEnd()
    {
        // Capped at 30 rounds. Each round closes an open popup and counts it, or else taps, until
        // either end button can be found.
        int dialogs = 0;
        for (int taps = 0; taps < 30 && GameObject.Find("NextSceneButton") == null && GameObject.Find("FinishTutorialButton") == null; taps++)
        {
            Idle();
            if (PopupManager.isPopupCreated)
            {
                dialogs++;
                GameObject.Find("DialogPopup").GetComponent<Button_Dialog>().Close();
                // Gives the closing dialog 1.2 seconds before the next round.
                EngineHost.Run(1.2f);
            }
            else
            {
                Tap(false);
            }
        }
        return dialogs;
    }

    /// <summary>
    /// A missing key reads as an empty string, whose split has only entry 0, so index 0 gives false
    /// and a higher index throws.
    /// </summary>
    static bool Saved(string key, int index) { return PlayerPrefs.GetString(key).Split(',')[index] == "True"; }

    static int Bgm(string id) { return SoundManager.Instance.ConvertStringBgmIdToInt(id); }

    /// <summary>
    /// A TextAsset carrying only a name, used as the flow logic of the buttons built here.
    /// </summary>
    static TextAsset Logic(string name) { return new TextAsset { name = name }; }

    static Sprite[] Sprites(params string[] names) { return names.Select(n => new Sprite { name = n }).ToArray(); }

    /// <summary>
    /// Each node is switched off before its RectTransform and component are added, so they only
    /// start at the final SetActive, and stay dormant when active is false.
    /// </summary>
    static GameObject Node(string name, GameObject parent, bool active = true, Type component = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        if (component != null)
        {
            go.AddComponent(component);
        }
        go.SetActive(active);
        return go;
    }
}
