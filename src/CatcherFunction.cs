/*
 * Public relays on the catcher object. Move, Stop and CallStage5MoveToRight forward to the
 * CatcherBehaviour singleton. Walk and StepUp play the stage 3 catcher animation states on the
 * first Animator in this object or its children.
 */
using UnityEngine;

public class CatcherFunction : MonoBehaviour {

	// Use this for initialization
	void Awake() {
	}
	
	void Start () {
	}
	
	void Update () {
	
	}

	public void Move()
	{
        SingletonBehaviour<CatcherBehaviour>.Instance.Stage1Move();
    }

	public void Stop()
	{
        SingletonBehaviour<CatcherBehaviour>.Instance.Stage1Stop();
    }

	public void Walk()
	{
		gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation3_1");
	}

	public void StepUp()
	{
		gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation3_2");
	}

	public void CallStage5MoveToRight()
	{
        SingletonBehaviour<CatcherBehaviour>.Instance.Stage5MoveToRight();
    }
}
