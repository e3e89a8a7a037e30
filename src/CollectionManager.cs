/*
 * Drives the statue collection shelf. Start caches each shelf button's position, then
 * ApplyMaterial dresses every slot: a gold sprite if any gold copy is owned, else a wood sprite,
 * else a darkened, disabled wood sprite, and owned slots also get a light from AddLight. Arriving
 * straight after making a statue hides that statue's slot, shows its detail sprite in the in-shelf
 * view, hides common buttons and the footer ad, and clears the one-shot flags. Otherwise the
 * normal shelf, ads and New marks appear. Update enables the completion button a few seconds after
 * the completion sound starts.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Manage buddha Collection
/// this class includes control button
/// </summary>
public class CollectionManager : SingletonBehaviour<CollectionManager>
{
	public const string COLLECTION_STATUE_PATH = "Sprite/Collection/Statue/";
	public const string LIGHT_PATH = "CollectionLight";

	/// <summary>
	/// Used for RGB, and in Start also for alpha, so a slot becomes black, or fully transparent
	/// when alpha is 0 too.
	/// </summary>
	const float DISABLE_COLOR = 0f;

	[SerializeField] GameObject[] buttons;
	/// <summary>
	/// One light per slot; slots that never got a light stay null, which ApplyNewIconActive uses to
	/// skip New marks.
	/// </summary>
	GameObject[] collectionLights;

	[SerializeField] Material lightMaterial;

	[SerializeField] public GameObject BigBackButtonObj;
	[SerializeField] GameObject inShelfObj;
	[SerializeField] Image getNewBuddhaImage;

	[SerializeField] Text debugText;
	[SerializeField] GameObject debugTextObj;

	[SerializeField] GameObject[] commonButtons;

	[SerializeField] Sprite[] statueSprites;
	[SerializeField] Sprite lightSprite;

	/// <summary>
	/// Per-slot vertical offset added to the button's cached position and subtracted for its light,
	/// so the light sits back at the cached height.
	/// </summary>
	[SerializeField] int[] shelfsBuddhaHeightAdjust;
	/// <summary>
	/// Cached in Start before ApplyMaterial, so repeated ApplyMaterial calls start from the
	/// original positions instead of stacking offsets.
	/// </summary>
	Vector2[] defaultPosition;

	[SerializeField] GameObject buddhacompleteObject;

	//Notice Icons
	[SerializeField] GameObject[] noticeObjects;
	/// <summary>
	/// Parallel to buttons; each New mark is created once per slot as a child of that slot's light.
	/// </summary>
	GameObject[] newMarkObjects;

	bool isCompleteSEPlaying;
	bool isCompleteSEPlayEnd;
	
	const int COMPLETE_SE_TIME = 4;
	float completeSeTimeCount;
	
	void Awake ()
	{
		// Sized in Awake because OnEnable, which runs before Start, already indexes both arrays.
		newMarkObjects = new GameObject[buttons.Length];
		collectionLights = new GameObject[buttons.Length];
	}

	void Start ()
	{
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Collection);
		
		ApplyNoticeIconActive();
		
		// The BGM is stopped only if a different track is playing, and the theme coroutine then
		// starts either way; after making a statue, neither happens.
		if (!SculptureManager.isImmediatelyAfterBuddhaMade)
		{
			if(Dortefen.PageFlow.SoundManager.Instance.GetPlayingBGMID() != Dortefen.PageFlow.SoundManager.Instance.ConvertStringBgmIdToInt("bg_butukoreteme"))
			{
				Dortefen.PageFlow.SoundManager.Instance.StopBGM();
			}
			StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBgButukoreTheme());
		}

		defaultPosition = new Vector2[buttons.Length];
		int count = 0;
		foreach(GameObject button in buttons)
		{
			defaultPosition[count++] = new Vector2(button.transform.localPosition.x, button.transform.localPosition.y);
		}

		ApplyMaterial();

		if (!SculptureManager.isImmediatelyAfterBuddhaMade)
		{
			ApplyNewIconActive();
		}

		if (SculptureManager.isImmediatelyAfterBuddhaMade)
		{
			// For ending IDs 3 or 4, lastGetStatueID is forced to 18 or 19 with material 0 before
			// the lines below read it.
			if (UserData.nowEndingID == 3 || UserData.nowEndingID == 4)
			{
				ForTrueEndingProcess();
			}

			// All channels at zero hide the new statue's slot while its sprite shows in the
			// in-shelf view.
			buttons[UserData.lastGetStatueID].GetComponent<Image>().color = new Color(DISABLE_COLOR, DISABLE_COLOR, DISABLE_COLOR, DISABLE_COLOR);

			getNewBuddhaImage.sprite = SingletonBehaviour<BuddhaDataManager>.Instance.GetDetailStatueSpriteFromImageName(SingletonBehaviour<BuddhaDataManager>.Instance.GetData(UserData.lastGetStatueID).imageName + DetailViewManager.materialName[UserData.lastGetStatueMaterialID]);
			
			BigBackButtonObj.SetActive(true);
			inShelfObj.SetActive(true);
			foreach(GameObject obj in commonButtons)
				obj.SetActive(false);
				
			Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Footer);

			SculptureManager.isBreatheLifeEffectAppear = false;
			SculptureManager.isImmediatelyAfterBuddhaMade = false;
		}
		else
		{
			BigBackButtonObj.SetActive(false);
			inShelfObj.SetActive(false);
			foreach(GameObject obj in commonButtons)
				obj.SetActive(true);

			Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
			Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Interstitial);
		}
	}

	void Update()
	{
		// The timer advances only while the completion object is active; on the first frame past
		// COMPLETE_SE_TIME (for example at 4.02 seconds), the button is enabled and both flags
		// reset.
		if (buddhacompleteObject.activeSelf)
		{
			if (isCompleteSEPlaying)
			{
				completeSeTimeCount += Time.deltaTime;
				if (completeSeTimeCount > COMPLETE_SE_TIME)
					isCompleteSEPlayEnd = true;
			}
			
			if (isCompleteSEPlayEnd)
			{
				buddhacompleteObject.GetComponent<Button>().enabled = true;
				isCompleteSEPlaying = false;
				isCompleteSEPlayEnd = false;
			}
		}
	}

	void OnEnable ()
	{
        if (!SculptureManager.isImmediatelyAfterBuddhaMade)
        {
			ApplyNoticeIconActive();
			ApplyNewIconActive();
        }
	}

	public void ApplyMaterial ()
	{
		// Covers IDs 0 to BUDDHA_ID_MAX - 1, so buttons, shelfsBuddhaHeightAdjust and
		// defaultPosition need at least that many entries.
		for (int j = 0; j < BuddhaData.BUDDHA_ID_MAX; j++)
		{
			int heightAdjust = 0;
			heightAdjust = shelfsBuddhaHeightAdjust [j];
			
			buttons [j].SetActive (true);
			
			buttons [j].transform.localPosition = new Vector2 (defaultPosition [j].x, 
                                                               defaultPosition [j].y + heightAdjust);
			//Color
			buttons [j].GetComponent<Image>().color = new Color (1,1,1,1);//Enableにしておく
			buttons [j].GetComponent<Button>().enabled = true;
			
			if (UserData.GoldBuddhaQuantity [j] > 0)
			{
				buttons [j].GetComponent<Image>().sprite = GetSpriteFromImageName ("StatueOnShelf" + SingletonBehaviour<BuddhaDataManager>.Instance.GetData(j).imageName + DetailViewManager.materialName [1]);
				
				AddLight (j, true);
			}
			else if (UserData.WoodBuddhaQuantity [j] > 0)
			{
                buttons [j].GetComponent<Image>().sprite = GetSpriteFromImageName("StatueOnShelf" + SingletonBehaviour<BuddhaDataManager>.Instance.GetData(j).imageName + DetailViewManager.materialName[0]);
				
				AddLight (j, true);
			}
			else
			{
				buttons [j].GetComponent<Image>().sprite = GetSpriteFromImageName ("StatueOnShelf" + SingletonBehaviour<BuddhaDataManager>.Instance.GetData(j).imageName + DetailViewManager.materialName [0]);
				buttons [j].GetComponent<Image>().color = new Color (DISABLE_COLOR, DISABLE_COLOR, DISABLE_COLOR, 1.0f);
				buttons [j].GetComponent<Button>().enabled = false;
			}
		}
	}

	///<summary>
	///棚から光をだす
	///</summary>
	public void AddLight (int id, bool ignoreEnable = true ,bool isCalledFromInShelfController = false)
	{
		// With ignoreEnable set, the statue just made gets no light during the post-make pass;
		// passing false adds the light regardless.
		if (ignoreEnable)
		{
			if (SculptureManager.isImmediatelyAfterBuddhaMade)
			{
				if (id == UserData.lastGetStatueID)
				{
					return;
				}
			}
		}
		
		collectionLights[id] = new GameObject(LIGHT_PATH);
		collectionLights[id].AddComponent<Image>();

		collectionLights[id].GetComponent<Image>().sprite = lightSprite;

        collectionLights[id].GetComponent<Image>().rectTransform.sizeDelta = new Vector2(133, 130);

		collectionLights[id].transform.SetParent(buttons[id].transform);

		collectionLights[id].transform.localPosition = new Vector3(0f, -shelfsBuddhaHeightAdjust[id], 0f);

        collectionLights[id].transform.localScale = new Vector3(1f, 1f, 1f);

        collectionLights[id].GetComponent<Image>().material = lightMaterial;

		// Moves the light under inShelfObj after placing it relative to the button; SetParent
		// keeps its world position by default.
		if(isCalledFromInShelfController)
			collectionLights[id].transform.SetParent(inShelfObj.transform);

		// Getting the first wood copy of statue 19 shows the completion object, stops the BGM,
		// plays the PlayJgSoukai sound and starts the timer that Update uses to enable its button.
		if(id == 19 && UserData.WoodBuddhaQuantity[19] == 1)
		{
			buddhacompleteObject.SetActive(true);
			
			Dortefen.PageFlow.SoundManager.Instance.StopBGM();

            SingletonBehaviour<SoundPlayManager>.Instance.PlayJgSoukai();
			
			isCompleteSEPlaying = true;
			completeSeTimeCount = 0f;
			isCompleteSEPlayEnd = false;
		}
	}
	
	void ForTrueEndingProcess()
	{
		BigBackButtonObj.SetActive(true);
		inShelfObj.SetActive(true);
		foreach (GameObject obj in commonButtons)
			obj.SetActive(false);
		if (!UserData.isSpecialBuddhaGetRouteShowed)
			UserData.lastGetStatueID = 18;
		else
			UserData.lastGetStatueID = 19;
			
		UserData.lastGetStatueMaterialID = 0;
	}

	/// <summary>
	/// Linear search by exact sprite name; returns null when no sprite matches.
	/// </summary>
	Sprite GetSpriteFromImageName (string srcString)
	{
        for (int i = 0; i < statueSprites.Length; i ++)
		{
			if (srcString == statueSprites[i].name)
				return statueSprites[i];
		}
		
		return null;
	}
	
	public void ApplyNoticeIconActive()
	{
		// Index 0 signals any owned but unread statue. Index 1 shows at the default virtue cap, or
		// when a share reward is available and the cap is still below its limit.
		noticeObjects[0].SetActive(false);
		noticeObjects[1].SetActive(false);
		
		for(int i=0; i<BuddhaData.BUDDHA_ID_MAX; i++)
		{
			if(UserData.WoodBuddhaQuantity[i] > 0 && UserData.isBuddhaInformationShowed[i] == false)
			{
				noticeObjects[0].SetActive(true);
			}
		}
		
		if(UserData.virtueCreateMax == TrainingManager.VIRTUE_CREATE_MAX_DEFAULT || (SingletonBehaviour<TimeManager>.Instance.IsShareRewardAvailable() && UserData.virtueCreateMax < TrainingManager.VIRTUE_CREATE_MAX_LIMIT))
		{
			noticeObjects[1].SetActive(true);
		}
	}
    
	public void ApplyNewIconActive()
	{
		for(int i=0; i<BuddhaData.BUDDHA_ID_MAX; i++)
		{
			// The New prefab is loaded on every pass but instantiated only for unread owned slots
			// that have a light and no mark yet; read slots have their mark hidden.
			if (UserData.WoodBuddhaQuantity[i] > 0 && UserData.isBuddhaInformationShowed[i] == false)
			{
				GameObject newMarkPrefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Collection/New", false);
                if (newMarkObjects[i] == null && collectionLights[i] != null)
                {
                    newMarkObjects[i] = Dortefen.PageFlow.InstantiateManager.Instantiate(collectionLights[i], newMarkPrefab);
                    newMarkObjects[i].transform.localPosition = new Vector3(35, 40, 0);
                }
			}
			else
			{
				if(newMarkObjects[i] != null)
					newMarkObjects[i].SetActive(false);
			}
		}
	}
	
}
