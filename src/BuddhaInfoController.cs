/*
 * Shows the statue selected in DetailViewManager.nowStatueID: its name, reading, formatted benefit
 * and explanation text, and how many wood and gold copies the player owns. Update polls that
 * shared ID every frame and refreshes when it no longer matches the last shown ID. On Android,
 * Update routes the Escape key to the close button while a popup exists.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
///仏像説明ビューの表示を制御
///</summary>
public class BuddhaInfoController : SingletonBehaviour<BuddhaInfoController> {
	
	[SerializeField] Text buddhaNameText;
	[SerializeField] Text buddhaSpellText;
	[SerializeField] Text benefitText;
	[SerializeField] Text explainText;
	[SerializeField] Text tempText;
	[SerializeField] GameObject scrollContents;
    [SerializeField] Text statueCount;
	[SerializeField] public GameObject closeButton;

	/// <summary>
	/// Last ID rendered; being static, it keeps its value across instances of this view.
	/// </summary>
	static int nowID;
	
	void Awake ()
	{
		
	}
	
	void Start ()
	{
		UpdateText ();
	}
	
	void Update ()
	{
		if (DetailViewManager.nowStatueID != nowID)
			UpdateText ();

        if (Application.platform == RuntimePlatform.Android)
        {
            if (PopupManager.isPopupCreated && Input.GetKeyUp(KeyCode.Escape))
            {
                closeButton.GetComponent<Button_PopupCloseBuddhaInformation>().Close();
            }
        }
	}
	public void UpdateText ()
	{
		BuddhaData buddhaData = SingletonBehaviour<BuddhaDataManager>.Instance.GetData (DetailViewManager.nowStatueID);
		
		buddhaNameText.text = buddhaData.name;
		
		buddhaSpellText.text  = buddhaData.spelling;
		
		benefitText.text = CommonUtil.TextForming(buddhaData.benefit, tempText, true);
		
		explainText.text = CommonUtil.TextForming(buddhaData.explain, tempText, true);

        int count = UserData.WoodBuddhaQuantity[DetailViewManager.nowStatueID] + UserData.GoldBuddhaQuantity[DetailViewManager.nowStatueID];
        statueCount.text = count.ToString() + "体";

		nowID = DetailViewManager.nowStatueID;

		scrollContents.transform.localPosition = new Vector3 (
			scrollContents.transform.localPosition.x,
            0,
			0);
        
        // Marks the statue as read and saves the flags only when an object named UI_DetailView
        // exists, so showing this view elsewhere leaves the unread flag set.
        if(!UserData.isBuddhaInformationShowed[nowID])
        {
            if(GameObject.Find("UI_DetailView") != null)
            {
                UserData.isBuddhaInformationShowed[nowID] = true;
                SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaInformationShowed(UserData.isBuddhaInformationShowed);
            }
        }
	}

}
