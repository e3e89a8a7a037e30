/*
 * Runs one collectible item: it bobs in place, drops to the floor when Fall is called, and adds
 * its value to the player's current and total counts when it touches the catcher or is destroyed
 * after landing. addVirtueValue carries the state: Start sets the bonus value, OnCompleteHandler
 * switches it to the default value after landing, FeverFall sets a fever value for items that sink
 * in Update instead, and AddVirtue zeroes it once counted. Because counting checks that value, a
 * caught item is not counted again by OnDestroy or OnApplicationQuit.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtueItem : MonoBehaviour {

	private const int DEFAULT_FLOOR_POS_Y = -285;
	private const int STAGE_3_FLOOR_POS_Y = -185;
	private const int UNDER_DISPLAY_POS_Y = -700;
	private const int DISPLAY_WIDTH = 640;
	private const int DISPLAY_HEIGHT = 1136;
	private const float FALL_SPEED_TIME = 1.5f;
	private const float FEVER_FALL_SPEED_TIME = 2f;
	private const float STANDBY_MOVE_TIME = 2f;
	private const float RANGE_MIN = -0.5f;
	private const float RANGE_MAX = 0.5f;
	private const float FEVER_FALL_SPEED = 500f;
	private const float TOTAL_VIRTUE_MAX_LIMIT = 1000000000f;

	/// <summary>
	/// Shared by every instance; each Start rewrites it from the current rank, so rank 3 items land
	/// at -185 and all others at -285.
	/// </summary>
	private static int floorPosY;

	private bool isITweenFalling = false;											// 処理中かとりあえず確認したいだけ。それ以外に意味はないと思われる
	private bool isFeverItem = false;
	
	[SerializeField]
	private GameObject goodEffectObject;
	[SerializeField]
	private GameObject veryGoodEffectObject;
	[SerializeField]
	private GameObject hotokeGoodEffectObject;
	[SerializeField]
	private GameObject virtueImageObject;
	[SerializeField]
	private Sprite veryGoodSprite;
	[SerializeField]
	private Sprite goodSprite;
	[SerializeField]
	private Sprite hotokeSprite;
	[SerializeField]
	private Image effectObject;
	/// <summary>
	/// Value this item adds when counted; zero means it was already counted, so later paths skip
	/// it.
	/// </summary>
	private float addVirtueValue = 1;
	/// <summary>
	/// Captured in Start and restored just before the item is destroyed after its catch effect.
	/// </summary>
	private float startPosY;
	[SerializeField]
	private GameObject catcherEffectParent;

	[SerializeField]
	private Image virtueImage;
	[SerializeField]
	private Sprite lastStageVirtueSprite;

	private void Awake() {
	}

	// Use this for initialization
	void Start () {
		isITweenFalling = false;  
		startPosY = this.gameObject.transform.localPosition.y;

		if(UserData.NowRank == RankManager.RANK_MAX) {
			virtueImage.sprite = lastStageVirtueSprite;
		}

		virtueImage.SetNativeSize();
		
		// Fever items keep the value FeverFall set; regular items start at the bonus value, which
		// a catch before landing earns.
		if(!isFeverItem) {
			switch(UserData.TransmigrationCount) {
				case 0:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FIRST;
					break;
				case 1:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_SECOND;
					break;
				case 2:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_THIRD;
					break;
				default:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FOURTH_OVER;
					break;
			}
		}

		switch(UserData.NowRank) {
			case 3:
				floorPosY = STAGE_3_FLOOR_POS_Y;
				break;
			default:
				floorPosY = DEFAULT_FLOOR_POS_Y;
				break;
		}

		Standby();
	}
	
	// Update is called once per frame
	void Update () {

		// Fever items sink at 500 units per second only while uncounted; starting at local y 0,
		// one passes -700 and is destroyed after 1.4 seconds.
		if(isFeverItem) {
			if(addVirtueValue > 0) {
				this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y-FEVER_FALL_SPEED*Time.deltaTime);
			}
			if(this.gameObject.transform.localPosition.y < UNDER_DISPLAY_POS_Y) {
				Destroy(this.gameObject);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		// Once the stage quota is met, further contacts are ignored so nothing is added past it.
		if(StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity)) {
			return;
		}
		// Only objects whose name contains ItemCatcher count; other trigger contacts are ignored.
		if(col.gameObject.name.Contains("ItemCatcher")) {
			virtueImageObject.SetActive(false);
			SingletonBehaviour<CatcherBehaviour>.Instance.ShowGetVirtueEffect();

			// A regular item holds the bonus value until it lands, so matching it marks a catch in
			// mid-air and the stronger effect.
			float veryGoodVirtueValue = 0;
			switch(UserData.TransmigrationCount) {
				case 0:
					veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FIRST;
					break;
				case 1:
					veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_SECOND;
					break;
				case 2:
					veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_THIRD;
					break;
				default:
					veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FOURTH_OVER;
					break;
			}

			// Max rank always uses the hotoke effect; otherwise a mid-air catch gets the very good
			// effect and anything else the good one.
			if(UserData.NowRank == RankManager.RANK_MAX) {
				hotokeGoodEffectObject.SetActive(true);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeTokuCatchJika();
			}
			else if(addVirtueValue == veryGoodVirtueValue) {
				veryGoodEffectObject.SetActive(true);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeTokuCatchJika();
			}
			else {
				goodEffectObject.SetActive(true);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeTokuCatchYuka();
			}
			AddVirtue();
		}
	}

	void OnDestroy() {
		AddDestroyedVirtueOnFloor();
	}

	void OnApplicationQuit() {
		AddDestroyedVirtueOnFloor();
	}

	public void Fall(float delay = 0) {		// ゲームスタート時の徳がだんだん落ちてくる処理
		// Each item runs this fall only once; fever items skip it because Update moves them.
		if(!isITweenFalling && !isFeverItem) {
			isITweenFalling = true;	
			
			// Tweens local y to floorPosY over 1.5 s with easeInSine after the given delay;
			// OnCompleteHandler then switches the item to its floor value.
			iTween.MoveTo(this.gameObject, iTween.Hash( "y", floorPosY, "easeType",  iTween.EaseType.easeInSine, "time", FALL_SPEED_TIME, "delay", delay, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
			SingletonBehaviour<TrainingManager>.Instance.SetLastVirtueCureCountStart();
			// The field count drops as each item starts falling and is clamped at zero before it
			// is saved, so the saved count never goes negative.
			UserData.NowVirtueQuantityOnField--;
			if(UserData.NowVirtueQuantityOnField < 0) {
				UserData.NowVirtueQuantityOnField = 0;
			}
			SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の徳の数:" + UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;
			// The charge button appears only when the field runs out of items and an ad movie can
			// play; tutorial 4 starts if it has not been shown yet.
			if(UserData.NowVirtueQuantityOnField <= 0) {

				// Ranks 6 and 0 get no charge button.
				if(UserData.NowRank != RankManager.RANK_MAX && UserData.NowRank != 0 && AdfurikunManager.isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()) {
					SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(true);
					if(!UserData.isTutorialShowed[4]) {
						SingletonBehaviour<TutorialManager>.Instance.StartTutorial(4);
					}
				}
			}
			SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);

			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeTokuTouch();
		}
	}

	public void FeverFall() {
		isFeverItem = true;
		switch(UserData.TransmigrationCount) {
			case 0:
				addVirtueValue = LevelDesignConst.ADD_VIRTUE_FEVER_VALUE_FISRT;
				break;
			case 1:
				addVirtueValue = LevelDesignConst.ADD_VIRTUE_FEVER_VALUE_SECOND;
				break;
			case 2:
				addVirtueValue = LevelDesignConst.ADD_VIRTUE_FEVER_VALUE_THIRD;
				break;
			default:
				addVirtueValue = LevelDesignConst.ADD_VIRTUE_FEVER_VALUE_FOURTH_OVER;
				break;
		}
	}

	void OnCompleteHandler() {			// ゲームスタート時の徳がだんだん落ちてくる処理が終わったら呼ばれるもの
		isITweenFalling = false;
		// Landing lowers a regular item to its default value; AddDestroyedVirtueOnFloor later
		// looks for exactly this value.
		if(!isFeverItem) {
			switch(UserData.TransmigrationCount) {
				case 0:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_FIRST;
					break;
				case 1:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_SECOND;
					break;
				case 2:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_THIRD;
					break;
				default:
					addVirtueValue = LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_FOURTH_OVER;
					break;
			}
		}
	}

	void OnCompeteHanderDelete() {
		Destroy(gameObject);
	}

	void AddVirtue() {
		
		// Zero means this item was already counted, which stops a second add from OnDestroy or
		// OnApplicationQuit after a catch.
		if(addVirtueValue == 0) {
			return;
		}
		float veryGoodVirtueValue = 0;
		switch(UserData.TransmigrationCount) {
			case 0:
				veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FIRST;
				break;
			case 1:
				veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_SECOND;
				break;
			case 2:
				veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_THIRD;
				break;
			default:
				veryGoodVirtueValue = LevelDesignConst.ADD_VIRTUE_BONUS_VALUE_FOURTH_OVER;
				break;
		}
		
		// At max rank every item is worth 1, and while the quota is still unmet each counted item
		// asks the training manager for a replacement item.
		if(UserData.NowRank == RankManager.RANK_MAX) {
			addVirtueValue = 1;

			if(!StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity)) {
				SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObj(0, 0);
			}
		}

		// Compared after the max-rank override, so at max rank the very good sprite is chosen only
		// if the bonus value is also 1; ShowEffect replaces it with the hotoke sprite in that case
		// anyway.
		if(addVirtueValue == veryGoodVirtueValue) {
			ShowEffect(true);
		}
		else{
			ShowEffect(false);
		}

		OnlyAddVirtue();	// ゲームが終わった後に徳の更新があるので、common object が削除されるときに addvirtue がコールされたらまずいから分けてるわけ。

		addVirtueValue = 0;		// 二重でカウントされないようにリセット
		

		// Checked after the add, so the catch that meets the quota triggers the stage clear.
		if(StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity)) {
			StageManager.ShowStageClear();
		}

		StatusInfoController.UpdateVirtueText();
	}

	void OnlyAddVirtue() {
		UserData.NowVirtueQuantity = UserData.NowVirtueQuantity + addVirtueValue;

		// Example: with a stage quota of 100, a count of 98 plus 5 is stored as 100.
		if(UserData.NowVirtueQuantity > StageManager.virtueQuota[UserData.NowStage]) {
			UserData.NowVirtueQuantity = StageManager.virtueQuota[UserData.NowStage];
		}
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity );		// 自分が任意の値を更新したときは自動決めた値を保存する
		UserData.TotalVirtueQuantity = UserData.TotalVirtueQuantity+addVirtueValue;						// 懺悔値の総量
		if(UserData.TotalVirtueQuantity >= TOTAL_VIRTUE_MAX_LIMIT) {
			UserData.TotalVirtueQuantity = TOTAL_VIRTUE_MAX_LIMIT;
		}
		SingletonBehaviour<SaveDataManager>.Instance.SaveTotalVirtue(UserData.TotalVirtueQuantity );
		MyGameCenterManager.Instance.OnAchieveReleaseToGameCenter();
	}
	public void Standby() {
		// Random offset with each axis in -0.5 to 0.5.
		Vector3 pos = new Vector3(Random.Range(RANGE_MIN,RANGE_MAX),Random.Range(RANGE_MIN,RANGE_MAX),0);
		iTween.MoveAdd(this.gameObject, iTween.Hash( "time", STANDBY_MOVE_TIME, "easeType",  iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.none, "amount", new Vector3(pos.x,pos.y,0), "islocal", true));

		// The second tween waits for the first, moves by the opposite offset and calls Standby
		// again, so the item bobs forever with no net drift; an offset of (0.3, -0.2) goes out,
		// then back by (-0.3, 0.2).
		iTween.MoveAdd(this.gameObject, iTween.Hash( "delay", STANDBY_MOVE_TIME, "time", STANDBY_MOVE_TIME, "easeType",  iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.none, "amount", new Vector3(-pos.x,-pos.y,0), "islocal", true, "oncomplete", "Standby", "oncompletetarget", this.gameObject));
	}

	public void DestroyThis() {
		// GetComponentInParent also checks the parent itself, so the nearest VirtueItem at or
		// above the parent is destroyed along with this one.
		if(this.transform.parent.gameObject.GetComponentInParent<VirtueItem>() != null) {
			Destroy(this.transform.parent.gameObject.GetComponentInParent<VirtueItem>().gameObject);
		}
		Destroy(this.gameObject);
	}

	private void ShowEffect(bool isVeryGood) {
		if(isVeryGood){
			effectObject.sprite = veryGoodSprite;
		}
		else{
			effectObject.sprite = goodSprite;
		}
		// Fever items and max rank always end with the hotoke sprite, replacing the choice above.
		if(isFeverItem || UserData.NowRank == RankManager.RANK_MAX) {
			effectObject.sprite = hotokeSprite;
		}
		effectObject.SetNativeSize();

		// Stops the tweens on this object, ending the bob and any fall so the item stays in place
		// during the effect.
		iTween.Stop(this.gameObject, false);
		// Fades the effect image in over 0.2 s, after a 0.1 s delay, through UpdateAlpha.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 0.0f, 
			"to", 1.0f, 
			"time", 0.2f,
			"delay", 0.1f,
			"onUpdate", "UpdateAlpha"
		));
		// Lifts the catcher effect by one unit over 1 s; when that finishes,
		// EffectOnCompleteHandler destroys this item.
		iTween.MoveAdd(catcherEffectParent, iTween.Hash( "y", 1, "time", 1f, "loopType", iTween.LoopType.none, "islocal", true, "delay", 0.2f, "easeType", iTween.EaseType.easeOutCirc, "oncomplete", "EffectOnCompleteHandler", "oncompletetarget", this.gameObject));
	}

	private void UpdateAlpha(float value) {
		effectObject.color = new Color(1, 1, 1, value);
	}

	void EffectOnCompleteHandler() {
		this.gameObject.transform.localPosition = new Vector3(0, startPosY, 0);
		effectObject.color = new Color(1, 1, 1, 0);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Counts an item that is destroyed while lying on the floor. Fever items are never counted
	/// here, and an item counts only if its value equals the current default, which
	/// OnCompleteHandler set after landing; a caught item holds zero and is skipped.
	/// </summary>
	private void AddDestroyedVirtueOnFloor() {
		if(isFeverItem) {
			return;
		}
		
		bool isAdd = false;
		switch(UserData.TransmigrationCount) {
			case 0:
				if(addVirtueValue == LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_FIRST) isAdd = true;
				break;
			case 1:
				if(addVirtueValue == LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_SECOND) isAdd = true;
				break;
			case 2:
				if(addVirtueValue == LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_THIRD) isAdd = true;
				break;
			default:
				if(addVirtueValue == LevelDesignConst.ADD_VIRTUE_DEFAULT_VALUE_FOURTH_OVER) isAdd = true;
				break;
		}

		if(isAdd) {
			AddVirtue();
		}
	}
}
