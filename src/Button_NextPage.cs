/*
 * Advances the story by one page through StoryManager.
 */
using UnityEngine;


public class Button_NextPage : MonoBehaviour {

    public void ProgressNextPage() {
        SingletonBehaviour<StoryManager>.Instance.ProgressPage();
    }
}
