/*
 * Starts a tutorial. It points the story IDs at the tutorial chapter, opens the story screen
 * prefab, then marks that tutorial as shown and saves the flag.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual;

public class TutorialManager : SingletonBehaviour<TutorialManager> {

    void Awake () {
    }

	void Start () {

    }

	void Update () {
		
	}

    public void StartTutorial(int minorId)
    {
        Debug.Log("チュートリアル:" + minorId);
        UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.TUTORIAL;
        UserData.NowStoryMinorID = minorId;

        GameObject prefab = (GameObject)Resources.Load("Screen/UI/UI_Story");
        if (prefab != null)
        {
            InstantiateManager.Instantiate(GameObjectManager.GetUiScreenParentObj(), prefab);
        }
        // This runs even when the prefab failed to load, so the tutorial still counts as shown.
        UserData.isTutorialShowed[minorId] = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTutorialShowed(UserData.isTutorialShowed);
    }

}
