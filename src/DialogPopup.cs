/*
 * Shows one reusable dialog. ShowDialog first hides every button group and resets the background,
 * then turns on the art and buttons chosen by the function kind and button kind, and finally fills
 * in the title and detail text. The function kind is also kept in a static field until the next
 * call. While the close button is shown, Update passes it to CommonUtil.CheckEscapeKey each frame.
 */
using UnityEngine;
using UnityEngine.UI ;

/// <summary>
/// ダイアログポップアップ.
/// </summary>
public class DialogPopup : SingletonBehaviour <DialogPopup>
{
	/// <summary>
	/// 閉じるボタン.
	/// </summary>
	[SerializeField] public GameObject closeButton;

	// ポップアップに渡された文字列
	[SerializeField] private Text titleTextObj;
	[SerializeField] private Text detailTextObj;

	[SerializeField] private GameObject yesButtonObject;
	[SerializeField] private GameObject noButtonObject;
	[SerializeField] private GameObject okButtonObject;
	[SerializeField] private GameObject playButtonObject;
	[SerializeField] private GameObject reviewButtonParentObject;
	[SerializeField] private GameObject staffRollReviewButtonParentObject;
	[SerializeField] private GameObject normalBuddhaObject;
	[SerializeField] private GameObject endingBuddhaObject;

	[SerializeField] private GameObject staffRollGirlObject;

	[SerializeField] private Image backgroundImage;
	[SerializeField] private Sprite[] backgroundImageSorces;

	[SerializeField] private GameObject[] shareButtons;

	/// <summary>
	/// Selects which button group ShowDialog turns on; StaffRollReview also replaces the buddha art
	/// with the staff roll girl.
	/// </summary>
	public enum DialogButtonKind
	{
		Confirm = 0 ,
		OK = 1 ,
		Play = 2 ,
		Review = 3 ,
		Share = 4 ,
		StaffRollReview = 5,
	}

	/// <summary>
	/// Within ShowDialog only SelectEnding changes what is shown, switching to the ending art and
	/// the second background sprite.
	/// </summary>
	public enum DialogFunctionKind
	{
		Default = 0 ,
		Memory = 1 ,
		SelectEnding = 2,
		Review = 3,
		Share = 4,
		StaffRollReview = 5,
	}

	/// <summary>
	/// Static, so it holds the last ShowDialog call's function kind for any instance and stays set
	/// until the next call.
	/// </summary>
	public static DialogFunctionKind nowDialogFunctionKind;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if (closeButton.activeSelf) {
			CommonUtil.CheckEscapeKey (closeButton);
		}
	}
	

	public void ApplyVolumeChange()
	{
	}

	/// <summary>
	/// ポップアップを表示する.
	/// </summary>
	/// <param name="buttonKind">ボタン種類.</param>
	/// <param name="functionKind">機能の種類.</param>
	/// <param name="detailText">詳細テキスト.</param>
	/// <param name="titleText">題名テキスト.</param>
	/// <param name="useCloseButton">閉じるボタンを使うか.</param>
	/// <param name="useTextForming">TextForming関数使用.</param>
	public void ShowDialog(DialogButtonKind buttonKind , DialogFunctionKind functionKind ,string detailText = "", string titleText = "" , bool useCloseButton = false , bool useTextForming = true)
	{
		// 機能の種類を切り替える
		nowDialogFunctionKind = functionKind;

		// ボタンを一旦全て非表示にしておく
		yesButtonObject.SetActive(false);
		noButtonObject.SetActive(false);
		okButtonObject.SetActive(false);
		playButtonObject.SetActive(false);
		reviewButtonParentObject.SetActive (false);
		staffRollReviewButtonParentObject.SetActive (false);
		closeButton.SetActive(useCloseButton);
		// Resetting to sprite 0 on every call keeps an earlier ending dialog's sprite from
		// carrying over; SelectEnding needs the array to have at least two entries.
		backgroundImage.sprite = backgroundImageSorces [0];

		foreach(GameObject shareButton in shareButtons)
		{
			shareButton.SetActive(false);
		}

		// ダイアログタイプによるオブジェクトの表示非表示
		if(functionKind == DialogFunctionKind.SelectEnding)
		{
			normalBuddhaObject.SetActive (false);
			endingBuddhaObject.SetActive (true);
			staffRollGirlObject.SetActive (false);
			backgroundImage.sprite = backgroundImageSorces [1];
		}
		else
		{
			normalBuddhaObject.SetActive (true);
			endingBuddhaObject.SetActive (false);
			staffRollGirlObject.SetActive (false);
		}
			
		// Review dialogs place the buddha higher, at (314, -204), than other kinds at (322, -432);
		// both paths reset the rotation.
		if (buttonKind == DialogButtonKind.Review) 
		{
			normalBuddhaObject.transform.localPosition = new Vector3 (314, -204, 0);
			normalBuddhaObject.transform.localRotation = new Quaternion();
		}
		else
		{
			normalBuddhaObject.transform.localPosition = new Vector3 (322, -432, 0);
			normalBuddhaObject.transform.localRotation = new Quaternion();
			normalBuddhaObject.transform.Rotate (0, 0, 0);
		}

		// Staffrollのとき特別のものを使う
		if (buttonKind == DialogButtonKind.StaffRollReview) {
			normalBuddhaObject.SetActive (false);
			endingBuddhaObject.SetActive (false);
			staffRollGirlObject.SetActive (true);
		}



		switch (buttonKind) {
		// OKとキャンセルボタン表示
		case DialogButtonKind.Confirm:
			yesButtonObject.SetActive(true);
			noButtonObject.SetActive(true);
			break;
		// OKボタン
		case DialogButtonKind.OK:
			okButtonObject.SetActive(true);
			break;
		// プレイボタン
		case DialogButtonKind.Play:
			playButtonObject.SetActive(true);
			break;
		// レビューのポップアップ
		case DialogButtonKind.Review:
			reviewButtonParentObject.SetActive (true);
			break;
		// シェアのポップアップ
		case DialogButtonKind.Share:
			foreach(GameObject shareButton in shareButtons)
			{
				shareButton.SetActive(true);
			}
			break;
		// エンドロールレビューのポップアップ
		case DialogButtonKind.StaffRollReview:
			staffRollReviewButtonParentObject.SetActive (true);
			break;
		}


		// With forming off, the strings are shown exactly as passed, with no wrapping or line
		// limit.
		if (useTextForming == true) {
			// １行を指定の文字数を超えた場合は折り返すようにして3行目までを表示
			titleTextObj.text = CommonUtil.TextForming (titleText, titleTextObj, true);
			detailTextObj.text = CommonUtil.TextForming (detailText, detailTextObj, true);
		} else {
			titleTextObj.text = titleText;
			detailTextObj.text = detailText;
		}




	}
}
