/*
 * Closes the oracle or dummy ad popups and hands off to BuddhaPowerUnleashManager. When
 * TimeManager reports the oracle available, declining closes the popup and saves the oracle time,
 * and the unleash is shown either way. After an ad movie, debug-visible mode closes the dummy
 * popup if it exists. DetectOracleAndBuddhaPowerUnleash then runs in every mode.
 */
using UnityEngine;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class Button_PopupCloseAdMovie : Button_PopupCloseAnimation
{

    void Awake()
    {
        
    }

    /// <summary>
    /// もういらないの処理 おみくじ削除　広告動画作成
    /// </summary>
    public void CloseOracleAndCreateBuddhaPowerUnleash()
    {

        if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable())
        {
            Close();
            SingletonBehaviour<TimeManager>.Instance.SaveOracleTime();
        }


        //ガチャ作成
        SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.ShowBuddhaPowerUnleash();
    }


    /// <summary>
    /// 広告動画の処理が終わったときに、おみくじを作成する必要があるか判定
    /// </summary>
    public void CloseDummyAdMoviePopupAndDetectAndCreateOracle()
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            GameObject dummyPopupObj = GameObject.Find("DummyAdMoviePopup");
            if (dummyPopupObj)
            {
                Close();
            }
        }

        SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.DetectOracleAndBuddhaPowerUnleash();
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public void Close()
    {
        if(!CheckTransition()) {
            return;
        }

        CloseAnimation();
    }

    private void CloseAnimation()
    {
        Close( false );
    }

}
