/*
 * Runs the reward flow after an ad movie: it records the play time, then shows either the Oracle
 * popup or the power-unleash popup. ShowBuddhaPowerUnleash spawns the popup and swaps its text
 * sprites to match the reason for the reward. DestroyMe grants the reward, which is fever during
 * training and otherwise a full stamina refill. It then marks this rank's movie reward as taken,
 * saves, and removes the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual;
using Dortefen.PageFlow;

public class BuddhaPowerUnleashManager : SingletonBehaviour<BuddhaPowerUnleashManager>
{
    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void HealStamina()
    {
        // Heal Stamiina
        UserData.NowStamina = UserData.MaxStamina;
        SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);

        // SetHealEffect
        StatusInfoController.UpdateStaminaText();
        SingletonBehaviour<SculptureManager>.Instance.ShowHealEffect();
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeKaifuku();
    }

    public void DestroyMe()
    {
        if (UserData.IsTrainingFase)
        {
            // During training the reward is fever: the flag is set, the virtue count restarts at
            // 0, and the input guard is shown.
            Button_Fever.isFeverNow = true;
            Button_Fever.nowVirtueCreateCount = 0;
            SingletonBehaviour<TrainingManager>.Instance.inputGuardObject.SetActive(true);
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeLotToku();
        }
        else
        {
            HealStamina();
            // Outside training the stamina refill is the reward, and clearing this flag undoes the
            // one ShowBuddhaPowerUnleash set.
            SingletonBehaviour<SculptureInputManager>.Instance.isBuddhaPowerUnleashObjectAlive = false;
        }

        
        // Indexed by the current rank, so each rank's movie reward is recorded when the popup
        // closes, whichever branch ran.
        UserData.isMovieRewardGot[UserData.NowRank] = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsMovieRewardGot(UserData.isMovieRewardGot);

        Destroy(gameObject);
    }

    public void ShowBuddhaPowerUnleash()
    {
        GameObject prefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Training/BuddhaPowerUnleash", false);

        GameObject popupObj = InstantiateManager.Instantiate(GameObjectManager.GetUiScreenParentObj(), prefab);

        BuddhaPowerUnleashController controller = SingletonBehaviour<BuddhaPowerUnleashController>.Instance;

        // The three checks run in order and each overwrites the one before. When several hold,
        // thanks sprites win over New Year, and New Year wins over welcome-back. Only the review
        // flag is cleared here.
        if (TrainingManager.isGetRewardByInactiveTime)
        {
            for (int i = 0; i < 4; i++)
            {
                controller.textImages[i].sprite = controller.welcomBackSprites[i];
            }
        }

        if ( SingletonBehaviour<TimeManager>.Instance.IsNewYearWeek() )
        {
            for (int i = 0; i < 4; i++)
            {
                controller.textImages[i].sprite = controller.newYearSprites[i];
            }
        }

        if (TrainingManager.isGetRewardByReview)
        {
            for (int i = 0; i < 4; i++)
            {
                controller.textImages[i].sprite = controller.thanksSprites[i];
            }
            TrainingManager.isGetRewardByReview = false;
        }


        if (!UserData.IsTrainingFase)
        {
            SingletonBehaviour<SculptureInputManager>.Instance.isBuddhaPowerUnleashObjectAlive = true;
        }
    }


    //-----------------オラクルの処理-----------------

    public void DetectOracleAndBuddhaPowerUnleash()
    {
        // 縦持ち時に、ポップアップがバグる問題の解消。
        Screen.orientation = CommonUtil.nowScreenOrientation;

        // アラジン広告再生 全ての報酬処理の前に行う
        SingletonBehaviour<TimeManager>.Instance.SavePlayAdMovieTime();

        // In debug-visible mode, any object named DummyAdMoviePopup is destroyed before the reward
        // is shown.
        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            var dummyPopupObj = GameObject.Find("DummyAdMoviePopup");
            if (dummyPopupObj)
            {
                Destroy(GameObject.Find("DummyAdMoviePopup").gameObject);
            }
        }

        if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable())
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
            PopupManager.CreatePopup("OraclePopup", true);
        }
        else
        {
            ShowBuddhaPowerUnleash();
        }
    }


}
