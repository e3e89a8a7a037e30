/*
 * Lets one page-flow transition start at a time: CheckTransition refuses while a flow is running,
 * otherwise marks one as running and asks PageFlowManager to release it.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual.Advertisements;

public class Button_Base : MonoBehaviour {

    public const float TransitionStateReleaceTime = 0;

    public bool CheckTransition(float transitionStateReleaseTime = Button_Base.TransitionStateReleaceTime) {
        if(PageFlowManager.Instance.IsPageFlowExecute) {
            return false;
        }

        PageFlowManager.Instance.IsPageFlowExecute = true;
        // The flag is claimed first, then release is requested after transitionStateReleaseTime,
        // which defaults to 0.
        PageFlowManager.Instance.TransitionReleace( transitionStateReleaseTime );

        return true;
    }
}
