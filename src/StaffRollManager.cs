/*
 * Plays the ending credits as a three-phase state machine advanced in Update. ShowStaffRoll must
 * run first: it builds the credits prefab and starts phase one. Phase one raises StoryManager's
 * scroll view, phase two raises the credits text, and phase three rings a bell after a short wait.
 * Holding the mouse button doubles the speed of both movements. StaffRollButton ignores input
 * until the bell phase ends, then either opens the review dialog or moves to the next scene,
 * depending on isReviewDialogEnd.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual;

public class StaffRollManager : SingletonBehaviour <StaffRollManager> {
	/// <summary>
	/// Seconds the scroll view takes to travel from start to end at normal speed.
	/// </summary>
	private const float SCROLL_VIEW_REQUIRE_TIME_TO_GO_UP = 3;
	/// <summary>
	/// MoveStaffRoll halves this value, so the text moves 1831 units every 10 s at normal speed.
	/// </summary>
	private const float STAFF_ROLL_REQUIRE_TIME_TO_GO_UP = 20; // ColorGoroshi Rev 1.3

	private const int SCROLL_VIEW_START_POSITION_Y = 85; // ColorGoroshi Rev 1.4
	private const int SCROLL_VIEW_END_POSITION_Y = 900; // ColorGoroshi Rev 1.4

	private const int STAFF_ROLL_VERTEX_SIZE = 2527;	//全文の長さ
	private const int DISPLAY_HEIGHT = 1136;	//画面の長さ
	private const int STAFF_ROLL_FIRST_POS_Y = 1831;

	GameObject staffRollParentObject;
	GameObject staffRollTextObject;
	[HideInInspector] public bool isScrollViewMoving;
	[HideInInspector] public bool isStaffRollMoving;
	bool isStaffRollAllEnd;
	public bool isReviewDialogEnd;

	//コールバック
	float timer = 0;
	bool isBellPlayed;
	bool isBellEffectEnd;

	private const float PLAY_SPEED_DEFAULT = 1f;
	private const float PLAY_SPEED_MAX = 2f;
	private float playSpeed = PLAY_SPEED_DEFAULT;

	private const float WAIT_BEFORE_RING_BELL = 0.5f;
	private const float WAIT_AFTER_RING_BELL = 1.0f;

	//--------------------------------------------

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is chosen fresh each frame, so releasing the button returns to normal speed at
		// once.
		if(Input.GetMouseButton(0)){
			playSpeed = PLAY_SPEED_MAX;
		}else{
			playSpeed = PLAY_SPEED_DEFAULT;
		}

		/// ScrollView位置を上に移動 
		if (isScrollViewMoving == true) {
			MoveScrollViewObject ();
		}

		/// スタッフロール部分を上に移動
		if (isStaffRollMoving == true) {
			MoveStaffRoll ();
		}

		//全部終わったらコールバック			
		if (isStaffRollAllEnd == true) {
			// The timer runs only after both movements have finished.
			timer += Time.deltaTime;
			if (isBellPlayed == false && timer > WAIT_BEFORE_RING_BELL) {
				SoundManager.Instance.PlaySE ("se_clear");
				isBellPlayed = true;
				// Resetting the timer makes the next check count from the bell, so the effect ends
				// about 1.5 s after the bell, roughly 2 s after the credits stop.
				timer = 0;
			}
			if (isBellPlayed == true && timer > WAIT_BEFORE_RING_BELL + WAIT_AFTER_RING_BELL) {
				isBellEffectEnd = true;
			}
		}
	}

	public void ShowStaffRoll(){
		GameObject staffRollPrefab = (GameObject)Resources.Load ("Prefabs/Story/StaffRollParent");
		staffRollParentObject = InstantiateManager.Instantiate (GameObjectManager.GetUiScreenParentObj (), staffRollPrefab);
		// The prefab must contain a child named StaffRollText, or .gameObject throws a
		// NullReferenceException.
		staffRollTextObject = staffRollParentObject.transform.FindChild ("StaffRollText").gameObject;

		isScrollViewMoving = true;
		isStaffRollMoving = false;
	}

	void MoveScrollViewObject() {
		/// ScrollView位置を上に移動 
		var moving = (SCROLL_VIEW_END_POSITION_Y - SCROLL_VIEW_START_POSITION_Y) / (SCROLL_VIEW_REQUIRE_TIME_TO_GO_UP) * Time.deltaTime * playSpeed;
		// Only y is moved; x and z are set to 0.
		SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition = new Vector3(0, SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition.y + moving);
		//終了
		if (SingletonBehaviour<StoryManager>.Instance.scrollViewObject.transform.localPosition.y >= SCROLL_VIEW_END_POSITION_Y) {
			isScrollViewMoving = false;
			isStaffRollMoving = true;
		}
	}

	void MoveStaffRoll() {
		/// スタッフロール部分を上に移動
		var moving = STAFF_ROLL_FIRST_POS_Y / (STAFF_ROLL_REQUIRE_TIME_TO_GO_UP / 2) * Time.deltaTime * playSpeed;
		staffRollTextObject.transform.localPosition = new Vector3 (0, staffRollTextObject.transform.localPosition.y + moving);
		//終了
		if (staffRollTextObject.transform.localPosition.y > STAFF_ROLL_FIRST_POS_Y) {
			isStaffRollMoving = false;
			EndMoveStaffRoll ();
		}
	}

	void EndMoveStaffRoll() {
		Debug.Log ("[EndMoveStaffRoll]");
		isStaffRollAllEnd = true;
		// Clears the bell flags so phase three starts from its beginning.
		isBellEffectEnd = false;
		isBellPlayed = false;
	}

	public void StaffRollButton() {
		if (isBellEffectEnd) {
			if (isReviewDialogEnd == false) {
				// The popup must exist before the DialogPopup singleton instance is used.
				PopupManager.CreatePopup ("DialogPopup");
				var showText = "遊んでくれてありがとう。\n…ふふ、すこし照れるけど、\nよかったら感想、\n聞かせてほしいな。";
				SingletonBehaviour<DialogPopup>.Instance.ShowDialog (DialogPopup.DialogButtonKind.StaffRollReview, DialogPopup.DialogFunctionKind.StaffRollReview, showText);
			} else {
				SingletonBehaviour<StoryManager>.Instance.MoveToNextScene ();
			}
		}else{
			return;
		}
	}
}
