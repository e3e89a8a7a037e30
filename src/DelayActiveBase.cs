using UnityEngine;

/// <summary>
/// Scene-wide host for delayed wake-ups. Instance is found on first use and is null if none exists
/// in the scene.
/// </summary>
public class DelayActiveBase : MonoBehaviour
{
    private static DelayActiveBase instance;
    public static DelayActiveBase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (DelayActiveBase)FindObjectOfType(typeof(DelayActiveBase));
            }
            return instance;
        }
    }


    /**	@brief	処理が反映されないオブジェクトを有効化する。
        @param		DelayActive delayActive	遅延して有効化するオブジェクト
        @return		無し
    */
    public void wakeUp(DelayActive delayActive)
    {
        // Runs on this host, so the wait does not depend on delayActive's own object being active.
        StartCoroutine(delayActive.delayWakeUp());
    }

    /// <summary>
    /// Disabling the host cancels every pending wake-up.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
