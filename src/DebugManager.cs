using UnityEngine;

using Dortefen.DebugConsole;

/// <summary>
/// デバッグ用クラス.
/// </summary>
public class DebugManager : SingletonBehaviour <DebugManager>
{

	/// <summary>
	/// DebugCanvasのオン/オフ
	/// </summary>
	[SerializeField] private bool debugMode;

	/// <summary>
	/// 広告を表示するかどうか.
	/// </summary>
	[SerializeField] private bool adVisibleMode;

	/// <summary>
	/// 公式モードのデバッグ.
	/// </summary>
	[SerializeField] private bool carrierOfficialMode;

	/// <summary>
	/// オープニングをスキップするデバッグ.
	/// </summary>
    [SerializeField] private bool skipOpening;

	/// <summary>
	/// 審査モードのデバッグ.
	/// </summary>
	[SerializeField] private bool reviewMode;

	/// <summary>
	/// スキップモードのデバッグ.
	/// </summary>
	[SerializeField] private bool skipAvailable;

	/// <summary>
	/// 実績解除モードのデバッグ.
	/// </summary>
	public bool achieveReleaseMode;

	/// <summary>
	///  セーブを無効にするモード
	/// </summary>
	[SerializeField] private bool isNotSaveMode;

	/// <summary>
	/// デバッグコンソールのオブジェクト参照
	/// </summary>
	public ConsoleWindow debugConsole;

	/// <summary>
	/// デバグボタンViewモード.
	/// </summary>
	private bool isDebugVisibleMode = false;


	/// <summary>
	/// Inspector selector, limited to the range 0 to 3.
	/// </summary>
	[SerializeField][Range(0,3)] public int selectedAmazonAd;
	[SerializeField][Range(0,3)] public int selectedNendAd;

	[SerializeField] public AdType selectedAdfuriBannerAd;

	/// <summary>
	/// The numeric values are fixed, because serialized Inspector fields store the number.
	/// </summary>
	public enum AdType
	{
		None = 0,
		Dummy = 1,
		TestID = 2,
		ProductID = 3,
		NendBanner = 2,
		NendMovie = 3,
	}

	/// <summary>
	/// selectedAmazonAdの値. AppIdのAmazon側2つと同じ値にして、AdManagerとAmazonAdManagerが互いを呼び続けないようにする.
	/// </summary>
	public static class AmazonAdType
	{
		public const int OnlyInter = 2;
		public const int SoundvideoAndOnlyInter = 3;
	}

	public enum AppId
	{
		NONE = 0,
		VELVITRO_CASUAL = 1,
		VELVITRO_CASUAL_BUDDHA = 2,
		DORTEFEN_BUDDHA = 3,
	}

	/// <summary>
	/// デバックを表示するかどうか.
	/// </summary>
	public bool isDebugInfoVisible = false; 
	/// <summary>
	/// Built in Awake, so OnGUI depends on Awake having run first.
	/// </summary>
	private GUIStyle style;

	/// <summary>
	/// デバック用情報.Inspectorでアクセスしない
	/// </summary>
	[HideInInspector] public string debugOnGUIText = "debugOnGUIText";
	/// <summary>
	/// Overlay lines 2 to 5, drawn one per 20px row in OnGUI. Line 2 is overwritten in Awake.
	/// </summary>
	[HideInInspector] public string debugOnGUIText2 = "debugOnGUIText2";
	[HideInInspector] public string debugOnGUIText3 = "debugOnGUIText3";
	[HideInInspector] public string debugOnGUIText4 = "debugOnGUIText4";
	[HideInInspector] public string debugOnGUIText5 = "debugOnGUIText5";

	/// <summary>
	/// デバッグ用.
	/// </summary>
	[SerializeField] public bool isNotificationFastMode = false;

	/// <summary>
	/// デバッグ用.
	/// </summary>
	[SerializeField] public bool isCannotClear = false;

	// ゲーム部の修行のクリア判定を無視する

	/// <summary>
	/// デバッグモードか
	/// </summary>
	public bool IsDebugMode()
	{
		return debugMode;
	}

	/// <summary>
	/// 公式モードか
	/// </summary>
	public bool IsOfficialMode()
	{
		return carrierOfficialMode;
	}

	/// <summary>
	/// オープニングスキップか
	/// </summary>
	public bool IsSkipOpening()
	{
		return skipOpening;
	}

	/// <summary>
	/// 広告モードか.
	/// </summary>
	public bool IsAdVisibleMode()
	{
		return adVisibleMode;
	}


	/// <summary>
	/// 審査モードか
	/// </summary>
	public bool IsReviewMode()
	{
		return reviewMode;
	}

	/// <summary>
	/// スキップで一部の処理をスキップするモードか
	/// </summary>
	public bool IsSkipAvailable()
	{
		return skipAvailable;
	}

	/// <summary>
	/// セーブなし
	/// </summary>
	public bool IsNotSaveMode()
	{
		return isNotSaveMode;
	}

	/// <summary>
	/// セーブなしをセット.
	/// </summary>
	public void SetIsNotSaveMode(bool value)
	{
		isNotSaveMode = value;
	}



