/*
 * Builds a scrolling list of free-coin offers from the inspector-configured items and rewards the
 * player when an offer is completed. FreeCoinsMenu filters the items once in Awake, then lays out
 * one FreeCoinSlot per available item and re-activates every slot on each Refresh. A slot click
 * comes back through OnClick, which opens a URL or shows a video ad and remembers the pending
 * request. The reward is granted either by the ad callback or, for URL offers, when the app
 * resumes from pause. Coins are added only after the player dismisses the thank-you message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the menu; it raises OnClick with its item type and switches between enabled and
/// disabled visuals.
/// </summary>
public class FreeCoinSlot : MonoBehaviour
{
	public delegate void coinSlotClicked(FreeCoinItemType type);
	public GameObject myGameObject;
	public Image backImage;
	public RectTransform myTransform;
	public Image icon;
	public Image tikSprite;
	public SytaVel.TextLocalizer line1,line2;
	public string line2Format;

	public Color enabledColor,disabledColor;

	private Sprite enabledSprite,disabledSprite;
	private bool isEnabled;
	public event coinSlotClicked OnClick;

	private FreeCoinItemType type;

	/// <summary>
	/// Must be called before Refresh(bool) so the sprites and type used by _SetEnabled are set;
	/// line2 is given the reward as its only format argument.
	/// </summary>
	public void Activate(int reward, bool isEnabled,FreeCoinItemType type, Sprite enabled, Sprite disabled,SytaVel.Strings line1)
	{
		this.type = type;
		enabledSprite = enabled;
		disabledSprite = disabled;
		this.line1.Tag = line1;
		line2.data = new string[]{reward.ToString()};
		line2.Tag = SytaVel.Strings.AndGetCoinsInReward;

		this.isEnabled = isEnabled;
		_SetEnabled ();
		myGameObject.SetActive (true);
	
	}

	public void Click ()
	{
		if(OnClick != null)
		{
			OnClick(type);
		}
	}

	public void Refresh(bool enabled)
	{
		isEnabled = enabled;
		_SetEnabled ();
	}


	/// <summary>
	/// A disabled non-video slot shows the tick because the offer was already collected, while a
	/// disabled VideoAd slot only means no ad is ready, so it gets no tick.
	/// </summary>
	private void _SetEnabled ()
	{

		if(isEnabled)
		{
			tikSprite .enabled = false;
			icon.sprite = enabledSprite;

			backImage.color = enabledColor;
		}
		else
		{
			if(type != FreeCoinItemType.VideoAd)
			{
				tikSprite.enabled = true;
			}
			else
			{
				tikSprite.enabled = false;
			}

			icon.sprite = disabledSprite;
			backImage.color = disabledColor;
		}
	}

	
}

public class FreeCoinsMenu : MonoBehaviour 
{
	public GameObject myGameObject;
	public FreeCoinSlot sample;
	public GameObject freeCoinSlotPrefab;
  public FreeCoinItem[] items;
	public RectTransform contentTransform;
	public float space;


	private FreeCoinItem[] availableItems;
	private int addingCoins;
	private FreeCoinSlot[] slots;
	private FreeCoinItemType requestedItem;
	private bool isRequestValid;
	private System.Action closeAction;

	/// <summary>
	/// Editor helper that numbers the tags in item order, so item 0 gets enum value 268, item 1
	/// gets 269, and so on.
	/// </summary>
	[ContextMenu("set tags")]
	private void settags()
	{
		for (int i = 0;i < items.Length;i++)
		{
			items[i].Line1Tag = (SytaVel.Strings)(267+i+1);
		}
	}

	/// <summary>
	/// Two passes keep the inspector order: the first counts available items to size the array, the
	/// second copies them in.
	/// </summary>
	private void Awake ()
	{
		int availableCount = 0;
		for (int i = 0;i < items.Length;i++)
		{
			if(items[i].isAvailable)
			{
				availableCount ++;
			}
		}

		availableItems = new FreeCoinItem[availableCount];

		int j = 0;
		for (int i = 0;i < items.Length;i++)
		{
			if(items[i].isAvailable)
			{
				availableItems[j] = items[i];
				j++;
			}
		}
	}

  private void Start()
  {
    Refresh ();
  }

  private void OnEnable()
  {
    Refresh ();
  }

	/// <summary>
	/// Returns until Awake has filled availableItems, since Start and OnEnable both call this.
	/// </summary>
	public void Refresh ()
	{
		if(availableItems == null)
		{
			return;
		}

		// Slots are built only once, so click handlers are attached exactly once; with no
		// available items nothing is built and the activation loop does nothing.
		if((slots == null || slots.Length == 0) && availableItems.Length > 0)
		{
			// The sample slot in the scene is reused as slot 0, and each later slot is placed
			// below the previous one by its height plus space.
			float y = sample.myTransform.anchoredPosition.y;

			slots = new FreeCoinSlot[availableItems.Length];


			for (int i = 0;i < slots.Length;i++)
			{
				if(i == 0)
				{
					slots[i] = sample;
				}
				else
				{
					slots[i] = GameObject.Instantiate(freeCoinSlotPrefab).GetComponent<FreeCoinSlot>();
					slots[i].myTransform.SetParent(slots[0].myTransform.parent);
          slots[i].myTransform.localScale = Vector3.one;
          Vector2 pos = slots[i].myTransform.anchoredPosition;
          pos.y = y;
          slots[i].myTransform.anchoredPosition = pos;
					slots[i].myTransform.localPosition = new Vector3(slots[i].myTransform.localPosition.x,slots[i].myTransform.localPosition.y,0);

					// Stretches the copy to the parent's full width with top anchors, matching a
					// row in a vertical list.
					slots[i].myTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left,0,0);
					slots[i].myTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right,0,0);
					slots[i].myTransform.anchorMin = new Vector2(0,1);
					slots[i].myTransform.anchorMax = new Vector2(1,1);
				}
        y -= slots[i].myTransform.rect.height + space;
				slots[i].name = "Free Coin Slot " + i;
				slots[i].OnClick += new FreeCoinSlot.coinSlotClicked(FreeCoinsMenu_OnClick);
			}

			// With height 100, space 10 and 3 slots the content height is 110 × 3 + 20 = 350.
			contentTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,(slots[0].myTransform.rect.height + space) * slots.Length + space*2);
		}

		for (int i = 0;i < availableItems.Length;i++)
		{
			slots[i].Activate(availableItems[i].rewardCoins,IsFreeCoinAvailable(availableItems[i].type),availableItems[i].type,availableItems[i].icon,availableItems[i].deactiveIcon,availableItems[i].Line1Tag);
		}
	}

	/// <summary>
	/// URL offers keep isRequestValid set so returning to the app grants the reward; offers that
	/// clear it give nothing on resume.
	/// </summary>
	void FreeCoinsMenu_OnClick (FreeCoinItemType type)
	{
		isRequestValid = true;
		requestedItem = type;

		switch (type)
		{
		case FreeCoinItemType.ShareInstagram:
			isRequestValid = false;
			break;
		case FreeCoinItemType.FollowInstagram:
      Application.OpenURL (GeneralSettings.Instance.instagramUrl);
			break;
		case FreeCoinItemType.LikeFacebook:
			Debug.Log("facebook not implemented");
			isRequestValid = false;
			break;
		case FreeCoinItemType.VisitOurGames:
			Application.OpenURL(GeneralSettings.Instance.visitOurGamesUrl);
			break;
		case FreeCoinItemType.VideoAd:
			// The video reward comes only through _VideoAdComplete, not through the pause handler.
			TapsellHelper.Instance.ShowAd(_VideoAdComplete);
			break;
		case FreeCoinItemType.VoteUs:
			isRequestValid = false;
			break;
		case FreeCoinItemType.UpdateTheGame:
			Application.OpenURL(GeneralSettings.Instance.storeUrl);
			break;
    case FreeCoinItemType.JoinTelegram:
      Application.OpenURL(GeneralSettings.Instance.telegramUrl);
			break;
		}
	}

	void _VideoAdComplete (AdShowResult result)
	{
    if (result == AdShowResult.Completed || result == AdShowResult.Installed)
    {
      SuccessfullyDone(FreeCoinItemType.VideoAd);
    }
	}

  /// <summary>
  /// Handles the application pause event.
  /// checks if clicked do start items to be donw then not paused automatically complete
  /// </summary>
  /// <param name="paused">If set to <c>true</c> paused.</param>
  void OnApplicationPause (bool paused)
  {
		// On resume a pending URL request counts as done; the flag is cleared first so a later
		// resume cannot reward it again.
		if(paused == false)
		{
			if(isRequestValid)
			{
				isRequestValid = false;
        if(requestedItem != FreeCoinItemType.VideoAd && requestedItem != FreeCoinItemType.UpdateTheGame)
				{
					SuccessfullyDone(requestedItem);
				}
			}
		}
  }

	/// <summary>
	/// automatically called after finishing reqeusted item
	/// </summary>
	/// <param name="item">Item.</param>
	public void SuccessfullyDone(FreeCoinItemType item)
	{
		// VideoAd skips the availability check, so a finished ad is rewarded even if no further ad
		// is loaded.
		if(item == FreeCoinItemType.VideoAd || IsFreeCoinAvailable(item))
		{

			for (int i = 0;i < availableItems.Length;i++)
			{
				if (availableItems[i].type == item)
				{
					addingCoins = availableItems[i].rewardCoins;
					break;
				}
			}

			FreeCoinCollected(item);
			Refresh();
			// Coins are added only from the message box callback, using the addingCoins value
			// stored just above.
			Common.Instance.messageBox.ShowMessage(SytaVel.Localization.GetText(SytaVel.Strings.ThankYouReward),_GiveCoins);
		}
		else
		{
			Common.Instance.messageBox.ShowMessage(SytaVel.Localization.GetText(SytaVel.Strings.AlreadyGetPaid),null);

		}
		Refresh();
	}

	private void _GiveCoins()
	{
    CoinsBoard.Instance.AddCoins (addingCoins,true,false,false);
	}

	private void _ActivateAgain()
	{
		Refresh();
	}

	public void Activate(System.Action closeAction)
	{
		this.closeAction = closeAction;
		myGameObject.SetActive (true);
	}

	public void Deactivate()
	{
    myGameObject.SetActive (false);
    if(closeAction != null)
    {
      closeAction();
    }
  }

	/// <summary>
	/// UpdateTheGame always reports unavailable, so its slot stays disabled and SuccessfullyDone
	/// refuses it; that reward goes through GameUpdated instead.
	/// </summary>
	public static bool IsFreeCoinAvailable(FreeCoinItemType item)
	{
		if (item == FreeCoinItemType.VideoAd)
		{
			return TapsellHelper.Instance.IsAdAvailable;
		}
		else if(item == FreeCoinItemType.UpdateTheGame)
		{
			return false;
		}

		return Informations.Instance.IsFreeCoinsAvailable(item);
	}

	/// <summary>
	/// Video ads are not recorded, which lets them be watched repeatedly while ads are available.
	/// </summary>
	public static void FreeCoinCollected (FreeCoinItemType item)
	{
		if(item != FreeCoinItemType.VideoAd)
		{
			Informations.Instance.FreeCoinsCollected(item);
		}
	}

	/// <summary>
	/// Searches all items, not only the available ones, so the update reward works even when that
	/// item is hidden from the list.
	/// </summary>
	public void GameUpdated ()
	{
		for (int i = 0;i < items.Length;i++)
		{
			if (items[i].type == FreeCoinItemType.UpdateTheGame)
			{
				addingCoins = items[i].rewardCoins;
				break;
			}
		}
		Common.Instance.messageBox.ShowMessage(SytaVel.Localization.GetText(SytaVel.Strings.ThankYouReward),_GiveCoins);
	}

}

[System.Serializable]
public class FreeCoinItem
{
	public SytaVel.Strings Line1Tag;
	public FreeCoinItemType type;
	public int rewardCoins;
	public Sprite icon;
	public Sprite deactiveIcon;
	public bool isAvailable;
}
