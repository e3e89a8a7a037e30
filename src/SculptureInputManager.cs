/*
 * Reads the left mouse button each frame, converts the pointer to world coordinates and passes
 * each collider under it to SculptureManager.SculptureUpdate, followed by one
 * SculptureUpdate(null) call per processed frame. Static properties share the tap point, drag
 * state and per-frame movement with other classes, and IsMoved reads that movement. A popup, a
 * life effect, an active interstitial, a running story or a live power-unleash object stops the
 * frame before the hit flag is cleared. Press and release points are still recorded, and a release
 * still runs CheckDirection.
 */
using UnityEngine;
using Casual.Advertisements;

public class SculptureInputManager : SingletonBehaviour<SculptureInputManager> {
	// マウスクリックを検出するクラス

	//ドラッグの最低距離
	private const float MIN_DISTANCE = 0.5f;
	
	// 入力座標（スクリーンからワールド座標に変換された座標）
	public static Vector2 TapPoint { get; set; }
	
	// ドラッグを始めた座標
	public static Vector2 MouseDownPoint { get; set;}
	
	// ドラッグを終えた座標
	public static Vector2 MouseUpPoint { get; set; }
	
	// ドラッグ中かどうか
	public static bool IsDragNow { get; set; }

	public static Vector2 MovedDistance { get; set; }

	public static Vector2 lastMousePosition { get; set; }
	/// <summary>
	/// Counts frames while the buddha information is shown; CheckDirection hides it only once this
	/// exceeds 5, then resets it to 0.
	/// </summary>
	int buddhaInformationExistFrame;

    public bool isBuddhaPowerUnleashObjectAlive;

	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
		// On the first visit, tutorial 2 starts and stamina is refilled to the maximum.
		if(UserData.IsSculptureTutorialAlreadyShowed == false) {
			SingletonBehaviour<TutorialManager>.Instance.StartTutorial(2);
			// ここでスタミナ回復
			UserData.NowStamina = UserData.MaxStamina;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(Button_GetNewBuddhasInfomation.isBuddhaInformationCreated) {
			buddhaInformationExistFrame++;
		}

		// マウスが押された
		if (Input.GetMouseButtonDown (0))
		{
			MouseDownPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		
		// マウスが離された
		if (Input.GetMouseButtonUp (0))
		{
			MouseUpPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			// ドラッグ終了の方向を関知
			CheckDirection ();
		}

		
		// Everything after this point, including the hit-flag reset and movement tracking, is
		// skipped while any of these are active.
		if(PopupManager.isPopupCreated || SculptureManager.isBreatheLifeEffectAppear ||  AdfurikunUtility.isInterSticialActive ) {
			return;
		}// ポップアップが開いてたら、以下の判定をしない

		if(SingletonBehaviour<StoryManager>.Instance != null) {
			return;
		} // ストーリー中は以下の判定をしない

		if(this.isBuddhaPowerUnleashObjectAlive) {
			return;
		}
		
		// まず、スタッフ側の命中フラグを折る
		SculptureManager.isHitNowFrame = false;


		// 押下
		if (Input.GetMouseButton (0) && UserData.IsSculptureTutorialAlreadyShowed) // チュートリアル中はスタッフは動かない
		{
			IsDragNow = true;
		
			// スクリーン座標をワールド座標に変換
			var adjustedScreenPoint = new Vector2(Input.mousePosition.x - 20, Input.mousePosition.y + 20); // 座標ずれているのを補正
			// Screen point is shifted 20 pixels left and 20 up before conversion; the Vector3
			// result is narrowed to Vector2, dropping z.
			TapPoint = Camera.main.ScreenToWorldPoint (adjustedScreenPoint);
			
			// 移動先座標にゲームオブジェクトの有無を検索
			Collider2D[] touches = Physics2D.OverlapPointAll (TapPoint);
		
			if (0 < touches.Length)
			{
				// 移動先にゲームオブジェクトがあった場合は、そのゲームオブジェクトを渡す
				foreach (Collider2D touch in touches)
				{
					GameObject detectGameObj = touch.transform.gameObject;
					
					// ワールド座標に変換した座標と、シーン内に配置されているオブジェクトが触れているかを検出
					if(SculptureManager.Instance != null) {
						// Every overlapping collider gets its own call in the same frame.
						SculptureManager.Instance.SculptureUpdate(detectGameObj);
					}
				}
			}
		}

		else
		{
			// TapPoint (-1,-1) serves as the no-press marker that the movement block below tests.
			IsDragNow = false;

			// 押されていない時のタップポイント
			TapPoint = new Vector2(-1, -1);
		}
		
		// Runs on every processed frame, pressed or not, after any per-collider calls.
		if(SculptureManager.Instance != null) {
			SculptureManager.Instance.SculptureUpdate(null);
		}
		

		// ドラッグ中でなければ
		if(TapPoint.x == -1 && TapPoint.y == -1) {
			MovedDistance = new Vector2(0,0);
			lastMousePosition = new Vector2(-1, -1);
		} else {

			// The first pressed frame seeds lastMousePosition from the tap, so movement starts at
			// zero instead of jumping from the (-1,-1) marker.
			if(lastMousePosition.x == -1 && lastMousePosition.y == -1) {
				lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
			}
			
			// Per-frame delta: tap (3,2) after last (2.5,2) gives (0.5,0).
			MovedDistance = new Vector2(TapPoint.x - lastMousePosition.x, TapPoint.y - lastMousePosition.y);
			lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
		
		}

	}

	// 改修があった場合のみ返り値が1に
	public static bool IsMoved (float distance = 0) {
		// Uses the sum of absolute components; a movement of (0.3,-0.4) gives 0.7, so IsMoved(0.5)
		// is true, and IsMoved() is true for any nonzero movement.
		float movedAmount;
		movedAmount = Mathf.Abs(MovedDistance.x) + Mathf.Abs(MovedDistance.y);
		if(movedAmount > distance) {
			return true;
		}
		return false;
	}

	
	
	// ドラッグした方向を検知
	private void CheckDirection()
	{
		// ドラッグの始点から終点座標を引いて、ドラッグ方向の判別を行う
		Vector2 direction = new Vector2();
		// Vector from the release point back to the press point.
		direction = new Vector2(MouseDownPoint.x - MouseUpPoint.x, MouseDownPoint.y - MouseUpPoint.y);

		if(Mathf.Abs(direction.x) < MIN_DISTANCE || Mathf.Abs(direction.x) < MIN_DISTANCE) {
			
			// 仏生情報を表示した後にほぼ動かさずに離したら、情報を非表示にする
			if(Button_GetNewBuddhasInfomation.isBuddhaInformationCreated) {
				
				if(Mathf.Abs(direction.y) < MIN_DISTANCE || Mathf.Abs(direction.y) < MIN_DISTANCE) {
					// Hiding needs more than 5 counted frames, so a release right after the
					// information appears leaves it shown.
					if(buddhaInformationExistFrame > 5) {
						Debug.Log("buddhaInformationExistFrame:"+ buddhaInformationExistFrame);
						buddhaInformationExistFrame = 0;
						SingletonBehaviour<Button_GetNewBuddhasInfomation>.Instance.HideBuddhaInformation();
					}
				}
			} else if(PopupManager.isPopupCreated){
				return;
			}
		}
	}
}
