/*
 * Builds the main scene in code. It creates six bare root objects and a camera, then one object
 * per manager component, and sets the references and serialized fields an Inspector would set. At
 * the end it activates every recorded object in creation order, so GameInitManager, added last,
 * wakes last. Load registers Build as scene 0, so reloading that scene builds it again.
 */
using System.Collections.Generic;
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;
using Dortefen.DebugConsole;
using NendUnityPlugin.AD;

/// <summary>
/// The main scene, built in code: the roots and managers that the scene file holds, wired as its
/// Inspector would, with GameInitManager last. It is scene 0 of the engine.
/// </summary>
public static class MainScene
{
    public const string VerNo = "1.0.0";

    /// <summary>
    /// Cleared at the start of each Build, so a reload activates only the objects it created
    /// itself.
    /// </summary>
    private static List<GameObject> sceneObjects = new List<GameObject>();

    /// <summary>
    /// Registers the scene as scene 0 (which Application.LoadLevel(0) loads again) and loads it.
    /// </summary>
    public static void Load()
    {
        // Registration comes first so that LoadScene(0), and any later reload of scene 0, finds
        // Build.
        EngineHost.RegisterScene(0, Build);
        EngineHost.LoadScene(0);
    }

    private static void Build()
    {
        sceneObjects.Clear();
        foreach (string root in new string[] { "UIScreenParent", "BGScreenParent", "MainScreenParent", "UIPopupParent", "TransitionObj", "GameCamera" })
        {
            NewObject(root);
        }
        NewObject("Main Camera").AddComponent<Camera>();

        DebugManager debugManager = Add<DebugManager>("Manager");
        debugManager.debugConsole = Child(debugManager, "DebugConsole").AddComponent<ConsoleWindow>();
        debugManager.selectedAdfuriBannerAd = DebugManager.AdType.ProductID;

        Add<CommonDataStorage>("CommonDataStorage").verNo = VerNo;
        Add<SaveDataManager>("SaveDataManager");
        // RANK_MAX + 1 sprites, "Bonze0" up to "Bonze" + RANK_MAX, one for each rank including 0.
        Add<RankManager>("RankManager").bonzeSprites = Sprites(RankManager.RANK_MAX + 1, i => "Bonze" + i);
        BuddhaDataManager buddhaData = Add<BuddhaDataManager>("BuddhaDataManager");
        // i / 2 + 1 picks the statue and i % 2 the material name, so i = 0 and 1 give statue 01 in
        // wood and gold, and i = 38 and 39 give statue 20.
        SetPrivate(buddhaData, "detailStatueSprites", Sprites(40, i => string.Format("{0:00}_{1}", i / 2 + 1, DetailViewManager.materialName[i % 2])));
        SetPrivate(buddhaData, "budddhaNameSprites", Sprites(19, i => string.Format("GetNewBuddha_name{0:00}", i + 1)));
        Add<NotificationManager>("NotificationManager");
        Add<SoundPlayManager>("SoundPlayManager");
        Add<CommonUtil>("CommonUtil");
        Add<ResourcesLoadManager>("ResourcesLoadManager");
        Add<TimeManager>("TimeManager");

        AdManager adManager = Add<AdManager>("AdManager");
        adManager.dummyAdHeader = Child(adManager, "DummyAdHeader");
        adManager.dummyAdFooter = Child(adManager, "DummyAdFooter");
        adManager.dummyAdInterstitial = Child(adManager, "DummyAdInterstitial");
        adManager.nendDummyAdBanner = Child(adManager, "NendDummyAdBanner");
        adManager.nendAdBanner = adManager.gameObject.AddComponent<NendAd>();

        AdfurikunManager adfurikun = Add<AdfurikunManager>("AdfurikunManager");
        adfurikun.adfurikunMovieRewardUtilityObject = adfurikun.gameObject.AddComponent<AdfurikunMovieRewardUtility>();
        Add<AdfurikunSample>("AdfurikunSample");
        Add<AmazonAdManager>("AmazonAdManager");
        Add<MyGameCenterManager>("MyGameCenterManager");
        Add<ReviewMeManager>("ReviewMeManager").googlePlayAppId = "com.example.app";
        Add<MainGameManager>("MainGameManager");
        Add<StageManager>("StageManager");
        Add<StatusInfoController>("StatusInfoController");
        Add<PageFlowManager>("PageFlowManager");
        Add<SoundManager>("SoundManager");
        Add<DelayActiveBase>("DelayActiveBase");
        Add<TutorialManager>("TutorialManager");

        GameInitManager init = Add<GameInitManager>("GameInitManager");
        // A blank TextAsset that carries only a name; PageMultiFlowButton, for one, creates its
        // flow logic from a TextAsset's name alone.
        init.flowLogic = new TextAsset();
        init.flowLogic.name = "FlowLogic_GameStart";
        init.nextSceenId = "";

        // Every object was built inactive and wired; now the scene wakes, in order.
        foreach (GameObject go in sceneObjects)
        {
            go.SetActive(true);
        }
    }

    private static GameObject NewObject(string name)
    {
        GameObject go = new GameObject(name);
        // The object is inactive before any component is added, so Unity delays each component's
        // Awake, OnEnable and Start until Build's final loop, after all wiring is done.
        go.SetActive(false);
        sceneObjects.Add(go);
        return go;
    }

    private static T Add<T>(string name) where T : Component
    {
        return NewObject(name).AddComponent<T>();
    }

    // Blank sprites named as the art is (bonze "Bonze0".., statue "01_wood".."20_gold", name "GetNewBuddha_name01".."19").
    private static Sprite[] Sprites(int count, System.Func<int, string> name)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name(i) };
        }
        return sprites;
    }

    // A private serialized field, set as the Inspector does.
    private static void SetPrivate(Component component, string field, object value)
    {
        // Only non-public instance fields are searched; a name that does not match makes GetField
        // return null and SetValue throw.
        component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
    }

    private static GameObject Child(Component parent, string name)
    {
        GameObject go = new GameObject(name);
        // The child is parented and then deactivated, but it is not in sceneObjects, so Build's
        // final loop leaves it inactive.
        go.transform.SetParent(parent.transform);
        go.SetActive(false);
        return go;
    }
}
