/*
 * Drives the story screen one page per call, using rows from a story CSV that is read once into a
 * static list and looked up by major, minor and page number. Each ProgressPage call checks the
 * staff-roll, popup, fade and tween guards. It then either finishes the running scroll tween or
 * moves the scroll back up, or it shows the row for nowPage and increments nowPage. A row's
 * background field holds either an image name or a marker (Flash, WhiteOut, WhiteIn, Review,
 * Share, StaffRoll) that starts a fade or another action. Fade and tween callbacks call
 * ProgressPage again. Update sizes each new balloon a frame or two after creation and blinks the
 * page-advance icon.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Casual;

using System;
using System.Collections.Generic;
using Casual.Advertisements;

/// <summary>
/// ストーリー画面で使われるマネージャ
/// チュートリアル中のトレーニング画面にも影響
/// </summary>
public class StoryManager : SingletonBehaviour<StoryManager>
{
	/// <summary>
	/// Factor that darkens an old balloon's colour, and the grey level given to the character who
	/// is not speaking.
	/// </summary>
	private const float OLD_BALLOON_COLOR = 0.6f;
	public const string STORY_DATA_FILE_PATH = "Csv/StoryData";
	public const string STORY_SPRITE_PATH = "Sprite/Story/";
	/// <summary>
	/// Resting local y of the scroll content. ProgressPage counts the view as scrolled down once
	/// the content is more than 29 below this, that is below -319.
	/// </summary>
	private const int CONTENT_DEFAULT_POSITION_Y = -290;
	private const int CONTENT_JUDGE_POSITION_Y = -500;
	private const int CONTENT_BEFORE_MOVE_POSITION_Y = -550;
	private const float BALLOON_MOVE_SPEED = 0.5f;
	private const float OLD_BALLOON_MOVE_SPEED = 0.2f;
	private const float SHAKE_RANGE_X = 40.0f;
	private const float SHAKE_RANGE_Y = 30.0f;
	private const float SHAKE_TIME = 0.5f;
	private const int RIGHT_TALKER_DEFAULT_POS_X = 157;
	private const int RIGHT_TALKER_DEFAULT_POS_Y = -298;
	
	[SerializeField]
	private GameObject balloonPrefab;
	[SerializeField]
	private GameObject shoutBalloonPrefab;
	[SerializeField]
	private GameObject balloonParentObj;
	[SerializeField]
	private GameObject contentObj;
	/// <summary>
	/// Static, so these stay set across scene loads. Start and Awake reset the related flags, but
	/// not these two references.
	/// </summary>
	private static GameObject newBalloonObj;
	private static GameObject nextPageObj;
	[SerializeField]
	private Image[] leftCharaImages;
	[SerializeField]
	private Image[] rightCharaImages;
	[SerializeField]
	private GameObject[] rightCharaImageObjects;
	[SerializeField]
	private GameObject rightCharaObject;
	[SerializeField]
	private Image backgroundImage;
	/// <summary>
	/// Loaded once by LoadStoryData and shared by every later story scene.
	/// </summary>
	private static List<StoryData> dataList;
	/// <summary>
	/// The page that the next ProgressPage call will show. It is incremented after a page is shown,
	/// so during display code it still holds the current page.
	/// </summary>
	public static int nowPage;
	/// <summary>
	/// True while a balloon tween or scroll tween runs. A tap at that time cuts the tween short
	/// instead of advancing.
	/// </summary>
	public static bool isITweenMoving;

    /// <summary>
    /// Padding added to the text height to get the balloon image height. Shout balloons use the
    /// larger value.
    /// </summary>
    private const int ADJUST_HEIGHT_DEFAULT = 80;
    private const int ADJUST_HEIGHT_SHOUT = 100;

	/// <summary>
	/// Alpha of the page-advance icon. It moves by addAlpha each frame and bounces between 0 and 1.
	/// </summary>
	private static float nowAlpha = 1;
	private static float addAlpha;
	
	[SerializeField]
	private Color bouseColor;
	[SerializeField]
	private Color butuzouColor;
	[SerializeField]
	private Color otherColor;

	/// <summary>
	/// Set from the current row's BGM field. Start reads it right after its first ProgressPage call
	/// to decide whether to stop music.
	/// </summary>
	private static string nowBGMName = string.Empty;

	[SerializeField]
	private GameObject skipButton;

	[SerializeField]
	private GameObject tutorialArrow;

	[SerializeField]
	private Image fadeImage;
	[SerializeField]
	private GameObject fadeObject;

	private const float ALPHA_SPEED = 0.03f;

	[SerializeField]
	private Sprite[] storyTalkerSprites;
	[SerializeField]
	private Sprite[] storyBackgroundSprites;

	[SerializeField]
	private GameObject backgroundMaskObject;

	/// <summary>
	/// Chosen by CreateBalloon per balloon type and read later by AdjustBalloonSize.
	/// </summary>
	private int nowAdjustHeight = ADJUST_HEIGHT_DEFAULT;

	private void Awake()
	{
		// Statics outlive the scene, so the tween flag and blink state are reset for each new
		// story screen.
		isITweenMoving = false;

		nowAlpha = 1f;
		addAlpha = -ALPHA_SPEED;
	}

	/// <summary>
	/// Number of Update frames since CreateBalloon while isAdjusted is false.
	/// </summary>
	private static int notAdjustedCount= 0;
	private static bool isAdjusted = true;
	private float lastBalloonHeight;

	/// <summary>
	/// While above zero, one tap gets past the active fade object and uses up one count. Both
	/// white-in methods set it back to zero.
	/// </summary>
	private int ignoreInputIgnoreCount = 0;

	/// <summary>
	/// White-out state: isWhiteOuting while the fade rises, isWhiteOuted once the screen is fully
	/// white, and isWhiteIning while it clears. Taps are ignored during either fade.
	/// </summary>
	private static bool isWhiteOuted = false;
	private static bool isWhiteOuting = false;
	private static bool isWhiteIning = false;

	[SerializeField]
	public GameObject scrollViewObject;

	/*
	 * ストーリー画面初期化
	 */
	private void Start()
	{
		// These statics would otherwise keep values from the previous story scene.
		notAdjustedCount = 0;
		isAdjusted = true;
		nowPage = 1;
		isBalloonDestroyed = false;
		isWhiteOuted = false;

		Init();
		// This shows page 1 first, which sets nowBGMName. The music checks below depend on that
		// value.
		ProgressPage();

		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Story);
		AdManager.Instance.InterstitialIntervalDecrement();

		// This runs after ProgressPage, which may already have hidden the skip button on page 1,
		// so debug mode always ends with the button visible.
		if(SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
		{
			skipButton.SetActive(true);
		}

		// Tutorial stories leave the current BGM as it is.
		if(UserData.NowStoryMajorID != (int)StoryData.STORY_MAJOR_ID.TUTORIAL)
		{
			if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING)
			{
				Dortefen.PageFlow.SoundManager.Instance.StopBGM();
				// Ending minors 0–2 get the first ending theme and minors 3–4 get the second. Any
				// other minor leaves the music stopped.
				switch(UserData.NowStoryMinorID)
				{
					case 0:
					case 1:
					case 2:
						StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBgEndingTheme());
						break;
					case 3:
					case 4:
						StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBgEndingTheme2());
						break;
				}
			}
			else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.OTHER)
			{
				// Restarts the ending theme only when it is not already playing, so it carries on
				// without a break between scenes.
				if(Dortefen.PageFlow.SoundManager.Instance.GetPlayingBGMID() != Dortefen.PageFlow.SoundManager.Instance.ConvertStringBgmIdToInt(
					"bg_endingteme"))
				{
					Dortefen.PageFlow.SoundManager.Instance.StopBGM();
					StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBgEndingTheme());
				}
			}
			else if(nowBGMName.CompareTo("None") == 0)
			{
				Dortefen.PageFlow.SoundManager.Instance.StopBGM();
			}
			else if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY)
			{
				// Stops the music only when another track is playing. The play coroutine is
				// started in both cases.
				if(Dortefen.PageFlow.SoundManager.Instance.GetPlayingBGMID() != Dortefen.PageFlow.SoundManager.Instance.ConvertStringBgmIdToInt(
					"bg_maintheme_story2"))
				{
					Dortefen.PageFlow.SoundManager.Instance.StopBGM();
				}
				StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeStory2BGM());
			}
			else
			{
				if(Dortefen.PageFlow.SoundManager.Instance.GetPlayingBGMID() != Dortefen.PageFlow.SoundManager.Instance.ConvertStringBgmIdToInt(
					"bg_maintheme_story"))
				{
					Dortefen.PageFlow.SoundManager.Instance.StopBGM();
				}
				StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeStoryBGM());
			}
		}
	}

	/*
	 * ストーリー画面更新処理
	 */
	private void Update()
	{
		// Runs every frame. The blink step also finds the balloon and its icon again when either
		// reference is null.
		BlinkNextPageIcon();

		#region Balloon位置調整
		if (isAdjusted == false)
		{
			notAdjustedCount++;

			// Sizing waits until at least the second frame after CreateBalloon, when the text's
			// RectTransform height is read. Until then the balloon keeps the zero y-scale
			// CreateBalloon gave it.
			if (notAdjustedCount > 1 && newBalloonObj != null)
			{
				AdjustBalloonSize();
				newBalloonObj.transform.localScale = new Vector3(1,1,1);

				// Shout balloons keep the scroll position set when they were created. Only normal
				// balloons may pull the content down to their start position.
				if(nowAdjustHeight == ADJUST_HEIGHT_DEFAULT)
				{
					SetBalloonStartPosition();
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// 次のページへ遷移する。<br />
	/// 背景等、画面上にある要素も書き換える。<br />
	/// また、どこにループするかも定義する。
	/// </summary>
	public void ProgressPage()
	{
		// The guards run in this order, and each one drops the tap: staff roll moving, popup open,
		// white-in, then white-out.
		if (SingletonBehaviour<StaffRollManager>.Instance.isScrollViewMoving || SingletonBehaviour<StaffRollManager>.Instance.isStaffRollMoving)
		{
			return;
		}

		if (PopupManager.isPopupCreated)
		{
			return;
		}

		if (isWhiteIning)
		{
			return;
		}

		if (isWhiteOuting)
		{
			return;
		}

		StoryData data;
		
		// Reached on a tap after EndWhiteOut has moved to the next scene and left isWhiteOuted
		// set. It shows the current row's images and fades back in.
		if(isWhiteOuted)
		{	// 真っ白画面をフェードアウトさせた後、次シーンへ移行する。
			data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
			ApplyImages(data);
			StartWhiteIn();
			isWhiteOuted = false;
			return;
		}

		// A pending count lets this tap through even with the fade object active. Otherwise an
		// active fade or flash drops the tap.
		if (ignoreInputIgnoreCount > 0)
		{
			ignoreInputIgnoreCount--;
		}
		else if (fadeObject.activeSelf)
		{
			return;
		}

		#region 吹き出し移動確認
		// A tap during a tween acts as fast-forward. The content snaps to its resting y, all three
		// tweens stop, and elastic scrolling returns, but no page is shown on this tap.
		if (isITweenMoving)
		{
			iTween.Stop(contentObj);
			contentObj.transform.localPosition = new Vector3(contentObj.transform.localPosition.x,CONTENT_DEFAULT_POSITION_Y);
			isITweenMoving = false;
			scrollViewsScrollRect.movementType = ScrollRect.MovementType.Elastic;

			iTween.Stop(newBalloonObj);
			iTween.Stop(this.gameObject);

			return;
		}
		#endregion

		// If the player has scrolled down, for example to y = -400, the first tap scrolls back up
		// to -290 over 0.2 s and does not advance.
		if (contentObj.transform.localPosition.y < CONTENT_DEFAULT_POSITION_Y - 29)
		{
			//スクロールView位置が下になっている場合
			Debug.Log("y:" + contentObj.transform.localPosition.y);
			isITweenMoving = true;
			iTween.MoveTo(contentObj, iTween.Hash("y", CONTENT_DEFAULT_POSITION_Y, "easeType", iTween.EaseType.easeInSine, "time", OLD_BALLOON_MOVE_SPEED, "loopType", iTween.LoopType.none, "islocal", true,
						"oncomplete", "OnCompleteHandlerStory", "oncompletetarget", contentObj));
			return;
		}

		if (GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage) != null)
		{
			data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
 
			// An empty BGM field keeps the current music. "None" stops the music, and any other
			// name stops it and plays that track.
			nowBGMName = data.bgmName;
			if(nowPage == 1)
			{
				CheckAndShowSkipButton(data);
			}

			if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL)
			{
				CheckAndShowTutorialArrow(data);
			}

			if(nowBGMName.Length > 0)
			{
				Dortefen.PageFlow.SoundManager.Instance.StopBGM();
				if(nowBGMName.CompareTo("None") != 0)
				{
					StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBGMWithName(nowBGMName));
				}
			}

			// Ending minor 0 page 6 removes all earlier balloons before it is shown.
			// ClearAllBalloons works only once per scene.
			if(UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.ENDING && UserData.NowStoryMinorID == 0 && nowPage == 6)
			{
				ClearAllBalloons();
			}

			// Marker rows show no balloon. Flash increments nowPage and shows the next page from
			// EndFlash once the flash ends.
			if (data.backgroundImage == "Flash")
			{   // フラッシュがある場合、光らせる。
				Debug.Log("Flash");
				StartFlashShort();
			}
			else if (data.backgroundImage == "WhiteOut")
			{   // 真っ白に画面を染める。
				Debug.Log("WhiteOut");
				// Returns before the increment, so EndWhiteOut looks at nowPage + 1 for the page
				// that follows the marker row.
				StartWhiteOut();
				return;
			}
			else if (data.backgroundImage.Contains("WhiteIn"))
			{  // 真っ白状態から、画面をフェードインさせる。
				Debug.Log("WhiteIn");
				// The remainder after removing the marker is used as the background name, e.g.
				// "WhiteInX" shows background "X". The cached row gets its marker back afterwards,
				// so the page fades in again when it is shown again.
				string markedImage = data.backgroundImage;
				data.backgroundImage = data.backgroundImage.Replace("WhiteIn", string.Empty);
				StartWhiteIn();
				ApplyImages(data);
				data.backgroundImage = markedImage;
				// The page shows no balloon, and EndWhiteIn shows the next page when the fade
				// ends.
				nowPage++;
				return;
			}
			else if (data.backgroundImage == "Review")
			{
				// レビュー表示を開く。文章を真っ白にしてはならない。
				Debug.Log("Review");
                // If the player has turned the review dialog off, the row is skipped. The next tap
                // then shows the page after it.
                if (!UserData.neverShowReviewDialog) SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
                else
				{
					nowPage++;
					return;
				}
			}
			else if (data.backgroundImage == "Share")
			{
				Debug.Log("Share");
				SingletonBehaviour<CommonUtil>.Instance.ShowStoryShare();
			}
			else if (data.backgroundImage == "StaffRoll")
			{
				Debug.Log("StaffRoll");
				// Returns without incrementing, so this row stays current while the staff roll
				// runs.
				SingletonBehaviour<StaffRollManager>.Instance.ShowStaffRoll();
				return;
			}
			else
			{
				CreateBalloon(data);
				ApplyImages(data);
			}

			nowPage++;

			// When this was the last page, the page buttons are replaced by the scene or
			// tutorial-finish button.
			if (GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage) == null)
			{
				SwitchPageButtonToSceneButton();
			}

		}
		else
		{
			Debug.Log("null Major:" + UserData.NowStoryMajorID + ", Minor:" + UserData.NowStoryMinorID + ", Page:" + nowPage);
			// Reached when nowPage has no row, for example on a tap after the last page.
			SwitchPageButtonToSceneButton();
		}
	}

	/// <summary>
	/// CSVファイルの初期化
	/// </summary>
	private void Init()
	{
		//CSVファイルの読み込み
		LoadStoryData();
		Debug.Log("MainGameManager.NowGameState:" + MainGameManager.NowGameState);
		// Coming from training, the game state moves on so later screens can tell that the story
		// followed training.
		switch(MainGameManager.NowGameState)
		{
			//ゲームモードに応じて、画面遷移を行う
			case MainGameManager.GameState.Training:
				MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterTraining;
				break;

			case MainGameManager.GameState.Sculpture:
				break;
		}
	}

	public void LoadStoryData()
	{
		// Loads only on first use. Later story scenes reuse the same list even though the manager
		// is created again.
		if (dataList == null)
		{
			dataList = new List<StoryData>();
			dataList = LoadData(STORY_DATA_FILE_PATH);
		}

		return;
	}

	/// <summary>
	/// ストーリーページを取得する
	/// </summary>
	/// <param name="major">メージャー番号</param>
	/// <param name="minor">マイナー番号</param>
	/// <param name="page">ページ</param>
	/// <returns>ストーリーページ内容</returns>
	public StoryData GetData(int major, int minor, int page)
	{
		// Linear search that returns the first row matching all three numbers, or null when none
		// matches.
		StoryData foundData = null;
		foreach (StoryData data in dataList)
		{
			if (major == data.majorID && minor == data.minorID && page == data.pageID)
			{
				foundData = data;
				break;
			}
		}
		return foundData;
	}

	/// <summary>
	/// ストーリーデータを読み込む
	/// </summary>
	/// <param name="filePath"></param>
	/// <returns></returns>
	private List<StoryData> LoadData(string filePath)
	{
		List<StoryData> storyData = new List<StoryData>();

		int line = 0;
		string lineStr = string.Empty;

		try
		{
			// Each CSV record gives one StoryData in file order. The columns are major, minor,
			// page, text, right-speaker flag, left head, left body, right head, right body,
			// background, shout, escape, tackle and BGM.
			List<List<string>> csvList = CSVReader.ReadCsv(filePath);
			foreach(List<string> fields in csvList)
			{
				int i = 0;
				line++;
				lineStr = string.Join(",", fields.ToArray());

				StoryData row = new StoryData();

				row.majorID = Int32.Parse(fields[i++]);
				row.minorID = Int32.Parse(fields[i++]);
				row.pageID = Int32.Parse(fields[i++]);
				row.text = CommonUtil.ParseLinebreak(fields[i++]);
				// A null field is not consumed, so the next check reads the same index again.
				if (fields[i] != null)
				{
					row.isRightTalking = Boolean.Parse(fields[i++]);
				}
				if (fields[i] != null)
				{
					row.leftHeadImage = fields[i++];
				}
				if (fields[i] != null)
				{
					row.leftBodyImage = fields[i++];
				}
				if (fields[i] != null)
				{
					row.rightHeadImage = fields[i++];
				}
				if(fields[i] != null)
				{
					row.rightBodyImage = fields[i++];
				}
				if(fields[i]!=null)
				{
					row.backgroundImage = fields[i++];
				}
				// The three flag columns treat a null or empty field as false and still move to
				// the next column.
				if (fields[i] != null && fields[i].Length > 0)
				{
					row.isShout = Boolean.Parse(fields[i++]);
				}
				else
				{
					row.isShout = false;
					i++;
				}
				if (fields[i] != null && fields[i].Length > 0)
				{
					row.useEscape = Boolean.Parse(fields[i++]);
				}
				else
				{
					row.useEscape = false;
					i++;
				}
				if (fields[i] != null && fields[i].Length > 0)
				{
					row.useTackle = Boolean.Parse(fields[i++]);
				}
				else
				{
					row.useTackle = false;
					i++;
				}
				if(fields[i]!=null)
				{
					row.bgmName = fields[i++];
				}
				storyData.Add(row);
			}
		}
		catch(Exception exception)
		{
			// Parse errors are logged with the 1-based record number and its joined text. Rows
			// parsed before the error are still returned.
			Debug.LogError("loadData:line=[" + line + "], lineStr=[" + lineStr + "], stackTrace=[" + exception.StackTrace + "]");
		}
		return storyData;
	}

	#region 吹き出しの生成
	/// <summary>
	/// 吹き出しを生成する。 <br />
	/// 最後の吹き出しとは別に生成するようにし、<br />
	/// 古い吹き出しはもう追加されないようにする。 <br />
	/// 例外として、チュートリアル時は、既に生成された吹き出しを再利用する。
	/// </summary>
	/// <param name="data"></param>
	private void CreateBalloon(StoryData data)
	{
        // Lets the content tween outside the scroll bounds. A tap that cuts the tween short sets
        // it back to Elastic.
        scrollViewsScrollRect.movementType = ScrollRect.MovementType.Unrestricted;

		#region 吹き出しを新規に生成or既存のものを再利用
		// The tutorial keeps one balloon and rewrites its text each page. Other stories dim the
		// last balloon and add a new one below it.
		if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL) {
			//Balloon
			if (newBalloonObj == null) {
				//NormalBalloon
				newBalloonObj = InstantiateManager.Instantiate(balloonParentObj, balloonPrefab);
			}
		}
		else{

			ChangeBalloonOld();

			if (data.isShout) {
				//ShoutBalloon
				newBalloonObj = InstantiateManager.Instantiate(balloonParentObj, shoutBalloonPrefab);
				// The fixed name lets FindBalloonObjects locate the newest balloon, since older
				// balloons are renamed "OldBalloon".
				newBalloonObj.name = "Balloon";
			}
			else
			{
				newBalloonObj = InstantiateManager.Instantiate(balloonParentObj, balloonPrefab);
			}
		}

		// Zero y-scale and zero minimum height hide the balloon until Update sizes it from its
		// text.
		newBalloonObj.transform.localScale = new Vector3(1,0,1);
		newBalloonObj.GetComponent<LayoutElement>().minHeight = 0;
		ChangeNewBalloonColor(data);

		//ページ遷移
        newBalloonObj.GetComponentInChildren<Text>().text = CommonUtil.TextForming(data.text, newBalloonObj.GetComponentInChildren<Text>(), false);
		#endregion

		#region 左右の吹き出し反転場所
		//左右で画像反転
		if (data.isRightTalking)
		{
			// A negative x-scale mirrors the balloon image so it points to the right-hand speaker.
			newBalloonObj.transform.Find("Image").localScale = new Vector3(-1, 1);
			foreach(Image image in rightCharaImages)
			{
				// The speaker is set to full brightness and the other side to grey. Alpha is kept,
				// so a hidden character stays hidden.
				image.color = new Color(1f, 1f, 1f, image.color.a);
			}
			foreach (Image image in leftCharaImages)
			{
				image.color = new Color(OLD_BALLOON_COLOR, OLD_BALLOON_COLOR, OLD_BALLOON_COLOR, image.color.a);
			}
		}
		else
		{
			// The tutorial's reused balloon may still be mirrored from a right-speaker page.
			newBalloonObj.transform.Find("Image").localScale = Vector3.one;
			foreach (Image image in rightCharaImages)
			{
				image.color = new Color(OLD_BALLOON_COLOR, OLD_BALLOON_COLOR, OLD_BALLOON_COLOR, image.color.a);
			}
			foreach (Image image in leftCharaImages)
			{
				image.color = new Color(1f, 1f, 1f, image.color.a);
			}
		}
		#endregion

		// Marks the balloon animation as running so a tap can fast-forward it.
		isITweenMoving = true;
		if (data.isShout)
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeShake();
			// A shout balloon snaps the content to its resting y straight away, then shakes for
			// 0.5 s after a 0.1 s delay.
			contentObj.transform.localPosition = new Vector3(0, CONTENT_DEFAULT_POSITION_Y);
			iTween.ShakePosition(newBalloonObj, iTween.Hash("amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y),
			"islocal", true, "time", SHAKE_TIME, "delay", 0.1f, "looptype", iTween.LoopType.none, "oncomplete", "OnCompleteHandlerStory",
			"oncompletetarget", newBalloonObj));

			nowAdjustHeight = ADJUST_HEIGHT_SHOUT;
		}
		else
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMoji();
			// A normal balloon glides the content to its resting y over 0.5 s after a 0.1 s delay.
			iTween.MoveTo(contentObj, iTween.Hash("y", CONTENT_DEFAULT_POSITION_Y, "easeType", iTween.EaseType.easeInSine, "time", BALLOON_MOVE_SPEED, "loopType", iTween.LoopType.none, "delay", 0.1f,
					"islocal", true, "oncomplete", "OnCompleteHandlerStory", "oncompletetarget", contentObj));
			nowAdjustHeight = ADJUST_HEIGHT_DEFAULT;
		}

		// Tells Update to size this balloon on a coming frame.
		notAdjustedCount = 0;
		isAdjusted = false;
	}

	/// <summary>
	/// 吹き出し初期位置設定
	/// </summary>
	private void SetBalloonStartPosition()
	{
		UpdateLastBalloonHeight();

		float contentPosition = 0;

		// Example: a 180-high balloon gives -477. The content jumps there only if it sits above
		// -427, so small gaps are left as they are.
		contentPosition = - lastBalloonHeight - 297;

		if(contentObj.transform.localPosition.y > contentPosition + 50)
		{
			contentObj.transform.localPosition = new Vector3(0,contentPosition);
		}
	}

	/// <summary>
	/// 古い吹き出しにする
	/// </summary>
	private void ChangeBalloonOld()
	{
		if(newBalloonObj != null)
		{
			Color balloonColor = newBalloonObj.GetComponentInChildren<Image>().color;
			// Each channel is multiplied by 0.6, so white becomes (0.6, 0.6, 0.6). The
			// three-argument Color sets alpha to 1.
			newBalloonObj.GetComponentInChildren<Image>().color= new Color(balloonColor.r* OLD_BALLOON_COLOR,balloonColor.g* OLD_BALLOON_COLOR,balloonColor.b* OLD_BALLOON_COLOR);
			// After the rename, GameObject.Find("Balloon") no longer returns this balloon.
			newBalloonObj.name = "OldBalloon";
		}

		if(nextPageObj==null)
		{
			return;
		}

		// The old icon is hidden and both references are cleared. Update's blink step then finds
		// the new balloon by name.
		nextPageObj.SetActive(false);

		//既存参照を切る
		newBalloonObj = null;
		nextPageObj = null;
	}

	/// <summary>
	/// 吹き出しの色変更
	/// </summary>
	/// <param name="data"></param>
	private void ChangeNewBalloonColor(StoryData data)
	{
		string headName = string.Empty;

		if (data.isRightTalking == true)
		{
			headName = data.rightHeadImage;
		}
		else
		{
			headName = data.leftHeadImage;
		}


		// The checks run from lowest to highest priority: other colour, then the monk colour for
		// any left speaker or a "Bouzu" head, then the Buddha colour for a "Hotoke" head, and last
		// one fixed page of STORY minor 2.
		newBalloonObj.GetComponentInChildren<Image>().color = otherColor;

		if (headName.Contains("Bouzu") || data.isRightTalking == false)
		{
			newBalloonObj.GetComponentInChildren<Image>().color = bouseColor;
		}
		
		//ほとけなら
		if (headName.Contains("Hotoke"))
		{
			newBalloonObj.GetComponentInChildren<Image>().color = butuzouColor;
		}

		// ほとけモード開始時の特別パートに来たは吹き出し変更
		if (data.majorID == (int)StoryData.STORY_MAJOR_ID.STORY &&
			data.minorID == 2 &&
			nowPage == 32)
		{
			newBalloonObj.GetComponentInChildren<Image>().color = butuzouColor;
		}

	}

	private void FindBalloonObjects()
	{
		// Returns with the references unchanged when no object named "Balloon" is active.
		if (GameObject.Find("Balloon") == null)
		{
			return;
		}
		newBalloonObj = GameObject.Find("Balloon").gameObject;
		if (newBalloonObj == null)
		{
			Debug.Log("Balloon == null");
		}

		GameObject textObj = newBalloonObj.transform.Find("Text").gameObject;
		// The blinking page-advance icon is a child of the balloon's Text child.
		nextPageObj = textObj.transform.Find("NextPage").gameObject;

		if (nextPageObj == null)
		{
			Debug.Log("nextPageObj == null");
		}
	}

	#endregion

	/// <summary>
	/// 次のページ送りアイコンを点滅させる
	/// </summary>
	private void BlinkNextPageIcon()
	{
		if(nextPageObj == null || newBalloonObj == null)
		{
			FindBalloonObjects();
		}

		if(nextPageObj == null)
		{
			return;
		}

		// At 0.03 per frame, fading from 1 to 0 takes 34 frames (1 − 34 × 0.03 = −0.02, clamped to
		// 0). A full blink is about 68 frames.
		nextPageObj.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, nowAlpha);
		nowAlpha += addAlpha;
		if (nowAlpha > 1f)
		{
			nowAlpha = 1f;
			addAlpha = -ALPHA_SPEED;
		}
		if (nowAlpha < 0f)
		{
			nowAlpha = 0f;
			addAlpha = ALPHA_SPEED;
		}
	}

	/// <summary>
	/// ページ送りボタンからシーン遷移ボタンへ切り替え
	/// </summary>
	private void SwitchPageButtonToSceneButton()
	{
		if(isITweenMoving)
		{
			return;
		}

		// Hides both page-advance buttons when present, then shows the finish button under both
		// the footer and the scroll view.
		if(GameObject.Find("NextPageButtonA") != null)
		{
			GameObject.Find("NextPageButtonA").gameObject.SetActive(false);
		}
		if(GameObject.Find("NextPageButtonB")!=null)
		{
			GameObject.Find("NextPageButtonB").gameObject.SetActive(false);
		}
		GameObject buttonObject;
		
		if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL)
		{
			buttonObject = GameObject.Find("UIScreenParent/UI_Story/UIParent/Button");
			buttonObject.transform.Find("FinishTutorialButton").gameObject.SetActive(true);

			buttonObject = GameObject.Find("UIScreenParent/UI_Story/UIParent/ScrollView");
			buttonObject.transform.Find("FinishTutorialButton").gameObject.SetActive(true);
		}
		else
		{
			buttonObject = GameObject.Find("UIScreenParent/UI_Story/UIParent/Button");
			buttonObject.transform.Find("NextSceneButton").gameObject.SetActive(true);

			buttonObject = GameObject.Find("UIScreenParent/UI_Story/UIParent/ScrollView");
			buttonObject.transform.Find("NextSceneButton").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// サイズを調整する
	/// </summary>
	/// <returns></returns>
	private void AdjustBalloonSize()
	{
		RectTransform imageRectTransform = newBalloonObj.transform.FindChild("Image").GetComponent(typeof(RectTransform)) as RectTransform;
		RectTransform textRectTransform = newBalloonObj.transform.FindChild("Text").GetComponent(typeof(RectTransform)) as RectTransform;

		// The image height is the text height plus padding. For example, 120 of text in a normal
		// balloon gives 200, or 220 for a shout.
		imageRectTransform.sizeDelta = new Vector2(imageRectTransform.sizeDelta.x, textRectTransform.sizeDelta.y + nowAdjustHeight);

		// Giving the layout element this height makes the scroll content make room for the full
		// balloon.
		newBalloonObj.GetComponent<LayoutElement>().minHeight = imageRectTransform.sizeDelta.y;

		notAdjustedCount = 0;
		isAdjusted = true;
	}

	/// <summary>
	/// 最後の吹き出しの高さ更新処理
	/// </summary>
	private void UpdateLastBalloonHeight()
	{
		// Reads the height that AdjustBalloonSize stored, so it must run after sizing.
		lastBalloonHeight = newBalloonObj.GetComponent<LayoutElement>().minHeight;
	}

	
	/// <summary>
	/// 暗転を開始
	/// </summary>
	/// <param name="flashTime"></param>
	private void StartFlash(float flashTime)
	{
		Debug.Log("StartFlash");
		fadeObject.SetActive(true);
		// Two tweens split flashTime in half. Alpha goes up 0→1, then the second tween, delayed by
		// half the time, brings it back 1→0. With 0.8 s each half lasts 0.4 s.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", flashTime * 0.5f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndFlash"));
	}

	/// <summary>
	/// 短い黒塗り
	/// </summary>
	private void StartFlashShort()
	{
		StartFlash(0.8f);  // 黒がくっきり映るには0.8秒だと短い
	}

	/// <summary>
	/// 長い黒塗り
	/// </summary>
	private void StartFlashLong()
	{
		StartFlash(4);
	}

	/// <summary>
	/// 暗転終了
	/// </summary>
	private void EndFlash()
	{
		Debug.Log("EndFlash");
		// The fade object must be inactive before ProgressPage runs, or its active-fade guard
		// would drop the call.
		fadeObject.SetActive(false);
		ProgressPage();
	}

	/// <summary>
	/// 白くすることを開始する
	/// </summary>
	private void StartWhiteOut()
	{
		isWhiteOuting = true;
		float flashTime = 4;
		fadeObject.SetActive(true);
		// Fades to full white over 2 s (half of flashTime). The screen stays white until
		// EndWhiteOut runs.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndWhiteOut"));
	}

	/// <summary>
	/// 白くするの解除を開始する。
	/// </summary>
	private void StartWhiteIn()
	{
		isWhiteIning = true;
		Debug.Log("StartWhiteIn");
		ignoreInputIgnoreCount = 0;
		float flashTime = 4;
		fadeObject.SetActive(true);
		// Fades from full white back to clear over 2 s. isWhiteIning blocks taps until EndWhiteIn.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndWhiteIn"));
	}

	/// <summary>
	/// 白くするが終了したことを示すメソッド。
	/// isWhiteOutedをtrueにし、次のページをロードする。
	/// </summary>
	private void EndWhiteOut()
	{
		isWhiteOuting = false;
		isWhiteOuted = true;
		// Example: a WhiteOut row at page 10 checks page 11. If page 11 is missing the scene ends;
		// otherwise nowPage becomes 11 and its images appear under the white screen.
		if(GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage + 1) == null)
		{	// 次ページが存在しなければ、次ページへ推移する。
			MoveToNextScene();
		}
		else
		{
			nowPage++;
			StoryData storyData = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
			ApplyImages(storyData);

			// Ending stills clear the balloon history, except the one named still.
			if (storyData.backgroundImage.Contains("EndingStill") && storyData.backgroundImage != "EndingStill4_1")
			{
				ClearAllBalloons();
			}

			StartWhiteIn();
			isWhiteOuted = false;
		}
	}

	/// <summary>
	/// 白くするの解除終了を示すメソッド。
	/// 通常のページ送り動作を行う。
	/// </summary>
	private void EndWhiteIn()
	{
		isWhiteIning = false;
		Debug.Log("EndWhiteIn");
		// Hides the fade first so the ProgressPage call can get past the active-fade guard and
		// show the page under it.
		ignoreInputIgnoreCount = 0;
		fadeObject.SetActive(false);
		ProgressPage();
	}

	/// <summary>
	/// フェード用の画像のAlpha値の更新
	/// </summary>
	/// <param name="value"></param>
	private void UpdateFadeAlpha(float value)
	{
		// The fade colour is always white. Only alpha is animated.
		fadeImage.color = new Color(1f, 1f, 1f, value);
	}

	#region シーンに画像を適用する処理
	/// <summary>
	/// スプライト用ファイルから、画像名で指定した画像の情報だけ抜き出す。
	/// </summary>
	/// <param name="imageName"></param>
	/// <returns></returns>
	private Sprite GetStoryTalkerSpriteFromImageName(string imageName)
	{
		// Exact, case-sensitive name match. Returns null when nothing matches, which leaves the
		// Image with no sprite.
		foreach (Sprite sprite in storyTalkerSprites)
		{
			if (imageName == sprite.name)
			{
				return sprite;
			}
		}
		return null;
	}

	/// <summary>
	/// スプライト用ファイルから、画像名で指定した画像の情報だけ抜き出す。
	/// </summary>
	/// <param name="imageName"></param>
	/// <returns></returns>
	private Sprite GetStoryBackgroundSpriteFromImageName(string imageName)
	{
		foreach (Sprite sprite in storyBackgroundSprites)
		{
			if (imageName == sprite.name)
			{
				return sprite;
			}
		}
		return null;
	}

	/// <summary>
	/// ストーリーデータから、画像を入れ替えるメソッド。
	/// 暗転するときの喋ってない側の扱いが不安。
	/// </summary>
	/// <param name="data"></param>
	private void ApplyImages(StoryData data)
	{ 
		Debug.Log("ID:"+UserData.NowStoryMajorID+","+UserData.NowStoryMinorID+",:"+nowPage);
		if(data==null)
		{
			return;
		}
		Debug.Log("[ApplyImages]"+ data.ToString());
		
		// A side is drawn only when both its head and body names are set. Otherwise it is hidden
		// through alpha, and the grey or white tint from CreateBalloon is kept.
		if (data.leftHeadImage.Length > 0 && data.leftBodyImage.Length > 0)
		{
			leftCharaImages[0].sprite = GetStoryTalkerSpriteFromImageName(data.leftHeadImage);
			leftCharaImages[1].sprite = GetStoryTalkerSpriteFromImageName(data.leftBodyImage);

			foreach(Image leftCharaImage in leftCharaImages)
			{
				leftCharaImage.color = new Color(leftCharaImage.color.r, leftCharaImage.color.g, leftCharaImage.color.b, 1f);
				leftCharaImage.SetNativeSize();
			}
		}
		else
		{
			foreach (Image leftCharaImage in leftCharaImages)
			{
				leftCharaImage.color = new Color(leftCharaImage.color.r, leftCharaImage.color.g, leftCharaImage.color.b, 0f);
			}
		}
		
		if (data.rightHeadImage.Length > 0 && data.rightBodyImage.Length > 0)
		{
			rightCharaImages[0].sprite = GetStoryTalkerSpriteFromImageName(data.rightHeadImage);
			rightCharaImages[1].sprite = GetStoryTalkerSpriteFromImageName(data.rightBodyImage);
			// Any right-hand body name containing "Hotoke" uses a different layout for head and
			// body.
			if (data.rightBodyImage.Contains("Hotoke"))
			{
				rightCharaImageObjects[0].transform.localPosition = new Vector3(-11f, 169f);
				rightCharaImageObjects[1].transform.localPosition = new Vector3(2f, -83f);
			}
			else
			{
				rightCharaImageObjects[0].transform.localPosition = new Vector3(-7f, 21f);
				rightCharaImageObjects[1].transform.localPosition = new Vector3(2f, -150f);
			}
			foreach (Image rightCharaImage in rightCharaImages)
			{
				rightCharaImage.color = new Color(rightCharaImage.color.r, rightCharaImage.color.g, rightCharaImage.color.b, 1f);
				// SetNativeSize resizes each Image to its new sprite.
				rightCharaImage.SetNativeSize();
			}
		}
		else
		{
			foreach (Image rightCharaImage in rightCharaImages)
			{
				rightCharaImage.color = new Color(rightCharaImage.color.r, rightCharaImage.color.g, rightCharaImage.color.b, 0f);
			}
		}

		
		// The background can be a solid black, a sprite with the mask when its name contains
		// lower-case "background", a sprite without the mask, or transparent when empty.
		if (data.backgroundImage == "Black")
		{
			backgroundImage.sprite = null;
			backgroundImage.color = new Color(0, 0, 0, 1);
			backgroundMaskObject.SetActive(false);
		}
		else if (data.backgroundImage.Length > 0)
		{
			backgroundImage.sprite = GetStoryBackgroundSpriteFromImageName(data.backgroundImage);
			backgroundImage.color = new Color(1, 1, 1, 1);
			if(data.backgroundImage.Contains("background"))
			{
				backgroundMaskObject.SetActive(true);
			}
			else
			{
				backgroundMaskObject.SetActive(false);
			}
		}
		else
		{
			backgroundImage.color = new Color(1, 1, 1, 0);
			backgroundMaskObject.SetActive(false);
		}


		if (data.useEscape)
		{
			rightCharaObject.transform.localScale = new Vector3(-1, 1);
			// Escape mirrors the right-hand character and slides it out to x = 600 over 1 s.
			iTween.MoveTo(rightCharaObject, iTween.Hash("x", 600, "easeType", iTween.EaseType.easeInCubic, "time", 1f,
					"loopType", iTween.LoopType.none, "islocal", true));
		}
		else if (data.useTackle)
		{
			rightCharaObject.transform.localScale = new Vector3(1, 1);
			// Tackle slides the character in to x = -68 over 0.5 s. Then ShakeScreen runs, then a
			// short flash, and EndFlash advances to the next page on its own.
			iTween.MoveTo(rightCharaObject, iTween.Hash("x", -68, "easeType", iTween.EaseType.easeInCubic, "time", 0.5f,
					"loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ShakeScreen",
					"oncompletetarget", this.gameObject));
		}
		else
		{
			rightCharaObject.transform.localScale = new Vector3(1, 1);
			// Otherwise the right-hand character goes back to its default pose, so an earlier
			// escape or tackle does not carry over.
			rightCharaObject.transform.localPosition = new Vector3(RIGHT_TALKER_DEFAULT_POS_X, RIGHT_TALKER_DEFAULT_POS_Y);
		}
	}

	/// <summary>
	/// 画面を縦横にシェイクする。
	/// </summary>
	private void ShakeScreen()
	{
		// Shakes the whole manager object for 0.5 s, then starts the short flash.
		iTween.ShakePosition(this.gameObject, iTween.Hash("amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y),
		"islocal", true, "time", SHAKE_TIME, "delay", 0.001f, "looptype", iTween.LoopType.none, "oncomplete", "StartFlashShort",
		"oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// 画面上のスキップボタンを表示するかどうか判別する
	/// </summary>
	/// <param name="data"></param>
	private void CheckAndShowSkipButton(StoryData data)
	{
		bool showSkipButton = false;
		#region 該当のストーリーが未読なら、スキップボタンを表示しない。
		// The debug setting is the starting value. Any transmigration shows the button, and each
		// major type below may still override it.
		showSkipButton = SingletonBehaviour<DebugManager>.Instance.IsSkipAvailable();
		if(UserData.TransmigrationCount > 0)
		{
			showSkipButton = true;
		}

		switch (data.majorID)
		{
			// Skipping is never offered in the tutorial. The read-status arrays are indexed by the
			// current minor ID and are checked only when not empty.
			case (int)StoryData.STORY_MAJOR_ID.TUTORIAL:
				showSkipButton = false;
				break;
			case (int)StoryData.STORY_MAJOR_ID.STORY:
				Debug.Log(""+UserData.NowStoryMinorID +", :" + UserData.isStoryShowed.Length);
				if(UserData.isStoryShowed.Length > 0 && UserData.isStoryShowed[UserData.NowStoryMinorID] == false)
				{
					showSkipButton = false;
				}
				break;
			case (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY:
				if (UserData.isBuddhaStoryShowed.Length > 0)
				{
					if (UserData.isBuddhaStoryShowed[UserData.NowStoryMinorID] == false)
					{
						showSkipButton = false;
					}
					else
					{
						// Buddha stories also show the button once read, even when the starting
						// value was false.
						showSkipButton = true;
					}
				}
				break;
			case (int)StoryData.STORY_MAJOR_ID.ENDING:
				Debug.Log("" + UserData.NowStoryMinorID + ", :" + UserData.isEndingStoryShowed.Length);
				if (UserData.isEndingStoryShowed.Length > 0 && UserData.isEndingStoryShowed[UserData.NowStoryMinorID] == false)
				{
					showSkipButton = false;
				}
				break;
			case (int)StoryData.STORY_MAJOR_ID.OTHER:
				if (UserData.isOtherStoryShowed.Length > 0 && UserData.isOtherStoryShowed[UserData.NowStoryMinorID] == false)
				{
					showSkipButton = false;
				}
				break;
		}
		#endregion

		if (showSkipButton)
		{
			skipButton.SetActive(true);
		}
		else
		{
			skipButton.SetActive(false);
		}
	}

	private void CheckAndShowTutorialArrow(StoryData data)
	{
		bool showTutorialArrow = false;
		
		//Tutorial
		if (data.minorID == 1)
		{	// チュートリアルで吹き出しが操作点を指し示す。

			// Called before nowPage is incremented, so these cases are the pages being shown. Any
			// page not listed hides the arrow.
			switch (nowPage)
			{
				case 2:
					showTutorialArrow = true;
					tutorialArrow.transform.localPosition = new Vector3(150, 390);
					tutorialArrow.transform.rotation = Quaternion.Euler(0, 0, 340);
					break;
				
				case 3:
					showTutorialArrow = true;
					tutorialArrow.transform.localPosition = new Vector3(42, 372);
					tutorialArrow.transform.rotation = Quaternion.Euler(0, 0, 258);
					break;
			}
		}
		if(data.minorID == 2)
		{
			switch(nowPage)
			{
				case 2:
				case 3:
					
					showTutorialArrow = true;
					tutorialArrow.transform.localPosition = new Vector3(-104, -270);
					tutorialArrow.transform.rotation = Quaternion.Euler(0, 0, 270);
					break;
			}
		}
		if (data.minorID == 3)
		{
			switch (nowPage)
			{
				case 2:
				case 3:
				case 4:
					showTutorialArrow = true;
					// The arrow is placed from the fever button's position only when the related
					// manager exists. Otherwise it keeps its last position.
					if(SingletonBehaviour<SculptureManager>.Instance != null)
					{
						tutorialArrow.transform.localPosition = new Vector3(Button_Fever.destPos.x + 100, Button_Fever.destPos.y - 100);
					}
					tutorialArrow.transform.rotation = Quaternion.Euler(0, 0, 270);
					break;
			}
		}
		if (data.minorID == 4)
		{	
			switch (nowPage)
			{
				case 3:
				case 4:
					showTutorialArrow = true;
					if (SingletonBehaviour<TrainingManager>.Instance != null)
					{
						tutorialArrow.transform.localPosition = new Vector3(Button_Fever.destPos.x + 200, Button_Fever.destPos.y - 100);
					}
					tutorialArrow.transform.rotation = Quaternion.Euler(0, 0, 270);
					break;
			}
		}

		tutorialArrow.SetActive(showTutorialArrow);
	}
	#endregion

	#region 画面遷移処理
	/// <summary>
	/// シーンを終了し、次の画面に移る。
	/// </summary>
	public void MoveToNextScene()
	{
		GameObject footer = GameObject.Find("UIParent/Button").gameObject;
		GameObject nextPageButton = footer.transform.FindChild("NextSceneButton").gameObject;
		Debug.Log("CallOnClick");
		// Goes to the next scene by invoking the footer's NextSceneButton click, as if the player
		// had tapped it.
		nextPageButton.GetComponent<PageMultiFlowButton>().CallOnClick();
	}
	#endregion

	// 吹き出しを全て破壊するか否かのフラグ
	private bool isBalloonDestroyed = false;

	/// <summary>
	/// ギャラリーページ閲覧時等のために、現在入っている吹き出しを全て破壊する。
	/// プレハブを時系列生成しているのが間違いな気もするが。
	/// </summary>
	private void ClearAllBalloons()
	{
		// Runs only once per scene. Start clears the flag. Destroy removes the children at the end
		// of the frame.
		if(isBalloonDestroyed == false)
		{
			foreach (Transform child in contentObj.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			isBalloonDestroyed = true;
		}
	}

	[SerializeField]
	private ScrollRect scrollViewsScrollRect;

	/// <summary>
	/// Lets other code set the scroll movement type that CreateBalloon and ProgressPage change.
	/// </summary>
	public void SetScrollRectMovementType(ScrollRect.MovementType setType)
    {
        scrollViewsScrollRect.movementType = setType;
    }
}
