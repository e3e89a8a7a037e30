/*
 * Shows the detail screen for the statue in the static nowStatueID. Start reports the screen to
 * analytics, sets the name sprite, shows or hides the name from the saved flag, and then applies
 * the statue sprite and the background from UserData. The name, material and background toggles
 * each change one UserData value, save it through SaveDataManager and redraw only the image it
 * affects. HideButtons and ShowButtons switch the whole button set, and isButtonsActive records
 * which of the two ran last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仏像詳細画面(UI_DetailView)の表示を制御
/// </summary>
public class DetailViewManager : SingletonBehaviour<DetailViewManager>
{
	private const string BACKGROUND_PATH = "Sprite/DetailView/Background/";
	/// <summary>
	/// Background files are named by index 0 to 2 under BACKGROUND_PATH, and ChangeBackgroundImage
	/// wraps around modulo this count.
	/// </summary>
	private const int BACKGROUND_NUM = 3;

	/// <summary>
	/// 表示中の仏像ID
	/// </summary>
	public static int nowStatueID = 0;

	/// <summary>
	/// 画像名の素材部分. 0:木, 1:金
	/// </summary>
	public static string[] materialName = { "wood", "gold" };

	[SerializeField] Image statueImage;
	[SerializeField] Image nameImage;
	[SerializeField] GameObject nameObject;
	[SerializeField] Image backgroundImage;
	[SerializeField] GameObject[] buttons;

	[HideInInspector] public bool isButtonsActive = true;

	void Start ()
	{
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.DetailView);
		// If imageName were "01_", the name sprite would be "GetNewBuddha_name01" (last character
		// dropped) and ApplyStatue would look up "01_wood" or "01_gold", which matches how
		// MainScene names these sprites.
		string imageName = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(nowStatueID).imageName;
		// 名前画像は画像名の末尾1文字を除いたもの(Button_Nyukonと同じ)
		nameImage.sprite = SingletonBehaviour<BuddhaDataManager>.Instance.GetBuddhaNameSpriteFromImageName("GetNewBuddha_name" + imageName.Remove(imageName.Length - 1, 1));
		// Hidden here if the player turned names off, even on a fresh screen.
		nameObject.SetActive(UserData.isBuddhaNameVisible);
		ApplyStatue();
		ApplyBackground();
	}

	public void HideButtons (bool hideName = false)
	{
		isButtonsActive = false;
		foreach (GameObject obj in buttons)
		{
			obj.SetActive(false);
		}
		if (hideName)
		{
			nameObject.SetActive(false);
		}
	}

	public void ShowButtons ()
	{
		isButtonsActive = true;
		foreach (GameObject obj in buttons)
		{
			obj.SetActive(true);
		}
		// The name comes back only if the saved flag allows it, so HideButtons(true) followed by
		// ShowButtons never overrides the player's choice.
		nameObject.SetActive(UserData.isBuddhaNameVisible);
	}

	/// <summary>
	/// 名前の表示/非表示を切り替える
	/// </summary>
	public void ShowName ()
	{
		UserData.isBuddhaNameVisible = !UserData.isBuddhaNameVisible;
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaNameVisible(UserData.isBuddhaNameVisible);
		nameObject.SetActive(UserData.isBuddhaNameVisible);
	}

	/// <summary>
	/// 木と金の両方を持っているときだけ素材を切り替える
	/// </summary>
	public void ChangeMaterial ()
	{
		// Toggling needs at least one of each; with a single material owned, ApplyStatue would
		// show that one whatever the saved value is.
		if (UserData.WoodBuddhaQuantity[nowStatueID] == 0 || UserData.GoldBuddhaQuantity[nowStatueID] == 0)
		{
			return;
		}
		// 1 - x swaps 0 (wood) and 1 (gold); the whole array is saved, not only this statue's
		// entry.
		UserData.lastBuddhaMaterial[nowStatueID] = 1 - UserData.lastBuddhaMaterial[nowStatueID];
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaMaterial(UserData.lastBuddhaMaterial);
		ApplyStatue();
	}

	/// <summary>
	/// 次の背景へ
	/// </summary>
	public void ChangeBackgroundImage ()
	{
		// Cycles 0 -> 1 -> 2 -> 0, e.g. ID 2 becomes (2 + 1) % 3 = 0.
		UserData.lastCorrectionBackgroundImageID = (UserData.lastCorrectionBackgroundImageID + 1) % BACKGROUND_NUM;
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastCorrectionBackgroundImageID(UserData.lastCorrectionBackgroundImageID);
		ApplyBackground();
	}

	void ApplyStatue ()
	{
		// 持っていない素材は表示しない
		int material = UserData.lastBuddhaMaterial[nowStatueID];
		// If the chosen material is not owned, the other one is used instead; with neither owned,
		// the two checks go 0 -> 1 -> 0 and end on wood.
		if (material == 0 && UserData.WoodBuddhaQuantity[nowStatueID] == 0) material = 1;
		if (material == 1 && UserData.GoldBuddhaQuantity[nowStatueID] == 0) material = 0;
		statueImage.sprite = SingletonBehaviour<BuddhaDataManager>.Instance.GetDetailStatueSpriteFromImageName(SingletonBehaviour<BuddhaDataManager>.Instance.GetData(nowStatueID).imageName + materialName[material]);
	}

	void ApplyBackground ()
	{
		// The saved ID is the file name, e.g. ID 1 loads "Sprite/DetailView/Background/1".
		backgroundImage.sprite = Resources.Load<Sprite>(BACKGROUND_PATH + UserData.lastCorrectionBackgroundImageID);
	}
}
