/*
 * Ends whichever tutorial is still pending, then tears down UI_Story. The training tutorial is
 * checked first. The sculpture tutorial is marked only on a later call, once training is already
 * recorded. Every child of UI_Story is destroyed, and then UI_Story itself.
 */
using UnityEngine;

public class Button_FinishTutorial : MonoBehaviour {

    public void FinishTutorial()
    {
        if (!UserData.IsTrainingTutorialAlreadyShowed)
        {
            //初回のみ、データに保存
            UserData.IsTrainingTutorialAlreadyShowed = true;
            // Finishing the training tutorial also saves the opening as shown and the
            // training-phase flag as true.
            SingletonBehaviour<SaveDataManager>.Instance.SaveIsOpeningAlreadyShowed(true);
            SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingTutorialAlreadyShowed(true);
            SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(true);
        }
        else if (!UserData.IsSculptureTutorialAlreadyShowed)
        {
            UserData.IsSculptureTutorialAlreadyShowed = true;
            SingletonBehaviour<SaveDataManager>.Instance.SaveIsSculptureTutorialAlreadyShowed(true);
        }

        DestroyUIStory();
    }

    private void DestroyUIStory()
    {
        foreach (Transform t in GameObject.Find("UI_Story").transform)
        {
            Destroy(t.gameObject);
        }

        Destroy(GameObject.Find("UI_Story").gameObject);
        Debug.Log("IsTrainingTutorialAlreadyShowed true");
    }
}
