/*
 * Fires the inspector-assigned onEnabled event each time the object becomes enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableEvent : MonoBehaviour
{
    public UnityEvent onEnabled;

    void OnEnable()
    {
        if (onEnabled != null)
        {
            onEnabled.Invoke();
        }
    }
}