	/// <summary>
	/// デバッグビジブルモードか.
	/// リリースに影響を及ぼすデバッグ機能の表示.
	/// </summary>
	public bool IsDebugVisibleMode()
	{
		return isDebugVisibleMode;
	}

	/// <summary>
	/// デバグ表示モードをオン.
	/// </summary>
	public void ChangeDebugVisibleMode()
	{
		Debug.Log ("isDebugVisibleMode:"+isDebugVisibleMode);
		// Flips the flag. The debug buttons are then shown or hidden to match, so the flag and the
		// buttons stay in step.
		isDebugVisibleMode = isDebugVisibleMode ? false : true;
		Debug.Log ("isDebugVisibleMode:"+isDebugVisibleMode);

		if (isDebugVisibleMode) {
			// Every entry in StatusPopup's array must be non-null, or SetActive throws here.
			foreach(GameObject debugButtonObj in SingletonBehaviour <StatusPopup>.Instance.debugButtonObjectArray){
				debugButtonObj.SetActive (true);
			}
		} else {
			foreach(GameObject debugButtonObj in SingletonBehaviour <StatusPopup>.Instance.debugButtonObjectArray){
				debugButtonObj.SetActive (false);
			}
		}

	}


	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The console is enabled only when debug mode is ticked in the Inspector. It is looked up
		// as the child "DebugConsole" under an object named "Manager".
		if (IsDebugMode ()) {
			// デバッグコンソール起動
			if ((GameObject.Find ("Manager").transform.Find ("DebugConsole")) != null) {
				GameObject.Find ("Manager").transform.Find ("DebugConsole").gameObject.SetActive (true);
			}


			// ログトラッキングを有効にします
			if (debugConsole != null) {
				// Log tracking is skipped when no console is assigned.
				debugConsole.EnableLogTracking();
			}
		}

		// 画面上部に表示するデバック情報初期化
		debugOnGUIText2 = "動画広告読み込み開始待ち" ;

		// スタイルの生成
		style = new GUIStyle();

		// スタイルのフォントウェイトを設定
		style.fontStyle = FontStyle.Bold;
		// スタイルのフォントサイズを設定
		style.fontSize = 20 ;
		// スタイルの初期カラーを生成
		style.normal = new GUIStyleState();
		// スタイルのカラーを設定
		style.normal.textColor = Color.white;

	}

	void Update()
	{
	}



	/// <summary>
	/// デバッグ情報表示.
	/// </summary>
	void OnGUI()
	{

		if(isDebugInfoVisible){
			//表示エリアの横幅を取得
			int screenWidth = Screen.width;

			// 表示するデバック情報の行数
			int gyosu = 5;

			// ゲームオブジェクト名を描画
			int width = screenWidth;
			int height = 20 ;
			// The box is one row taller than the text lines. With 5 lines of 20px each, the height
			// is 20 × 6 = 120px.
			int size = height * (gyosu +1 );
			GUI.Box(new Rect(0,height*0,width,size), string.Empty);

			// When both are available, the first row shows their state instead of debugOnGUIText.
			if (SingletonBehaviour <TimeManager>.Instance.IsAdMovieAvailable () && SingletonBehaviour <TimeManager>.Instance.IsOracleAvailable ()) {
				GUI.Label (new Rect(0, height*0, width, height), "IsAdMovieAvailable:" + SingletonBehaviour <TimeManager>.Instance.IsAdMovieAvailable () + ", IsOracleAvailable:" + SingletonBehaviour <TimeManager>.Instance.IsOracleAvailable (), style);
			} else {
				GUI.Label (new Rect(0, height*0, width, height), debugOnGUIText, style);
			}
			GUI.Label (new Rect(0, height*1, width, height), debugOnGUIText2, style);
			GUI.Label (new Rect(0, height*2, width, height), debugOnGUIText3, style);
			GUI.Label (new Rect(0, height*3, width, height), debugOnGUIText4, style);
			GUI.Label (new Rect(0, height*4, width, height), debugOnGUIText5, style);
		}

		if (isNotSaveMode) {
			// The shared style is put back after this label, so the info lines keep theirs.
			style.alignment = TextAnchor.UpperRight;
			style.normal.textColor = Color.red;
			GUI.Label (new Rect(0, 0, Screen.width, 100), "セーブ無効モードです。", style);
			style.alignment = TextAnchor.UpperLeft;
			style.normal.textColor = Color.white;
		}
	}

	/// <summary>
	///  デバッグ用コンソールを表示する
	/// </summary>
	public void ShowDebugConsole()
	{
		// Requires debugConsole to be assigned. There is no null check here.
		debugConsole.Show ();
	}

	/// <summary>
	///  デバッグ用コンソールを非表示にする
	/// </summary>
	public void HideDebugConsole()
	{
		debugConsole.Hide ();
	}

	/// <summary>
	/// 文字列をUnityコンソール出力（色つき）.
	/// </summary>
	public static void DebugLogWithColor(string str , string color = "#ff0000ff")
	{
		// Unity's console renders color rich-text tags. The default color is opaque red.
		Debug.Log ("<color=" + color + ">" + str + "</color>");
	}
}
