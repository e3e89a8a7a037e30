/*
 * Plays idle or tired clips on the serialized animator and clears
 * SculptureManager.isSlashAnimating; the Awake, Start and Update bodies are empty.
 */
using UnityEngine;

public class BousanSlashController : MonoBehaviour {

	[SerializeField]
	private Animator bousanAnimator;

	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}


	public void PlaySculpIdleAnimation() {
		bousanAnimator.Play("SculpIdleAnimation");
		// The flag is cleared right after the clip switch.
		SculptureManager.isSlashAnimating = false;
	}

	public void SlashAnimatingSetFalse() {
		SculptureManager.isSlashAnimating = false;
	}

	public void PlaySculpIdleAnimation2() {
		if(UserData.NowStamina > 0) {
			bousanAnimator.Play("SculpIdleAnimation2");
		} else {
			bousanAnimator.Play("BousanTired");
			// With no stamina left, the tired clip plays and the x scale becomes -1, mirroring the
			// object horizontally.
			this.transform.localScale = new Vector3(-1,1);
			
		}

		// Cleared on both branches.
		SculptureManager.isSlashAnimating = false;
	}

}
