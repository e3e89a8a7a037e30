/*
 * Drives the virtue gauge. On start it snaps the slider to current virtue divided by the current
 * stage's quota, then every frame steps a displayed value toward that ratio. The slider and both
 * values are static, so they are shared across instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtueBarManager : MonoBehaviour
{
    static Slider slider;
    static float visibleValue;
    static float nowValue;
    private const float ADD_SPEED = 0.03f;

    void Awake()
    {
        // スライダーのコンポーネントを取得する
        slider = GameObject.Find("VirtueGauge").GetComponent<Slider>();
        slider.minValue = 0;
        slider.maxValue = 1;
        nowValue = 0;
    }

    void Start()
    {
        ApplyGaugeValueImmediately();
        StatusInfoController.UpdateVirtueText();
        StatusInfoController.UpdateRankNameText();
    }

    private void Update()
    {
        ApplyGaugeValueSmoothly();
    }

    void ApplyGaugeValueImmediately()
    {

        // If the stage is past the end of the quota table, this logs it and leaves the gauge as
        // is. A zero quota also returns early, which avoids dividing by zero.
        if (UserData.NowStage >= StageManager.virtueQuota.Length)
        {
            Debug.LogError("NowStage Over:" + UserData.NowStage);
            return;
        }

        if (StageManager.virtueQuota[UserData.NowStage] == 0)
        {
            return;
        }


        visibleValue = UserData.NowVirtueQuantity / StageManager.virtueQuota[UserData.NowStage];
        slider.value = visibleValue;

    }

    void ApplyGaugeValueSmoothly()
    {
        if (UserData.NowStage >= StageManager.virtueQuota.Length)
        {
            Debug.LogError("NowStage Over:" + UserData.NowStage);
            return;
        }

        if (StageManager.virtueQuota[UserData.NowStage] == 0)
        {
            return;
        }

        nowValue = UserData.NowVirtueQuantity / StageManager.virtueQuota[UserData.NowStage];

        // Moves 0.03 per frame, not per second, and stops exactly at the target. For example,
        // going from 0.5 to 0.6 shows 0.53, 0.56, 0.59, then 0.6.
        if (visibleValue < nowValue)
        {
            visibleValue += ADD_SPEED;
            if (visibleValue > nowValue)
            {
                visibleValue = nowValue;
            }
        }

        if (visibleValue > nowValue)
        {
            visibleValue -= ADD_SPEED;
            if (visibleValue < nowValue)
            {
                visibleValue = nowValue;
            }
        }

        slider.value = visibleValue;

    }

}
