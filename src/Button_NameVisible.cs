/*
 * Forwards a press to DetailViewManager.ShowName; its Unity callbacks are empty.
 */
using UnityEngine;

public class Button_NameVisible : MonoBehaviour {

	void Awake () {
	
	}
	

	void Start () {
	
	}
	

	void Update () {
	
	}

    public void Show()
    {
        SingletonBehaviour<DetailViewManager>.Instance.ShowName();
    }
}
